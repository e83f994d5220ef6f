using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text.Json;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An image of the project: a .jpg/.png (or other picture) imported into the project's media
/// folder, shown as a thumbnail whose size the images container chooses; a click on the thumbnail
/// zooms it. Objects, costumes and the backdrop use it through mirrors (Image). The internal images
/// (the single Pi and the eight Pi sequence pictures) come with the program, cannot be changed and
/// are never saved.
/// </summary>
public class SrcMedImage : SrcMedia
{
    #region Constants

    public const string SINGLE_PI_NAME = "SrcImg_SinglePi";
    public const string PI_SEQUENCE_NAME_PREFIX = "SrcImg_PiSequence";
    public const int PI_SEQUENCE_COUNT = 8;

    /// <summary>
    /// The thumbnail's longer side at 100% (the medium thumbnail), unscaled.
    /// </summary>
    private const int THUMBNAIL_SIZE = 64;

    /// <summary>
    /// The side of the blank picture that stands for an internal image's art.
    /// </summary>
    private const int BLANK_IMAGE_SIZE = 128;

    #endregion

    #region Fields and properties

    private GButtonSmall BtnImport;
    private PictureBox PicThumbnail;
    private GPictureBoxSmall PicLocked;

    private Image _image;
    private bool _imageIsLoaded;

    /// <summary>
    /// Holds only non-temporary instances; DoComplement adds them and Delete removes them.
    /// </summary>
    public static List<SrcMedImage> SrcMedImages { get; } = [];

    /// <summary>
    /// Where new images go: the images container's list.
    /// </summary>
    public static Control DefaultParent { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<OpnMirror> Mirrors { get; } = [];

    /// <summary>
    /// The picture, read from the media folder the first time it is asked for; null while the
    /// source has no (readable) file. It belongs to this source: users draw or copy it and must
    /// not dispose it.
    /// </summary>
    public Image Image
    {
        get
        {
            if (!_imageIsLoaded)
                LoadImage();

            return _image;
        }
    }

    public bool HasValidImage => Image != null;

    #endregion

    #region Constructors

    public SrcMedImage()
    {
        InitializeComponent();
    }

    public SrcMedImage(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string fileName, bool isInternalMedia)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, fileName, isInternalMedia)
    {
        InitializeComponent();
        Name = name;

        DoComplement();
    }

    public SrcMedImage(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, string fileName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName, fileName)
    {
        InitializeComponent();
        Name = name;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !SrcMedImages.Contains(this))
            SrcMedImages.Add(this);

        FlowLayoutSource.EnableDragOut(this);
        BtnImport.MouseClick += BtnImport_MouseClick;
        PicThumbnail.MouseClick += PicThumbnail_MouseClick;
        PicLocked.MouseClick += PicLocked_MouseClick;
    }

    /// <summary>
    /// A new image at the end of the images list. With mustImport, the file is chosen first and
    /// nothing is made (null) when the choice is cancelled, as a costume's import needs; without
    /// it, the new image starts empty and its import button brings the file in.
    /// </summary>
    public static SrcMedImage CreateInstance(bool mustImport)
    {
        string fileName = null;
        if (mustImport)
        {
            var path = ChooseImageFile();
            if (path == null)
                return null;

            fileName = CopyToMediaFolder(path);
            if (fileName == null)
                return null;
        }

        Project.SaveStateForUndo();
        var srcMedImage = CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), fileName, false);
        Project.SetEditing();

        return srcMedImage;
    }

    public static SrcMedImage CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string fileName, bool isInternalMedia)
    {
        var srcMedImage = new SrcMedImage(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, fileName, isInternalMedia);
        if (isInternalMedia)
            srcMedImage.EnsureInternalFile();
        srcMedImage.DoVisuals();
        srcMedImage.DoVisualsPost();

        return srcMedImage;
    }

    /// <summary>
    /// A new image from a file already chosen (copied into the media folder); null when the file
    /// is not a picture.
    /// </summary>
    public static SrcMedImage CreateInstanceFromFile(string filePath)
    {
        var fileName = CopyToMediaFolder(filePath);
        if (fileName == null)
            return null;

        Project.SaveStateForUndo();
        var srcMedImage = CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), fileName, false);
        Project.SetEditing();

        return srcMedImage;
    }

    #endregion

    #region Internal images

    /// <summary>
    /// The internal single Pi picture; made once, later calls only write its file again (the media
    /// folder is wiped when a project closes).
    /// </summary>
    public static void CreateSinglePiInstance()
    {
        CreateOrRefreshInternal(SINGLE_PI_NAME);
    }

    /// <summary>
    /// The eight internal Pi sequence pictures, SrcImg_PiSequence1 to 8.
    /// </summary>
    public static void CreatePiSequenceInstances()
    {
        for (int i = 1; i <= PI_SEQUENCE_COUNT; i++)
            CreateOrRefreshInternal(PI_SEQUENCE_NAME_PREFIX + i);
    }

    private static SrcMedImage CreateOrRefreshInternal(string name)
    {
        var existing = SrcMedImages.Find(x => x.Name == name);
        if (existing != null)
        {
            existing.EnsureInternalFile();
            return existing;
        }

        return CreateInstance(name, GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetInternalFriendlyName(name), name + ".png", true);
    }

    public static bool IsInternalName(string name)
    {
        return name == SINGLE_PI_NAME || (name != null && name.StartsWith(PI_SEQUENCE_NAME_PREFIX) && int.TryParse(name.Substring(PI_SEQUENCE_NAME_PREFIX.Length), out int n) && n >= 1 && n <= PI_SEQUENCE_COUNT);
    }

    /// <summary>
    /// "Single Pi", "Pi sequence 3"... in the current language.
    /// </summary>
    private static string GetInternalFriendlyName(string name)
    {
        return name == SINGLE_PI_NAME ? LabelStrings.SrcMedImage_SinglePi : LabelStrings.SrcMedImage_PiSequence + " " + name.Substring(PI_SEQUENCE_NAME_PREFIX.Length);
    }

    /// <summary>
    /// The art of internal images is a blank (transparent) picture, written into the media folder
    /// when it is not there.
    /// </summary>
    private void EnsureInternalFile()
    {
        if (!IsInternalMedia || FilePath == null)
            return;

        try
        {
            if (!File.Exists(FilePath))
            {
                Directory.CreateDirectory(Project.MediaPath);
                using var blank = new Bitmap(BLANK_IMAGE_SIZE, BLANK_IMAGE_SIZE, PixelFormat.Format32bppArgb);
                using var stream = File.Create(FilePath);
                blank.Save(stream, ImageFormat.Png);
            }
        }
        catch (IOException)
        {
            // Without the file the picture is made in memory (LoadImage).
        }
        catch (UnauthorizedAccessException)
        {
        }

        _imageIsLoaded = false;
    }

    #endregion

    #region Find and names

    /// <summary>
    /// The image with that name (or friendly name). An internal image asked for by name before it
    /// exists is made then, so internal pictures are there whatever path the project took.
    /// </summary>
    public static SrcMedImage Find(string name, bool friendlyName = false)
    {
        if (friendlyName)
            return SrcMedImages.Find(x => x.FriendlyName == name);

        var found = SrcMedImages.Find(x => x.Name == name);
        if (found == null && IsInternalName(name) && DefaultParent != null)
            found = CreateOrRefreshInternal(name);

        return found;
    }

    public static string GetNewAutoFriendlyName()
    {
        string prefix = LabelStrings.SrcMedImage_FriendlyNamePrefix;
        int highest = 0;
        foreach (var srcMedImage in SrcMedImages)
        {
            if (srcMedImage.FriendlyName != null && srcMedImage.FriendlyName.StartsWith(prefix + "_"))
                highest = Math.Max(highest, GetNumericIdFromFriendlyName(srcMedImage.FriendlyName));
        }

        return prefix + "_" + (highest + 1);
    }

    #endregion

    #region Image file

    private void LoadImage()
    {
        _imageIsLoaded = true;
        _image = null;

        if (FilePath == null)
            return;

        if (IsInternalMedia && !File.Exists(FilePath))
            EnsureInternalFile();

        _imageIsLoaded = true;
        _image = ReadImage(FilePath);

        if (_image == null && IsInternalMedia)
            _image = new Bitmap(BLANK_IMAGE_SIZE, BLANK_IMAGE_SIZE, PixelFormat.Format32bppArgb);
    }

    /// <summary>
    /// Reads a picture through a stream (GDI+ paths do not take the media folder's separators on
    /// every system) into a bitmap that no longer needs the file; null when it is no picture.
    /// </summary>
    public static Image ReadImage(string filePath)
    {
        try
        {
            if (!File.Exists(filePath))
                return null;

            using var stream = File.OpenRead(filePath);
            using var image = Image.FromStream(stream);
            return new Bitmap(image);
        }
        catch (Exception ex) when (ex is ArgumentException or IOException or UnauthorizedAccessException or OutOfMemoryException or ExternalException)
        {
            return null;
        }
    }

    private static string ChooseImageFile()
    {
        using var openFileDialog = new OpenFileDialog
        {
            Title = LabelStrings.Dialog_OpenImage_Title,
            Filter = LabelStrings.Dialog_OpenImage_FilterImageFiles + "|" + LabelStrings.Dialog_Open_Filter_AllFiles,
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
    /// Copies a picture into the media folder under a name no other media file has ("cat.png",
    /// "cat_2.png"...), and returns that name; null (after telling the user) when it is no picture.
    /// </summary>
    public static string CopyToMediaFolder(string sourcePath)
    {
        using (var check = ReadImage(sourcePath))
        {
            if (check == null)
            {
                GeneralHelper.AlertMessage(MessageStrings.Image_Missing);
                return null;
            }
        }

        Directory.CreateDirectory(Project.MediaPath);
        var fileName = GetFreeMediaFileName(Path.GetFileNameWithoutExtension(sourcePath), Path.GetExtension(sourcePath).ToLowerInvariant());
        File.Copy(sourcePath, Path.Combine(Project.MediaPath, fileName));

        return fileName;
    }

    /// <summary>
    /// A file name not yet used in the media folder, from the wanted name and extension.
    /// </summary>
    public static string GetFreeMediaFileName(string wantedName, string extension)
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
    /// Brings a picture file into this image (replacing the one it had); false when it is no
    /// picture. The old file stays, since undo may bring back the source that used it.
    /// </summary>
    public bool ImportFile(string sourcePath)
    {
        if (IsInternalMedia)
            return false;

        var fileName = CopyToMediaFolder(sourcePath);
        if (fileName == null)
            return false;

        Project.SaveStateForUndo();
        FileName = fileName;
        _imageIsLoaded = false;
        UpdateMedImageMiniature();
        UpdateMirrorsVisuals();
        Project.SetEditing();

        return true;
    }

    private void BtnImport_MouseClick(object sender, MouseEventArgs e)
    {
        if (IsInternalMedia)
        {
            GeneralHelper.AlertMessage(MessageStrings.SrcMedia_Locked);
            return;
        }

        var path = ChooseImageFile();
        if (path != null)
            ImportFile(path);
    }

    private void PicThumbnail_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left || Image == null)
            return;

        using var frmZoomImage = new FrmZoomImage(Image);
        frmZoomImage.ShowDialog(FindForm());
    }

    private void PicLocked_MouseClick(object sender, MouseEventArgs e)
    {
        GeneralHelper.AlertMessage(MessageStrings.SrcMedia_Locked);
    }

    #endregion

    #region Thumbnail

    /// <summary>
    /// The thumbnail follows the size chosen in the images container (none, 50%, 100%, 150%).
    /// </summary>
    public void UpdateMedImageMiniature()
    {
        float percent = GetMiniatureScaleFactor();
        var image = Image;

        if (percent <= 0 || image == null)
        {
            PicThumbnail.Visible = false;
            PicThumbnail.Image = null;
        }
        else
        {
            int side = Math.Max(8, (int)(THUMBNAIL_SIZE * percent / 100f * _scaleFactor));
            float ratio = image.Width >= image.Height ? (float)side / image.Width : (float)side / image.Height;
            PicThumbnail.Size = new Size(Math.Max(1, (int)(image.Width * ratio)) + 2, Math.Max(1, (int)(image.Height * ratio)) + 2);
            PicThumbnail.Image = image;
            PicThumbnail.Visible = true;
        }

        DoResize();
    }

    private float GetMiniatureScaleFactor()
    {
        for (var control = Parent; control != null; control = control.Parent)
        {
            if (control is ContainerSrcMedImages container)
                return container.CurrentMiniatureScaleFactor;
        }

        return Program.TheFrmMain?.CtnSrcMedImages?.CurrentMiniatureScaleFactor ?? 100f;
    }

    #endregion

    #region Json

    public sealed class Srl
    {
        public string Name { get; set; }
        public float ScaleFactor { get; set; } = 1f;
        public GPoint UnscaledLocation { get; set; }
        public GContainer SrlParent { get; set; }
        public EditModes EditMode { get; set; } = EditModes.Full;
        public string FriendlyName { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// Internal images are never written (Project leaves them out too).
    /// </summary>
    public override string ToJson()
    {
        if (IsInternalMedia)
            return null;

        return JsonSerializer.Serialize(new Srl
        {
            Name = Name,
            ScaleFactor = ScaleFactor,
            UnscaledLocation = UnscaledLocation,
            SrlParent = GContainer.FromParent(Parent),
            EditMode = EditMode,
            FriendlyName = FriendlyName,
            FileName = FileName
        });
    }

    public static SrcMedImage FromJson(string jsonString)
    {
        var srl = JsonSerializer.Deserialize<Srl>(Project.GetControlJsonString(jsonString));
        if (srl == null)
            return null;

        return new SrcMedImage(srl.Name, srl.ScaleFactor <= 0 ? 1f : srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, srl.FileName);
    }

    /// <summary>
    /// Version 1 files keep images in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override void BindToParent()
    {
        base.BindToParent();
        if (Parent == null)
            Parent = DefaultParent;
    }

    #endregion

    #region Mirrors

    public override void AddMirror(OpnMirror opnMirror)
    {
        if (!Mirrors.Contains(opnMirror))
            Mirrors.Add(opnMirror);

        base.AddMirror(opnMirror);
    }

    public override void RemoveMirror(OpnMirror opnMirror)
    {
        Mirrors.Remove(opnMirror);

        base.RemoveMirror(opnMirror);
    }

    public override int DeleteMirrors()
    {
        int deleted = 0;
        while (Mirrors.Count > 0)
        {
            var mirror = Mirrors[Mirrors.Count - 1];
            Mirrors.RemoveAt(Mirrors.Count - 1);
            var parent = mirror.Parent;
            deleted += mirror.Delete(true);
            mirror.DeletePost();
            parent?.Invalidate();
        }

        return base.DeleteMirrors() + deleted;
    }

    public override bool HasMirrors() => Mirrors.Count > 0;

    public override void UpdateMirrorsVisuals()
    {
        if (Mirrors == null)
            return;

        foreach (var mirror in Mirrors)
            mirror.UpdateFromSource();
    }

    #endregion

    #region State

    public override int Delete()
    {
        SrcMedImages.Remove(this);

        return base.Delete();
    }

    public override void Select(bool keepSelection = false)
    {
        (Parent as FlowLayoutSource)?.UnselectAll(this);
        IsSelected = true;
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = MediumIcons.MedImage;
        BtnImport.Setup(_scaleFactor, SmallIcons.Import);
        PicLocked.Image = SmallIcons.Locked;
        UpdateMedImageMiniature();
    }

    /// <summary>
    /// Internal images cannot be renamed, re-imported or deleted; a lock says so.
    /// </summary>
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
    /// Internal images take their names in the current language.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        if (IsInternalMedia && IsInternalName(Name))
            FriendlyName = GetInternalFriendlyName(Name);
    }

    /// <summary>
    /// Picture, name and buttons on the first row; the thumbnail below.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        var form = SuspendDrawing();

        PicControl.Location = new Point(Spc, Spc);
        TxtFriendlyName.Width = (int)(110 * _scaleFactor);
        TxtFriendlyName.Location = new Point(PicControl.Right + Spc, PicControl.Top + (PicControl.Height - TxtFriendlyName.Height) / 2);
        int buttonsTop = TxtFriendlyName.Top + (TxtFriendlyName.Height - BtnFriendlyNameEdit.Height) / 2;
        BtnFriendlyNameEdit.Location = new Point(TxtFriendlyName.Right + Spc / 2, buttonsTop);
        BtnImport.Location = new Point(BtnFriendlyNameEdit.Right + Spc / 2, buttonsTop);
        PicLocked.DoScale(_scaleFactor);
        PicLocked.Location = BtnFriendlyNameEdit.Location;

        PicThumbnail.Location = new Point(TxtFriendlyName.Left, Math.Max(PicControl.Bottom, TxtFriendlyName.Bottom) + Spc);

        base.DoResize();
        ClientSize = FlowLayoutSource.MeasureSource(this, _scaleFactor, BtnDelete, BtnAlert);
        PositionDeleteAlertButtons();

        if (form != null)
            ResumeDrawing();
    }

    #endregion

    private void InitializeComponent()
    {
        BtnImport = new GButtonSmall();
        PicThumbnail = new PictureBox();
        PicLocked = new GPictureBoxSmall();
        ((ISupportInitialize)PicThumbnail).BeginInit();
        ((ISupportInitialize)PicLocked).BeginInit();
        SuspendLayout();
        // Sources show a medium picture: ProgControl.DoScale sizes a GPictureBoxMedium as medium.
        Controls.Remove(PicControl);
        PicControl.Dispose();
        PicControl = new GPictureBoxMedium { Name = "PicControl" };
        Controls.Add(PicControl);
        // 
        // BtnImport
        // 
        BtnImport.Name = "BtnImport";
        // 
        // PicThumbnail
        // 
        PicThumbnail.BackColor = Color.Transparent;
        PicThumbnail.BorderStyle = BorderStyle.FixedSingle;
        PicThumbnail.Cursor = Cursors.Hand;
        PicThumbnail.Name = "PicThumbnail";
        PicThumbnail.Size = new Size(THUMBNAIL_SIZE, THUMBNAIL_SIZE);
        PicThumbnail.SizeMode = PictureBoxSizeMode.Zoom;
        PicThumbnail.TabStop = false;
        PicThumbnail.Visible = false;
        // 
        // PicLocked
        // 
        PicLocked.Name = "PicLocked";
        PicLocked.Visible = false;
        // 
        // SrcMedImage
        // 
        Controls.Add(BtnImport);
        Controls.Add(PicThumbnail);
        Controls.Add(PicLocked);
        Name = "SrcMedImage";
        ((ISupportInitialize)PicThumbnail).EndInit();
        ((ISupportInitialize)PicLocked).EndInit();
        ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
