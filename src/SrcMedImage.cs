using System.Collections;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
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
    /// The side of an internal image's picture, drawn from its art.
    /// </summary>
    private const int INTERNAL_IMAGE_SIZE = 128;

    #endregion

    #region Fields and properties

    private PictureBox PicThumbnail;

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

    protected override IList KindRegistry => SrcMedImages;

    protected override string FriendlyNameProblem(bool isInvalid) => isInvalid ? MessageStrings.Image_FriendlyName_Invalid : MessageStrings.Image_FriendlyName_Duplicate;

    protected override Control KindDefaultParent => DefaultParent;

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

        PicThumbnail.MouseClick += PicThumbnail_MouseClick;
    }

    /// <summary>
    /// A new image at the end of the images list. With mustImport, the file is chosen first and
    /// nothing is made (null) when the choice is cancelled, as a costume's import needs; without
    /// it, the new image starts empty and its import button brings the file in.
    /// </summary>
    public static SrcMedImage CreateInstance(bool mustImport) => CreateMedia(mustImport, ChooseImageFile, CreateInstanceFromFile, CreateNew);

    public static SrcMedImage CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string fileName, bool isInternalMedia)
        => MakeMediaReady(new SrcMedImage(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, fileName, isInternalMedia));

    /// <summary>
    /// A new image from a file already chosen (copied into the media folder); null when the file
    /// is not a picture.
    /// </summary>
    public static SrcMedImage CreateInstanceFromFile(string filePath) => CreateMediaFromFile(filePath, CopyToMediaFolder, CreateNew);

    private static SrcMedImage CreateNew(string fileName)
    {
        return CreateForUser(() => CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), fileName, false));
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
        return CreateOrRefreshInternal(SrcMedImages, name, () => CreateInstance(name, GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetInternalFriendlyName(name), name + ".png", true));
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

    protected override string InternalFriendlyName => IsInternalName(Name) ? GetInternalFriendlyName(Name) : null;

    /// <summary>
    /// The single Pi and the Pi sequence pictures are drawn from their art.
    /// </summary>
    protected override void WriteInternalFile()
    {
        using var picture = NewInternalPicture();
        using var stream = File.Create(FilePath);
        picture.Save(stream, ImageFormat.Png);
    }

    private Bitmap NewInternalPicture() => new(Name == SINGLE_PI_NAME ? SmallIcons.SinglePi : SmallIcons.PiSequence, INTERNAL_IMAGE_SIZE, INTERNAL_IMAGE_SIZE);

    #endregion

    #region Find and names

    /// <summary>
    /// The image with that name (or friendly name). An internal image asked for by name before it
    /// exists is made then, so internal pictures are there whatever path the project took.
    /// </summary>
    public static SrcMedImage Find(string name, bool friendlyName = false)
    {
        return FindIn(SrcMedImages, name, friendlyName) ?? (!friendlyName && IsInternalName(name) && DefaultParent != null ? CreateOrRefreshInternal(name) : null);
    }

    public static string GetNewAutoFriendlyName() => GetNewAutoFriendlyName(LabelStrings.SrcMedImage_FriendlyNamePrefix, SrcMedImages);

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
            _image = NewInternalPicture();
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

    private static string ChooseImageFile() => ChooseMediaFile(LabelStrings.Dialog_OpenImage_Title, LabelStrings.Dialog_OpenImage_FilterImageFiles);

    protected override string ChooseFile() => ChooseImageFile();

    protected override string CopyFileToMediaFolder(string sourcePath) => CopyToMediaFolder(sourcePath);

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

    protected override void ForgetFileContent() => _imageIsLoaded = false;

    protected override void ShowFileContent() => UpdateMedImageMiniature();

    private void PicThumbnail_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left || Image == null)
            return;

        using var frmZoomImage = new FrmZoomImage(Image);
        frmZoomImage.ShowDialog(FindForm());
    }

    #endregion

    #region Thumbnail

    /// <summary>
    /// The thumbnail follows the size chosen in the images container (none, 50%, 100%, 150%).
    /// </summary>
    public void UpdateMedImageMiniature()
    {
        float percent = GetMiniaturePercent();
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

    private float GetMiniaturePercent()
    {
        for (var control = Parent; control != null; control = control.Parent)
        {
            if (control is ContainerSrcMedImages container)
                return container.CurrentMiniaturePercent;
        }

        return Program.TheFrmMain?.CtnSrcMedImages?.CurrentMiniaturePercent ?? 100f;
    }

    #endregion

    #region Json

    public static SrcMedImage FromJson(string jsonString)
    {
        var srl = ReadSrl<Srl>(jsonString);
        return srl == null ? null : new SrcMedImage(srl.Name, srl.ValidScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, srl.FileName);
    }

    /// <summary>
    /// Version 1 files keep images in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    protected override Image TypePicture => MediumIcons.MedImage;

    /// <summary>
    /// Picture, name and buttons on the first row; the thumbnail below.
    /// </summary>
    public override void DoResize() => DoResizeMedia(rowTop => PicThumbnail.Location = new Point(TxtFriendlyName.Left, rowTop));

    #endregion

    private void InitializeComponent()
    {
        PicThumbnail = new PictureBox();
        ((ISupportInitialize)PicThumbnail).BeginInit();
        SuspendLayout();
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
        // SrcMedImage
        // 
        Controls.Add(PicThumbnail);
        Name = "SrcMedImage";
        ((ISupportInitialize)PicThumbnail).EndInit();
        ResumeLayout(false);
    }
}
