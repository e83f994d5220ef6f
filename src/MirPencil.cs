using System.Drawing.Drawing2D;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A pencil inside a block (the pencil a block draws with). Its value is a Pen with the pencil's tip
/// colour and thickness; the picture shows the tip colour.
/// </summary>
public class MirPencil : MirBase
{
    public static List<MirPencil> MirPencils { get; } = [];

    /// <summary>
    /// The pencil this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcPencil SrcPencil => Source as SrcPencil;

    protected override Image Icon => MediumIcons.Pencil;

    protected override string MissingMessage => MessageStrings.Pencil_Missing;

    public MirPencil()
    {
    }

    public MirPencil(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcPencil srcPencil)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcPencil)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirPencil(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirPencils.Contains(this))
            MirPencils.Add(this);
    }

    public static MirPencil FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirPencil(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    /// <summary>
    /// A new pen of the pencil's tip (SrcPencil.GetPen); whoever draws with it disposes it.
    /// </summary>
    public override object GetValue()
    {
        return (SrcPencil ?? throw new OperandException(MissingMessage, this)).GetPen();
    }

    /// <summary>
    /// The pencil's icon with a dot of the tip colour.
    /// </summary>
    protected override Image CreatePicture()
    {
        if (SrcPencil == null)
            return null;

        var image = new Bitmap(PictureSize.Width, PictureSize.Height);
        using var g = Graphics.FromImage(image);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.DrawImage(Icon, new Rectangle(Point.Empty, PictureSize));
        using var brush = new SolidBrush(SrcPencil.TipColor);
        int diameter = PictureSize.Width / 2;
        var dot = new Rectangle(PictureSize.Width - diameter - 2, PictureSize.Height - diameter - 2, diameter, diameter);
        g.FillEllipse(brush, dot);
        g.DrawEllipse(Pens.Gray, dot);

        return image;
    }

    public override int Delete()
    {
        MirPencils.Remove(this);

        return base.Delete();
    }
}
