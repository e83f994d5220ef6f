using System.Collections;
using System.ComponentModel;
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

    protected override IList KindRegistry => SrcFonts;

    protected override Control KindDefaultParent => DefaultParent;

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

        BtnFont.MouseClick += BtnFont_MouseClick;
        LblSample.MouseDoubleClick += (sender, e) => ChooseFont();
    }

    /// <summary>
    /// A new font (Arial, 12 points) at the end of the fonts list.
    /// </summary>
    public static SrcFont CreateInstance()
    {
        return CreateForUser(() =>
        {
            using var font = new Font(DEFAULT_FONT_FAMILY, DEFAULT_FONT_SIZE, FontStyle.Regular, GraphicsUnit.Point);
            return CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), font);
        });
    }

    public static SrcFont CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, Font font)
    {
        return MakeReady(new SrcFont(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, font));
    }

    #endregion

    #region Find and names

    public static SrcFont Find(string name, bool friendlyName = false) => FindIn(SrcFonts, name, friendlyName);

    public static string GetNewAutoFriendlyName() => GetNewAutoFriendlyName(LabelStrings.SrcFont_FriendlyNamePrefix, SrcFonts);

    #endregion

    #region Font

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

    public sealed class Srl : SrlSource
    {
        public string FontFamily { get; set; } = DEFAULT_FONT_FAMILY;
        public float FontSize { get; set; } = DEFAULT_FONT_SIZE;
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;
    }

    public override string ToJson()
    {
        return ToJson(new Srl
        {
            // The name asked for, not the stand-in this system drew it with, so the project keeps
            // its font on a machine that has it.
            FontFamily = string.IsNullOrEmpty(_font.OriginalFontName) ? _font.FontFamily.Name : _font.OriginalFontName,
            FontSize = _font.SizeInPoints,
            FontStyle = _font.Style
        });
    }

    public static SrcFont FromJson(string jsonString)
    {
        var srl = ReadSrl<Srl>(jsonString);
        if (srl == null)
            return null;

        // A family missing on this machine falls back to the default family (GDI+ does it too).
        using var font = new Font(srl.FontFamily ?? DEFAULT_FONT_FAMILY, srl.FontSize > 0 ? srl.FontSize : DEFAULT_FONT_SIZE, srl.FontStyle, GraphicsUnit.Point);
        return new SrcFont(srl.Name, srl.ValidScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, font);
    }

    /// <summary>
    /// Version 1 files keep fonts in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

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
        DoResizeInList(rowTop =>
        {
            int rowHeight = Math.Max(LblFontDescription.Height, BtnFont.Height);
            LblFont.Location = new Point(Spc, rowTop + (rowHeight - LblFont.Height) / 2);
            BtnFont.Location = new Point(Math.Max(LblFont.Right, PicControl.Right) + Spc, rowTop + (rowHeight - BtnFont.Height) / 2);
            LblFontDescription.Location = new Point(BtnFont.Right + Spc, rowTop + (rowHeight - LblFontDescription.Height) / 2);

            LblSample.Location = new Point(Spc, rowTop + rowHeight + Spc);
        });
    }

    #endregion

    private void InitializeComponent()
    {
        LblFont = new GLabel();
        BtnFont = new GButtonSmall();
        LblFontDescription = new Label();
        LblSample = new Label();
        SuspendLayout();
        UseMediumPicControl();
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
            _sampleFont?.Dispose();
        base.Dispose(disposing);
    }
}
