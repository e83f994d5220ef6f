using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A media file of the project (image or audio), kept in the project's media folder. Internal media
/// come with the program, cannot be renamed, re-imported or deleted (a lock says so) and are never
/// saved. The subclasses know how their kind of file is chosen, brought in, made for an internal
/// media and shown.
/// </summary>
public abstract class SrcMedia : SourceControl
{
    public enum MediaTypes { Image, Audio }

    protected GButtonSmall BtnImport;
    protected GPictureBoxSmall PicLocked;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsInternalMedia { get; set; }

    /// <summary>
    /// The file's name inside the media folder.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string FileName { get; set; }

    public string FilePath => FileName == null ? null : Path.Combine(Project.MediaPath ?? string.Empty, FileName);

    #region Constructors

    protected SrcMedia()
    {
        InitializeComponent();
    }

    protected SrcMedia(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string fileName, bool isInternalMedia)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        FileName = fileName;
        IsInternalMedia = isInternalMedia;
    }

    protected SrcMedia(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, string fileName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        FileName = fileName;
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        BtnImport.MouseClick += BtnImport_MouseClick;
        PicLocked.MouseClick += (sender, e) => GeneralHelper.AlertMessage(MessageStrings.SrcMedia_Locked);
    }

    #endregion

    #region What each kind of media does its own way

    /// <summary>
    /// The picture of the kind of media, on the control.
    /// </summary>
    protected abstract Image TypePicture { get; }

    /// <summary>
    /// Asks the user for a file of this kind; null when the choice is cancelled.
    /// </summary>
    protected abstract string ChooseFile();

    /// <summary>
    /// Brings a file of this kind into the media folder and returns its name there; null (after
    /// telling the user) when it cannot be used.
    /// </summary>
    protected abstract string CopyFileToMediaFolder(string sourcePath);

    /// <summary>
    /// Writes the file of an internal media (its stand-in art) at FilePath.
    /// </summary>
    protected abstract void WriteInternalFile();

    /// <summary>
    /// The internal media's friendly name in the current language; null when Name is not one of
    /// the internal media.
    /// </summary>
    protected abstract string InternalFriendlyName { get; }

    /// <summary>
    /// What was read from the file is read again when next needed.
    /// </summary>
    protected abstract void ForgetFileContent();

    /// <summary>
    /// Shows what the file holds (a thumbnail, a length).
    /// </summary>
    protected abstract void ShowFileContent();

    #endregion

    #region Making media

    // What the kinds' static CreateInstance methods share; each kind gives its own file dialog,
    // copy into the media folder and constructor.

    /// <summary>
    /// A new media for the user at the end of its kind's list. With mustImport, the file is chosen
    /// first (chooseFile) and nothing is made (null) when the choice is cancelled or the file cannot
    /// be used (createFromFile); without it, the new media starts empty (createNew(null)) and its
    /// import button brings the file in.
    /// </summary>
    protected static T CreateMedia<T>(bool mustImport, Func<string> chooseFile, Func<string, T> createFromFile, Func<string, T> createNew) where T : SrcMedia
    {
        if (!mustImport)
            return createNew(null);

        var path = chooseFile();
        return path == null ? null : createFromFile(path);
    }

    /// <summary>
    /// A new media for the user from a file already chosen, brought into the media folder by
    /// copyToMediaFolder; null when the file cannot be used.
    /// </summary>
    protected static T CreateMediaFromFile<T>(string filePath, Func<string, string> copyToMediaFolder, Func<string, T> createNew) where T : SrcMedia
    {
        var fileName = copyToMediaFolder(filePath);
        return fileName == null ? null : createNew(fileName);
    }

    /// <summary>
    /// The last steps of making a media in code: an internal media's file is written, then the
    /// media is made ready.
    /// </summary>
    protected static T MakeMediaReady<T>(T srcMedia) where T : SrcMedia
    {
        if (srcMedia.IsInternalMedia)
            srcMedia.EnsureInternalFile();

        return MakeReady(srcMedia);
    }

    #endregion

    #region Files

    /// <summary>
    /// The file dialog of the import buttons; null when cancelled. The folder chosen is the next
    /// dialog's start.
    /// </summary>
    protected static string ChooseMediaFile(string title, string filter)
    {
        using var openFileDialog = new OpenFileDialog
        {
            Title = title,
            Filter = filter + "|" + LabelStrings.Dialog_Open_Filter_AllFiles,
            InitialDirectory = SettingsHelper.General_LastDialogDirectory,
            CheckFileExists = true,
            Multiselect = false
        };
        GeneralHelper.ForceCenterDialog();
        if (openFileDialog.ShowDialog(Program.TheFrmMain) != DialogResult.OK)
            return null;

        SettingsHelper.General_LastDialogDirectory = Path.GetDirectoryName(openFileDialog.FileName);
        return openFileDialog.FileName;
    }

    /// <summary>
    /// A file name not yet used in the media folder, from the wanted name and extension ("cat.png",
    /// "cat_2.png"...).
    /// </summary>
    protected static string GetFreeMediaFileName(string wantedName, string extension)
    {
        var invalid = Path.GetInvalidFileNameChars();
        var baseName = new string((wantedName ?? "media").Select(c => invalid.Contains(c) || c == '\\' || c == '/' ? '_' : c).ToArray());
        if (string.IsNullOrWhiteSpace(baseName))
            baseName = "media";

        var fileName = baseName + extension;
        for (int i = 2; File.Exists(Path.Combine(Project.MediaPath, fileName)); i++)
            fileName = $"{baseName}_{i}{extension}";

        return fileName;
    }

    /// <summary>
    /// Brings a file into this media (replacing the one it had); false when it cannot be used. The
    /// old file stays, since undo may bring back the source that used it.
    /// </summary>
    public bool ImportFile(string sourcePath)
    {
        if (IsInternalMedia)
            return false;

        var fileName = CopyFileToMediaFolder(sourcePath);
        if (fileName == null)
            return false;

        Project.SaveStateForUndo();
        FileName = fileName;
        OnFileImported();
        UpdateMirrorsVisuals();
        Project.SetEditing();

        return true;
    }

    /// <summary>
    /// What was read of the old file is forgotten and the new one shown.
    /// </summary>
    protected virtual void OnFileImported()
    {
        ForgetFileContent();
        ShowFileContent();
    }

    private void BtnImport_MouseClick(object sender, MouseEventArgs e)
    {
        if (IsInternalMedia)
        {
            GeneralHelper.AlertMessage(MessageStrings.SrcMedia_Locked);
            return;
        }

        var path = ChooseFile();
        if (path != null)
            ImportFile(path);
    }

    #endregion

    #region Internal media

    /// <summary>
    /// An internal media is made once (by create); later calls only write its file again, since the
    /// media folder is wiped when a project closes.
    /// </summary>
    protected static T CreateOrRefreshInternal<T>(List<T> srcMedias, string name, Func<T> create) where T : SrcMedia
    {
        var existing = srcMedias.Find(x => x.Name == name);
        if (existing == null)
            return create();

        existing.EnsureInternalFile();
        return existing;
    }

    /// <summary>
    /// Writes an internal media's file when it is not in the media folder.
    /// </summary>
    protected void EnsureInternalFile()
    {
        if (!IsInternalMedia || FilePath == null)
            return;

        try
        {
            if (!File.Exists(FilePath))
            {
                Directory.CreateDirectory(Project.MediaPath);
                WriteInternalFile();
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Without the file the content is made in memory when it is read.
        }

        ForgetFileContent();
    }

    #endregion

    #region Json

    public sealed class Srl : SrlSource
    {
        public string FileName { get; set; }
    }

    /// <summary>
    /// Internal media are never written (Project leaves them out too).
    /// </summary>
    public override string ToJson() => IsInternalMedia ? null : ToJson(new Srl { FileName = FileName });

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = TypePicture;
        BtnImport.Setup(_scaleFactor, SmallIcons.Import);
        PicLocked.Image = SmallIcons.Locked;
        ShowFileContent();
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        BtnImport.Visible = !IsInternalMedia && IsEditable;
        PicLocked.Visible = IsInternalMedia;
        if (IsInternalMedia)
        {
            BtnDelete.Visible = false;
            BtnFriendlyNameEdit.Visible = false;
        }
    }

    /// <summary>
    /// Internal media take their names in the current language.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        if (IsInternalMedia && InternalFriendlyName is string internalFriendlyName)
            FriendlyName = internalFriendlyName;
    }

    /// <summary>
    /// Picture, name, edit and import buttons (or the lock) on the first row; positionRows places
    /// the media's own controls from the top it is given.
    /// </summary>
    protected void DoResizeMedia(Action<int> positionRows)
    {
        DoResizeInList(rowTop =>
        {
            BtnImport.Location = new Point(BtnFriendlyNameEdit.Right + Spc / 2, BtnFriendlyNameEdit.Top);
            PicLocked.DoScale(_scaleFactor);
            PicLocked.Location = BtnFriendlyNameEdit.Location;
            positionRows(rowTop);
        });
    }

    #endregion

    private void InitializeComponent()
    {
        BtnImport = new GButtonSmall();
        PicLocked = new GPictureBoxSmall();
        ((ISupportInitialize)PicLocked).BeginInit();
        SuspendLayout();
        UseMediumPicControl();
        BtnImport.Name = "BtnImport";
        PicLocked.Name = "PicLocked";
        PicLocked.Visible = false;
        Controls.Add(BtnImport);
        Controls.Add(PicLocked);
        ((ISupportInitialize)PicLocked).EndInit();
        ResumeLayout(false);
    }
}
