/*
 * Holds a colour picked by the user and a transparency percentage, and gives their mix as its
 * value. The colour is kept opaque in _selectedColor, and the transparency lives only in
 * NudTransparency; Value joins them into a colour with alpha whenever it is read. The swatch
 * button opens a ColorDialog, and the number box sets the transparency. Both paths end in
 * UpdateSwatch, which redraws the button's picture. Each constructor builds the child controls,
 * then sets the colour and transparency, and only then calls DoComplement to wire the handlers, so
 * the initial values raise no edit or undo.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using GenIA.GFormControls;
using GenIA.Icons;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A colour picked by the user, with a transparency from 0 % (opaque) to 100 % (invisible). Its
/// value is the colour with that transparency as its alpha.
/// </summary>
public class OpnColor : Operand
{
    /// <summary>
    /// Both the swatch bitmap and the button's unscaled size use this size, and the button
    /// stretches the bitmap to fit.
    /// </summary>
    private static readonly Size _swatchUnscaledSize = new(32, 18);

    private GLabel LblColor;
    private GButton BtnColor;
    private GLabel LblTransparency;
    private NumericUpDown NudTransparency;

    private Color _selectedColor = Color.Black;

    public static OpnColor Placeholder { get; set; } = new OpnColor();

    public static List<OpnColor> Colors { get; } = [];

    /// <summary>
    /// The colour as picked, always opaque; Transparency gives its alpha.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color SelectedColor
    {
        get => _selectedColor;
        set
        {
            // The alpha is forced to 255 so the transparency is kept in one place only, and so the
            // colour comparison in BtnColor_MouseClick compares opaque colours.
            _selectedColor = Color.FromArgb(255, value);
            UpdateSwatch();
        }
    }

    /// <summary>
    /// Percent, 0 to 100.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int Transparency
    {
        // Reads 0 while NudTransparency has not been made.
        get => NudTransparency == null ? 0 : (int)NudTransparency.Value;
        // Clamping to the box's own Minimum and Maximum keeps NumericUpDown from throwing on
        // values such as -5 or 150. This setter has no null check, so the box must exist first.
        set => NudTransparency.Value = Math.Max(0, Math.Min(100, value));
    }

    /// <summary>
    /// Works as 255 × (100 − Transparency) / 100, rounded. For example, 30 % gives 178.5, which
    /// Math.Round takes to the even 178; 0 % gives 255 and 100 % gives 0.
    /// </summary>
    public Color Value => Color.FromArgb((int)Math.Round(255 * (100 - Transparency) / 100.0), _selectedColor);

    public override bool IsConstant => true;

    protected override IList KindRegistry => Colors;

    #region Constructors

    public OpnColor()
    {
        InitializeComponent();
    }

    public OpnColor(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this(name, scaleFactor, location, parent, editMode, isTemporary, Color.Black, 0)
    {
    }

    /// <summary>
    /// InitializeComponent must run before SelectedColor is set, so that UpdateSwatch finds
    /// BtnColor.
    /// </summary>
    public OpnColor(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, Color color, int transparency)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;
        SelectedColor = color;
        Transparency = transparency;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent).
    /// </summary>
    public OpnColor(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, int color, int transparency)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;
        // The int from the project file is read as ARGB; any alpha it holds is dropped by
        // SelectedColor, and the separate transparency supplies it instead.
        SelectedColor = Color.FromArgb(color);
        Transparency = transparency;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        BtnColor.MouseClick += BtnColor_MouseClick;
        // One undo step for each editing of the transparency.
        NudTransparency.Enter += (sender, e) => SaveStateForUndo();
        NudTransparency.ValueChanged += NudTransparency_ValueChanged;
    }

    #endregion

    #region Json

    public override string ToJson() => new SrlOpnColor(this).ToJson();

    public static OpnColor FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnColor>(jsonString);
        return new OpnColor(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.Color, srl.Transparency);
    }

    /// <summary>
    /// Hands back the JSON unchanged for every legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    public override object GetValue() => Value;

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = MediumIcons.Color;
        LblColor.Setup(_scaleFactor);
        LblTransparency.Setup(_scaleFactor);
        UpdateSwatch();
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        NudTransparency.Enabled = IsEditable;
    }

    public override void DoResize() => DoResizeOperand(() =>
    {
        ScaleTextFont(NudTransparency);
        // This is the unscaled 52 from InitializeComponent, times the scale.
        NudTransparency.Width = (int)(52 * _scaleFactor);

        PicControl.Location = new Point(Spc, Spc);
        int left = PicControl.Right + Spc;
        // PlaceRow returns the bottom of the colour row, so the transparency row goes half a
        // spacing below it.
        int bottom = PlaceRow(left, Spc, LblColor, BtnColor);
        PlaceRow(left, bottom + Spc / 2, LblTransparency, NudTransparency);

        // The boxes line up after the longer label.
        int boxesLeft = Math.Max(LblColor.Right, LblTransparency.Right) + Spc;
        BtnColor.Left = NudTransparency.Left = boxesLeft;
    });

    /// <summary>
    /// The swatch shows the colour over a chequer, so its transparency is seen.
    /// </summary>
    private void UpdateSwatch()
    {
        if (BtnColor == null)
            return;

        using var swatch = new Bitmap(_swatchUnscaledSize.Width, _swatchUnscaledSize.Height);
        using (var g = Graphics.FromImage(swatch))
        {
            using var chequer = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.White);
            using var brush = new SolidBrush(Value);
            // The chequer goes down first, so the colour painted over it with its own alpha lets
            // the chequer show through in proportion. At 100 % only the chequer is seen.
            g.FillRectangle(chequer, 0, 0, swatch.Width, swatch.Height);
            g.FillRectangle(brush, 0, 0, swatch.Width, swatch.Height);
            // The border stops at Width − 1 and Height − 1 because DrawRectangle covers one pixel
            // more than its size.
            g.DrawRectangle(Pens.Gray, 0, 0, swatch.Width - 1, swatch.Height - 1);
        }

        BtnColor.UnscaledBackgroundImage = swatch;
        BtnColor.BackgroundImageLayout = ImageLayout.Stretch;
    }

    #endregion

    #region Events

    private void BtnColor_MouseClick(object sender, MouseEventArgs e)
    {
        using var colorDialog = new ColorDialog { Color = _selectedColor, FullOpen = true, AnyColor = true };
        // A cancelled dialog, or the same colour picked again, returns before ChangeByUser, so no
        // change is recorded.
        if (colorDialog.ShowDialog(FindForm()) != DialogResult.OK || colorDialog.Color.ToArgb() == _selectedColor.ToArgb())
            return;

        ChangeByUser(() => SelectedColor = colorDialog.Color);
    }

    private void NudTransparency_ValueChanged(object sender, EventArgs e)
    {
        // The swatch depends on Value, which reads the transparency, so it is redrawn here.
        UpdateSwatch();
        ValueEdited();
    }

    #endregion

    private void InitializeComponent()
    {
        UseMediumPicControl();
        LblColor = new GLabel();
        BtnColor = new GButton();
        LblTransparency = new GLabel();
        NudTransparency = new NumericUpDown();
        ((ISupportInitialize)NudTransparency).BeginInit();
        SuspendLayout();
        LblColor.Name = "LblColor";
        LblColor.Text = "Color:";
        BtnColor.Name = "BtnColor";
        BtnColor.UnscaledSize = _swatchUnscaledSize;
        BtnColor.Size = _swatchUnscaledSize;
        LblTransparency.Name = "LblTransparency";
        LblTransparency.Text = "Transparency:";
        NudTransparency.Name = "NudTransparency";
        NudTransparency.Minimum = 0;
        NudTransparency.Maximum = 100;
        NudTransparency.Increment = 10;
        NudTransparency.Width = 52;
        Controls.Add(LblColor);
        Controls.Add(BtnColor);
        Controls.Add(LblTransparency);
        Controls.Add(NudTransparency);
        Name = "OpnColor";
        ((ISupportInitialize)NudTransparency).EndInit();
        ResumeLayout(false);
    }
}
