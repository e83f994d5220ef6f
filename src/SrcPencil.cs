/*
 * A pencil is kept as a tip colour and a thickness, and three controls show them: a colour swatch,
 * a numeric box and a sample stroke. A user edit saves an undo snapshot, then sets the property,
 * then calls Project.SetEditing. Every property set refreshes the controls through UpdateInputs
 * and then the mirrors. The _isUpdatingInputs flag stops the numeric box's own change event from
 * being read back as a user edit. Thickness is clamped to 0.1..100 in the setter, in the
 * constructors and by the numeric box's range, and JSON stores the colour as an ARGB integer.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using GenIA.GFormControls;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A pencil of the project: a tip colour and a tip thickness that drawing blocks, the backdrop's
/// axes and grids, and avatars' traces draw with (GetPen).
/// </summary>
public class SrcPencil : SourceControl
{
    #region Fields and properties

    /// <summary>
    /// These bounds are also the numeric box's Minimum and Maximum, so the box cannot offer a
    /// thickness that the setter would clamp.
    /// </summary>
    public const float MinimumTipThickness = 0.1f;
    public const float MaximumTipThickness = 100f;

    private GLabel LblTipColor;
    private GPanel PnlTipColor;
    private GLabel LblTipThickness;
    private NumericUpDown NudTipThickness;
    private GPanel PnlTipThickness;

    private Color _tipColor = Color.Black;
    private float _tipThickness = 1f;
    /// <summary>
    /// This is true only while UpdateInputs writes the controls, so that
    /// NudTipThickness_ValueChanged ignores changes made by code.
    /// </summary>
    private bool _isUpdatingInputs;

    /// <summary>
    /// This is the registry returned by KindRegistry, and Find and the automatic friendly names
    /// search it.
    /// </summary>
    public static List<SrcPencil> SrcPencils { get; } = [];

    /// <summary>
    /// Where new pencils go: the pencils container's list.
    /// </summary>
    public static Control DefaultParent { get; set; }

    protected override IList KindRegistry => SrcPencils;

    protected override Control KindDefaultParent => DefaultParent;

    protected override string FriendlyNameProblem(bool isInvalid) => isInvalid ? MessageStrings.Pencil_FriendlyName_Invalid : MessageStrings.Pencil_FriendlyName_Duplicate;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Color TipColor
    {
        get => _tipColor;
        set
        {
            // The colour is taken as given, with no check, and the swatch and mirrors are
            // refreshed.
            _tipColor = value;
            UpdateInputs();
            UpdateMirrorsVisuals();
        }
    }

    /// <summary>
    /// In pixels of the stage; kept between MinimumTipThickness and MaximumTipThickness.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float TipThickness
    {
        get => _tipThickness;
        set
        {
            // For example, 0 becomes 0.1, 250 becomes 100 and 2.5 stays 2.5.
            _tipThickness = Math.Min(MaximumTipThickness, Math.Max(MinimumTipThickness, value));
            UpdateInputs();
            UpdateMirrorsVisuals();
        }
    }

    #endregion

    #region Constructors

    public SrcPencil()
    {
        InitializeComponent();
    }

    public SrcPencil(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, Color tipColor, float tipThickness)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        Name = name;
        // The fields are written directly, with the same clamp as the setter. The event handlers
        // are only wired by DoComplement below, so filling the controls here raises no edit.
        _tipColor = tipColor;
        _tipThickness = Math.Min(MaximumTipThickness, Math.Max(MinimumTipThickness, tipThickness));
        UpdateInputs();

        DoComplement();
    }

    public SrcPencil(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, Color tipColor, float tipThickness)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        Name = name;
        _tipColor = tipColor;
        _tipThickness = Math.Min(MaximumTipThickness, Math.Max(MinimumTipThickness, tipThickness));
        UpdateInputs();

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        PnlTipColor.MouseClick += PnlTipColor_MouseClick;
        PnlTipThickness.Paint += PnlTipThickness_Paint;
        NudTipThickness.ValueChanged += NudTipThickness_ValueChanged;
    }

    /// <summary>
    /// A new black pencil, one pixel thick, at the end of the pencils list.
    /// </summary>
    public static SrcPencil CreateInstance()
    {
        // The defaults match the Srl defaults of black and a thickness of 1.
        return CreateForUser(() => CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), Color.Black, 1f));
    }

    public static SrcPencil CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, Color tipColor, float tipThickness)
    {
        return MakeReady(new SrcPencil(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, tipColor, tipThickness));
    }

    #endregion

    #region Find and names

    public static SrcPencil Find(string name, bool friendlyName = false) => FindIn(SrcPencils, name, friendlyName);

    public static string GetNewAutoFriendlyName() => GetNewAutoFriendlyName(LabelStrings.SrcPencil_FriendlyNamePrefix, SrcPencils);

    #endregion

    #region Pen

    /// <summary>
    /// A new pen with the tip's colour and thickness and round ends; the caller disposes it.
    /// scaleFactor multiplies the thickness, for a stage drawn zoomed.
    /// </summary>
    public Pen GetPen(float scaleFactor = 1f)
    {
        // The width is thickness × scaleFactor, so a thickness of 2 at scale 1.5 gives a pen 3
        // pixels wide.
        return new Pen(TipColor, TipThickness * scaleFactor)
        {
            StartCap = LineCap.Round,
            EndCap = LineCap.Round,
            LineJoin = LineJoin.Round
        };
    }

    #endregion

    #region Inputs

    private void UpdateInputs()
    {
        // A setter can run before InitializeComponent has made the controls, and then there is
        // nothing to fill.
        if (PnlTipColor == null)
            return;

        _isUpdatingInputs = true;
        PnlTipColor.BackColor = _tipColor;
        // NumericUpDown.Value throws when it is set outside Minimum..Maximum, so the value is
        // clamped to the box's range again in decimal.
        NudTipThickness.Value = Math.Min(NudTipThickness.Maximum, Math.Max(NudTipThickness.Minimum, (decimal)_tipThickness));
        // The sample stroke is drawn from the current thickness, so it must repaint.
        PnlTipThickness.Invalidate();
        _isUpdatingInputs = false;
    }

    private void PnlTipColor_MouseClick(object sender, MouseEventArgs e)
    {
        // Only a left click on an editable pencil opens the dialog.
        if (!IsEditable || e.Button != MouseButtons.Left)
            return;

        using var colorDialog = new ColorDialog { Color = TipColor, FullOpen = true, AnyColor = true };
        // A cancelled dialog or the same ARGB does nothing, so no empty undo step is saved. ToArgb
        // is compared because Color equality also looks at how the colour was named.
        if (colorDialog.ShowDialog(FindForm()) != DialogResult.OK || colorDialog.Color.ToArgb() == TipColor.ToArgb())
            return;

        // The snapshot is taken while the old colour is still set, so undo brings it back.
        Project.SaveStateForUndo();
        TipColor = colorDialog.Color;
        Project.SetEditing();
    }

    private void NudTipThickness_ValueChanged(object sender, EventArgs e)
    {
        // The tolerance absorbs the float/decimal round trip, so writing the same thickness back
        // saves no undo step.
        if (_isUpdatingInputs || Math.Abs((float)NudTipThickness.Value - _tipThickness) < 0.0001f)
            return;

        Project.SaveStateForUndo();
        TipThickness = (float)NudTipThickness.Value;
        Project.SetEditing();
    }

    /// <summary>
    /// A sample stroke with the pencil as it draws.
    /// </summary>
    private void PnlTipThickness_Paint(object sender, PaintEventArgs e)
    {
        // The panel is cleared first because the sample is drawn anew on each paint.
        e.Graphics.Clear(PnlTipThickness.BackColor);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        using var pen = GetPen();
        int y = PnlTipThickness.ClientSize.Height / 2;
        // Round caps reach half the width past each end, so the margin keeps them inside the
        // panel. With height 23 and thickness 1, the margin is min(11, 2.5), which truncates to 2.
        // With thickness 100 it is capped at 11.
        int margin = (int)Math.Min(PnlTipThickness.ClientSize.Height / 2, TipThickness / 2 + 2);
        e.Graphics.DrawLine(pen, margin, y, PnlTipThickness.ClientSize.Width - margin, y);
    }

    #endregion

    #region Json

    public sealed class Srl : SrlSource
    {
        /// <summary>
        /// These defaults apply when the JSON has no value for a field.
        /// </summary>
        public int TipColor { get; set; } = Color.Black.ToArgb();
        public float TipThickness { get; set; } = 1f;
    }

    public override string ToJson() => ToJson(new Srl { TipColor = TipColor.ToArgb(), TipThickness = TipThickness });

    public static SrcPencil FromJson(string jsonString)
    {
        var srl = ReadSrl<Srl>(jsonString);
        // The serial constructor clamps the thickness, so an out-of-range value from a file is
        // brought into 0.1..100.
        return srl == null ? null : new SrcPencil(srl.Name, srl.ValidScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, Color.FromArgb(srl.TipColor), srl.TipThickness);
    }

    /// <summary>
    /// Version 1 files keep pencils in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = MediumIcons.Pencil;
        LblTipColor.Setup(_scaleFactor);
        LblTipThickness.Setup(_scaleFactor);
        // The controls are filled again after the base visuals have run.
        UpdateInputs();
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        // The box is disabled when the pencil is not editable, and the swatch only shows a hand
        // cursor when a click would open the dialog.
        NudTipThickness.Enabled = IsEditable;
        PnlTipColor.Cursor = IsEditable ? Cursors.Hand : Cursors.Default;
    }

    /// <summary>
    /// Picture and name on the first row; the tip colour, then the thickness with its sample
    /// stroke, below.
    /// </summary>
    public override void DoResize()
    {
        DoResizeInList(rowTop =>
        {
            // The inputs column starts past the wider of the two labels or the picture, plus two
            // spacings. With labels ending at 90 from a left of 0, a picture 48 wide and Spc 6, it
            // starts at 102.
            int inputsLeft = Math.Max(Math.Max(LblTipColor.Right, LblTipThickness.Right) - LblTipColor.Left, PicControl.Width) + 2 * Spc;
            // Both rows take the numeric box's height, so the swatch and the sample line up with
            // it.
            int rowHeight = NudTipThickness.Height;

            PnlTipColor.Size = new Size((int)(40 * _scaleFactor), rowHeight);
            PnlTipColor.Location = new Point(inputsLeft, rowTop);
            LblTipColor.Location = new Point(Spc, rowTop + (rowHeight - LblTipColor.Height) / 2);

            rowTop = PnlTipColor.Bottom + Spc;
            NudTipThickness.Width = (int)(56 * _scaleFactor);
            NudTipThickness.Location = new Point(inputsLeft, rowTop);
            LblTipThickness.Location = new Point(Spc, rowTop + (rowHeight - LblTipThickness.Height) / 2);
            PnlTipThickness.Location = new Point(NudTipThickness.Right + Spc, rowTop);
            // The sample reaches the right edge of the name's edit button but is never narrower
            // than 40 scaled pixels.
            PnlTipThickness.Size = new Size(Math.Max((int)(40 * _scaleFactor), BtnFriendlyNameEdit.Right - PnlTipThickness.Left), rowHeight);
        });
    }

    #endregion

    /// <summary>
    /// The designer sizes set here are replaced by DoResize with scaled ones.
    /// </summary>
    private void InitializeComponent()
    {
        LblTipColor = new GLabel();
        PnlTipColor = new GPanel();
        LblTipThickness = new GLabel();
        NudTipThickness = new NumericUpDown();
        PnlTipThickness = new GPanel();
        ((ISupportInitialize)NudTipThickness).BeginInit();
        SuspendLayout();
        UseMediumPicControl();
        // 
        // LblTipColor
        // 
        LblTipColor.Name = "LblTipColor";
        LblTipColor.Text = "Tip color:";
        // 
        // PnlTipColor
        // 
        PnlTipColor.BorderStyle = BorderStyle.FixedSingle;
        PnlTipColor.Name = "PnlTipColor";
        PnlTipColor.Size = new Size(40, 23);
        // 
        // LblTipThickness
        // 
        LblTipThickness.Name = "LblTipThickness";
        LblTipThickness.Text = "Tip thickness:";
        // 
        // NudTipThickness
        // 
        NudTipThickness.DecimalPlaces = 1;
        NudTipThickness.Increment = 0.5m;
        NudTipThickness.Minimum = (decimal)MinimumTipThickness;
        NudTipThickness.Maximum = (decimal)MaximumTipThickness;
        NudTipThickness.Name = "NudTipThickness";
        NudTipThickness.Value = 1m;
        NudTipThickness.Width = 56;
        // 
        // PnlTipThickness
        // 
        PnlTipThickness.BackColor = SystemColors.Window;
        PnlTipThickness.BorderStyle = BorderStyle.FixedSingle;
        PnlTipThickness.Name = "PnlTipThickness";
        PnlTipThickness.Size = new Size(60, 23);
        // 
        // SrcPencil
        // 
        Controls.Add(LblTipColor);
        Controls.Add(PnlTipColor);
        Controls.Add(LblTipThickness);
        Controls.Add(NudTipThickness);
        Controls.Add(PnlTipThickness);
        Name = "SrcPencil";
        ((ISupportInitialize)NudTipThickness).EndInit();
        ResumeLayout(false);
    }
}
