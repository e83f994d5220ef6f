using System.ComponentModel;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An image inside a block, a costume or an object: it shows a thumbnail of the image and, expanded,
/// its name. Its value is the image (SrcMedImage.Image, which the source owns).
/// </summary>
public class MirMedImage : MirBase
{
    private bool _isInternalMedia;

    public static MirMedImage Placeholder { get; set; } = new MirMedImage();

    public static List<MirMedImage> MirMedImages { get; } = [];

    /// <summary>
    /// The image this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcMedImage SrcMedImage => Source as SrcMedImage;

    /// <summary>
    /// The picture of the image, or null.
    /// </summary>
    public Image Image => SrcMedImage?.Image;

    /// <summary>
    /// A mirror of one of the program's own images (the Pi costumes): set by whoever makes it, or
    /// taken from its source.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsInternalMedia
    {
        get => _isInternalMedia || SrcMedImage?.IsInternalMedia == true;
        set => _isInternalMedia = value;
    }

    protected override Image Icon => MediumIcons.MedImage;

    protected override string MissingMessage => MessageStrings.Image_Missing;

    #region Constructors

    public MirMedImage()
    {
    }

    public MirMedImage(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcMedImage srcMedImage)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcMedImage)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirMedImage(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded, bool isInternalMedia)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        _isInternalMedia = isInternalMedia;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirMedImages.Contains(this))
            MirMedImages.Add(this);
    }

    /// <summary>
    /// A ready-to-use mirror of the image in parent (which may be null, for a mirror placed later).
    /// It is built outside parent and put in when ready: owners look at the image as soon as it is
    /// added (ControlAdded).
    /// </summary>
    public static MirMedImage CreateInstance(Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcMedImage srcMedImage, string name = null)
    {
        var mirror = new MirMedImage(name ?? GetNewAutoName(), GetParentScaleFactor(parent), location, null, editMode, isTemporary, expanded, srcMedImage);
        mirror.DoVisuals();
        mirror.DoVisualsPost();
        mirror.Parent = parent;

        return mirror;
    }

    public static MirMedImage Find(string name)
    {
        return name == null ? null : MirMedImages.Find(x => x.Name == name);
    }

    #endregion

    public static MirMedImage FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirMedImage(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded, srl.IsInternalMedia);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    /// <summary>
    /// An image whose file cannot be read counts as missing.
    /// </summary>
    public override object GetValue() => Image ?? throw new OperandException(MissingMessage, this);

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (base.CheckHasErrors(showMessage))
            return true;

        if (Image == null)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MissingMessage);
            return true;
        }

        return false;
    }

    protected override Image CreatePicture() => CreateThumbnail(Image);

    public override int Delete()
    {
        MirMedImages.Remove(this);

        return base.Delete();
    }
}
