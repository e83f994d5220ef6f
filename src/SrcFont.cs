using System.ComponentModel;
using System.Text.Json;
using GenIA.GFormControls;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A font of the project, chosen by the user and shown with a sample; the output and input blocks
/// and the balloons write with it (Font).
/// </summary>
public class SrcFont : SourceControl
{
    #region Fields and properties

    private const string DEFAULT_FONT_FAMILY = "Arial";
    private const float DEFAULT_FONT_SIZE = 12f;
    /// <summary>
    /// The sample is never drawn taller than this (unscaled), so a huge font keeps the list usable.
    /// </summary>
    private const float MAXIMUM_SAMPLE_SIZE = 20f;

    private GLabel LblFont;
    private GButtonSmall BtnFont;
    private Label LblFontDescription;
    private Label LblSample;

    private Font _font = new(DEFAULT_FONT_FAMILY, DEFAULT_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
    private Font _sampleFont;

    /// <summary>
    /// Holds only non-temporary instances; DoComplement adds them and Delete removes them.
    /// </summary>
    public static List<SrcFont> SrcFonts { get; } = [];

    /// <summary>
    /// Where new fonts go: the fonts container's list.
    /// </summary>
    public static Control DefaultParent { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<OpnMirror> Mirrors { get; } = [];

    /// <summary>
    /// The chosen font (not the font this control is drawn with). The font belongs to this source:
    /// users must not dispose it.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new Font Font
    {
        get => _font;
        set
        {
            if (value == null || value == _font)
                return;

            var old = _font;
            _font = (Font)value.Clone();
            old?.Dispose();
            UpdateSample();
            UpdateMirrorsVisuals();
        }
    }

    #endregion

    #region Constructors

    public SrcFont()
    {
        InitializeComponent();
    }

    public SrcFont(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, Font font)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        Name = name;
        if (font != null)
            _font = (Font)font.Clone();
        UpdateSample();

        DoComplement();
    }

    public SrcFont(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, Font font)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        Name = name;
        if (font != null)
            _font = (Font)font.Clone();
        UpdateSample();

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !SrcFonts.Contains(this))
            SrcFonts.Add(this);

        FlowLayoutSource.EnableDragOut(this);
        BtnFont.MouseClick += BtnFont_MouseClick;
        LblSample.MouseDoubleClick += (sender, e) => ChooseFont();
    }

    /// <summary>
    /// A new font (Arial, 12 points) at the end of the fonts list.
    /// </summary>
    public static SrcFont CreateInstance()
    {
        Project.SaveStateForUndo();
        using var font = new Font(DEFAULT_FONT_FAMILY, DEFAULT_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
        var srcFont = CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), font);
        Project.SetEditing();

        return srcFont;
    }

    public static SrcFont CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, Font font)
    {
        var srcFont = new SrcFont(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, font);
        srcFont.DoVisuals();
        srcFont.DoVisualsPost();

        return srcFont;
    }

    #endregion

    #region Find and names

    public static SrcFont Find(string name, bool friendlyName = false)
    {
        return friendlyName ? SrcFonts.Find(x => x.FriendlyName == name) : SrcFonts.Find(x => x.Name == name);
    }

    public static string GetNewAutoFriendlyName()
    {
        string prefix = LabelStrings.SrcFont_FriendlyNamePrefix;
        int highest = 0;
        foreach (var srcFont in SrcFonts)
        {
            if (srcFont.FriendlyName != null && srcFont.FriendlyName.StartsWith(prefix + "_"))
                highest = Math.Max(highest, GetNumericIdFromFriendlyName(srcFont.FriendlyName));
        }

        return prefix + "_" + (highest + 1);
    }

    #endregion

    #region Font

    /// <summary>
    /// A copy of the font at a zoom (for a zoomed stage); the caller disposes it.
    /// </summary>
    public Font GetScaledFont(float scaleFactor)
    {
        return new Font(_font.FontFamily, Math.Max(1f, _font.SizeInPoints * scaleFactor), _font.Style, GraphicsUnit.Point);
    }

    private void BtnFont_MouseClick(object sender, MouseEventArgs e)
    {
        ChooseFont();
    }

    private void ChooseFont()
    {
        if (!IsEditable)
            return;

        using var fontDialog = new FontDialog { Font = _font, ShowColor = false, ShowEffects = true, FontMustExist = true };
        if (fontDialog.ShowDialog(FindForm()) != DialogResult.OK || fontDialog.Font.Equals(_font))
            return;

        Project.SaveStateForUndo();
        Font = fontDialog.Font;
        Project.SetEditing();
    }

    /// <summary>
    /// The description ("Arial, 12pt, Bold") and the sample text in the font.
    /// </summary>
    private void UpdateSample()
    {
        if (LblSample == null)
            return;

        LblFontDescription.Text = $"{_font.Name}, {_font.SizeInPoints:0.#}pt{(_font.Style == FontStyle.Regular ? string.Empty : ", " + _font.Style)}";

        var old = _sampleFont;
        _sampleFont = new Font(_font.FontFamily, Math.Min(_font.SizeInPoints, MAXIMUM_SAMPLE_SIZE) * _scaleFactor, _font.Style, GraphicsUnit.Point);
        LblSample.Font = _sampleFont;
        old?.Dispose();

        DoResize();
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
        public string FontFamily { get; set; } = DEFAULT_FONT_FAMILY;
        public float FontSize { get; set; } = DEFAULT_FONT_SIZE;
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;
    }

    public override string ToJson()
    {
        return JsonSerializer.Serialize(new Srl
        {
            Name = Name,
            ScaleFactor = ScaleFactor,
            UnscaledLocation = UnscaledLocation,
            SrlParent = GContainer.FromParent(Parent),
            EditMode = EditMode,
            FriendlyName = FriendlyName,
            // The name asked for, not the stand-in this system drew it with, so the project keeps
            // its font on a machine that has it.
            FontFamily = string.IsNullOrEmpty(_font.OriginalFontName) ? _font.FontFamily.Name : _font.OriginalFontName,
            FontSize = _font.SizeInPoints,
            FontStyle = _font.Style
        });
    }

    public static SrcFont FromJson(string jsonString)
    {
        var srl = JsonSerializer.Deserialize<Srl>(Project.GetControlJsonString(jsonString));
        if (srl == null)
            return null;

        // A family missing on this machine falls back to the default family (GDI+ does it too).
        using var font = new Font(srl.FontFamily ?? DEFAULT_FONT_FAMILY, srl.FontSize > 0 ? srl.FontSize : DEFAULT_FONT_SIZE, srl.FontStyle, GraphicsUnit.Point);
        return new SrcFont(srl.Name, srl.ScaleFactor <= 0 ? 1f : srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, font);
    }

    /// <summary>
    /// Version 1 files keep fonts in the same form, so there is nothing to change.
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
        SrcFonts.Remove(this);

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

        PicControl.BackgroundImage = MediumIcons.Font;
        LblFont.Setup(_scaleFactor);
        BtnFont.Setup(_scaleFactor, SmallIcons.Font);
        UpdateSample();
    }

    /// <summary>
    /// Picture and name on the first row; the font button and description, then the sample.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        var form = SuspendDrawing();

        PicControl.Location = new Point(Spc, Spc);
        TxtFriendlyName.Width = (int)(110 * _scaleFactor);
        TxtFriendlyName.Location = new Point(PicControl.Right + Spc, PicControl.Top + (PicControl.Height - TxtFriendlyName.Height) / 2);
        BtnFriendlyNameEdit.Location = new Point(TxtFriendlyName.Right + Spc / 2, TxtFriendlyName.Top + (TxtFriendlyName.Height - BtnFriendlyNameEdit.Height) / 2);

        int rowTop = Math.Max(PicControl.Bottom, TxtFriendlyName.Bottom) + Spc;
        int rowHeight = Math.Max(LblFontDescription.Height, BtnFont.Height);
        LblFont.Location = new Point(Spc, rowTop + (rowHeight - LblFont.Height) / 2);
        BtnFont.Location = new Point(Math.Max(LblFont.Right, PicControl.Right) + Spc, rowTop + (rowHeight - BtnFont.Height) / 2);
        LblFontDescription.Location = new Point(BtnFont.Right + Spc, rowTop + (rowHeight - LblFontDescription.Height) / 2);

        LblSample.Location = new Point(Spc, rowTop + rowHeight + Spc);

        base.DoResize();
        ClientSize = FlowLayoutSource.MeasureSource(this, _scaleFactor, BtnDelete, BtnAlert);
        PositionDeleteAlertButtons();

        if (form != null)
            ResumeDrawing();
    }

    #endregion

    private void InitializeComponent()
    {
        LblFont = new GLabel();
        BtnFont = new GButtonSmall();
        LblFontDescription = new Label();
        LblSample = new Label();
        SuspendLayout();
        // Sources show a medium picture: ProgControl.DoScale sizes a GPictureBoxMedium as medium.
        Controls.Remove(PicControl);
        PicControl.Dispose();
        PicControl = new GPictureBoxMedium { Name = "PicControl" };
        Controls.Add(PicControl);
        // 
        // LblFont
        // 
        LblFont.Name = "LblFont";
        LblFont.Text = "Font:";
        // 
        // BtnFont
        // 
        BtnFont.Name = "BtnFont";
        // 
        // LblFontDescription
        // 
        LblFontDescription.AutoSize = true;
        LblFontDescription.BackColor = Color.Transparent;
        LblFontDescription.Name = "LblFontDescription";
        // 
        // LblSample
        // 
        LblSample.AutoSize = true;
        LblSample.BackColor = Color.Transparent;
        LblSample.Name = "LblSample";
        LblSample.Text = "Sample text";
        LblSample.SizeChanged += (sender, e) => DoResize();
        // 
        // SrcFont
        // 
        Controls.Add(LblFont);
        Controls.Add(BtnFont);
        Controls.Add(LblFontDescription);
        Controls.Add(LblSample);
        Name = "SrcFont";
        ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            components?.Dispose();
            _sampleFont?.Dispose();
        }
        base.Dispose(disposing);
    }
}
