/*
 * Holds a value typed by the user. As a value it gives a number when the text converts to one, and
 * the text itself otherwise. Each constructor sets Value and Multiline before DoComplement wires
 * TextChanged, so loading raises no edit. The multiline button flips Multiline, which reshapes the
 * text box and lays the control out again.
 */
using System.Collections;
using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A value typed by the user: a number when the text reads as one in the user's language ("2,5" in
/// pt-BR, "2.5" in either), a text otherwise. The multiline button turns the box into a text of
/// several lines.
/// </summary>
public class OpnLiteral : Operand
{
    /// <summary>
    /// These widths are unscaled; DoResize multiplies them by _scaleFactor. For example, at 1.5
    /// they become 120 and 210.
    /// </summary>
    private const int SINGLE_LINE_WIDTH = 80;
    private const int MULTILINE_WIDTH = 140;
    private const int MULTILINE_LINES = 3;

    private TextBox TxtLitValue;
    private GButtonSmall BtnMultiline;
    private bool _multiline;

    public static OpnLiteral Placeholder { get; set; } = new OpnLiteral();

    public static List<OpnLiteral> Literals { get; } = [];

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Value
    {
        // Gives an empty string while the box has not been made.
        get => TxtLitValue?.Text ?? string.Empty;
        // A null value is stored as an empty string, so CheckHasErrors treats it as missing.
        set => TxtLitValue.Text = value ?? string.Empty;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Multiline
    {
        get => _multiline;
        set
        {
            _multiline = value;
            TxtLitValue.Multiline = value;
            TxtLitValue.AcceptsReturn = value;
            TxtLitValue.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            // The button's border of 1 shows that multiline is on.
            BtnMultiline.FlatAppearance.BorderSize = value ? 1 : 0;
            // Each change of mode resizes the control, because the width and height depend on
            // _multiline.
            DoResize();
        }
    }

    public override bool IsConstant => true;

    protected override IList KindRegistry => Literals;

    #region Constructors

    public OpnLiteral()
    {
        InitializeComponent();
    }

    public OpnLiteral(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this(name, scaleFactor, location, parent, editMode, isTemporary, string.Empty, false)
    {
    }

    public OpnLiteral(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string value, bool multiline)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;
        Value = value;
        Multiline = multiline;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent).
    /// </summary>
    public OpnLiteral(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string value, bool multiline)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;
        Value = value;
        Multiline = multiline;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        // One undo step for each editing of the value: the state before the first key.
        TxtLitValue.Enter += (sender, e) => SaveStateForUndo(!TxtLitValue.ReadOnly);
        // Every change of the text, each key included, is reported as an edit.
        TxtLitValue.TextChanged += (sender, e) => ValueEdited();
        BtnMultiline.MouseClick += (sender, e) => ChangeByUser(() => Multiline = !Multiline);
    }

    #endregion

    #region Json

    public override string ToJson() => new SrlOpnLiteral(this).ToJson();

    public static OpnLiteral FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnLiteral>(jsonString);
        return new OpnLiteral(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.Value, srl.Multiline);
    }

    /// <summary>
    /// Hands back the JSON unchanged for every legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Value

    public override object GetValue()
    {
        string text = Value;
        // A text that TryToNumber accepts becomes a double; any other text is returned as the
        // string itself.
        return TryToNumber(text, out double number) ? number : text;
    }

    /// <summary>
    /// Spaces are a text of their own (to join words); only an empty box is missing its value.
    /// </summary>
    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (base.CheckHasErrors(showMessage))
            return true;

        // IsNullOrEmpty does not treat spaces as empty, so " " passes this check.
        if (string.IsNullOrEmpty(Value))
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.OpnLiteral_TxtLitValue_Missing);
            return true;
        }

        return false;
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = MediumIcons.Literal;
        BtnMultiline.Setup(_scaleFactor, SmallIcons.Multiline);
    }

    public override void DoResize() => DoResizeOperand(() =>
    {
        ScaleTextFont(TxtLitValue);
        TxtLitValue.Width = (int)((_multiline ? MULTILINE_WIDTH : SINGLE_LINE_WIDTH) * _scaleFactor);
        if (_multiline)
            TxtLitValue.Height = TxtLitValue.Font.Height * MULTILINE_LINES + 8;

        // The picture, the box and the button all sit in one row.
        PlaceRow(Spc, Spc, PicControl, TxtLitValue, BtnMultiline);
    });

    #endregion

    private void InitializeComponent()
    {
        UseMediumPicControl();
        TxtLitValue = new TextBox();
        BtnMultiline = new GButtonSmall();
        SuspendLayout();
        TxtLitValue.Name = "TxtLitValue";
        TxtLitValue.BorderStyle = BorderStyle.FixedSingle;
        TxtLitValue.Width = SINGLE_LINE_WIDTH;
        BtnMultiline.Name = "BtnMultiline";
        Controls.Add(TxtLitValue);
        Controls.Add(BtnMultiline);
        Name = "OpnLiteral";
        ResumeLayout(false);
    }
}
