using System.Collections;
using System.ComponentModel;
using System.Globalization;
using GenIA.GFormControls;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A variable of the project: a friendly name, an initial value typed by the user, and the value
/// it holds while flowcharts run (set by the Set and Input blocks, read through its mirrors).
/// Every run starts from the initial value.
/// </summary>
public class SrcVariable : SourceControl
{
    #region Fields and properties

    private GLabel LblValue;
    private TextBox TxtValue;

    private string _initialValue = string.Empty;

    /// <summary>
    /// Holds only non-temporary instances; DoComplement adds them and Delete removes them.
    /// </summary>
    public static List<SrcVariable> SrcVariables { get; } = [];

    /// <summary>
    /// Where new variables go: the variables container's list.
    /// </summary>
    public static Control DefaultParent { get; set; }

    protected override IList KindRegistry => SrcVariables;

    protected override Control KindDefaultParent => DefaultParent;

    protected override string FriendlyNameProblem(bool isInvalid) => isInvalid ? MessageStrings.Variable_FriendlyName_Invalid : MessageStrings.Variable_FriendlyName_Duplicate;

    /// <summary>
    /// The value typed by the user, as text; a run starts with it (see ResetValue).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string InitialValue
    {
        get => _initialValue;
        set
        {
            _initialValue = value ?? string.Empty;
            if (TxtValue != null && TxtValue.Text != _initialValue)
                TxtValue.Text = _initialValue;
            // A running flowchart keeps the value it works with.
            if (!SrcFlowchart.IsRunning)
                ResetValue();
        }
    }

    /// <summary>
    /// The value while flowcharts run: a double, a bool, a string, a colour... as the blocks set
    /// it; null while it has none.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object Value { get; set; }

    public bool HasValue => Value != null;

    #endregion

    #region Constructors

    public SrcVariable()
    {
        InitializeComponent();
    }

    public SrcVariable(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string initialValue)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        Name = name;
        InitialValue = initialValue;
        ResetValue();

        DoComplement();
    }

    public SrcVariable(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, string initialValue)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        Name = name;
        InitialValue = initialValue;
        ResetValue();

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        TxtValue.Validated += TxtValue_Validated;
    }

    /// <summary>
    /// A new variable at the end of the variables list, with an automatic name and no initial
    /// value.
    /// </summary>
    public static SrcVariable CreateInstance()
    {
        return CreateForUser(() => CreateInstance(GetNewAutoName(), GetParentScaleFactor(DefaultParent), Point.Empty, DefaultParent, EditModes.Full, false, GetNewAutoFriendlyName(), string.Empty));
    }

    public static SrcVariable CreateInstance(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, string initialValue)
    {
        return MakeReady(new SrcVariable(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, initialValue));
    }

    #endregion

    #region Find and names

    public static SrcVariable Find(string name, bool friendlyName = false) => FindIn(SrcVariables, name, friendlyName);

    public static string GetNewAutoFriendlyName() => GetNewAutoFriendlyName(LabelStrings.SrcVariable_FriendlyNamePrefix, SrcVariables);

    #endregion

    #region Value

    /// <summary>
    /// The value goes back to the initial one: a number when the text reads as one (in the
    /// current language or with a dot), true/false for the words, the text otherwise; no value
    /// when the text is empty.
    /// </summary>
    public void ResetValue()
    {
        Value = ParseValue(InitialValue);
    }

    public static object ParseValue(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return null;

        var trimmed = text.Trim();
        if (double.TryParse(trimmed, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)
            || double.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            return number;
        if (bool.TryParse(trimmed, out bool boolean))
            return boolean;

        return text;
    }

    public static void ResetAllValues()
    {
        foreach (var srcVariable in SrcVariables)
            srcVariable.ResetValue();
    }

    private void TxtValue_Validated(object sender, EventArgs e)
    {
        if (TxtValue.Text == _initialValue)
            return;

        // The snapshot is taken while the old value is still the one written.
        Project.SaveStateForUndo();
        InitialValue = TxtValue.Text;
        UpdateMirrorsVisuals();
        Project.SetEditing();
    }

    #endregion

    #region Json

    public sealed class Srl : SrlSource
    {
        public string InitialValue { get; set; }
    }

    public override string ToJson() => ToJson(new Srl { InitialValue = InitialValue });

    public static SrcVariable FromJson(string jsonString)
    {
        var srl = ReadSrl<Srl>(jsonString);
        return srl == null ? null : new SrcVariable(srl.Name, srl.ValidScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, srl.InitialValue);
    }

    /// <summary>
    /// Version 1 files keep variables in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImage = MediumIcons.Variable;
        LblValue.Setup(_scaleFactor);
    }

    /// <summary>
    /// Picture, name and its edit button on the first row; the initial value below.
    /// </summary>
    public override void DoResize()
    {
        DoResizeInList(rowTop =>
        {
            LblValue.Location = new Point(Spc, rowTop + (TxtValue.Height - LblValue.Height) / 2);
            TxtValue.Location = new Point(Math.Max(LblValue.Right, PicControl.Right) + Spc, rowTop);
            TxtValue.Width = Math.Max((int)(60 * _scaleFactor), BtnFriendlyNameEdit.Right - TxtValue.Left);
        });
    }

    #endregion

    private void InitializeComponent()
    {
        LblValue = new GLabel();
        TxtValue = new TextBox();
        SuspendLayout();
        UseMediumPicControl();
        // 
        // LblValue
        // 
        LblValue.Name = "LblValue";
        LblValue.Text = "Value:";
        // 
        // TxtValue
        // 
        TxtValue.BorderStyle = BorderStyle.FixedSingle;
        TxtValue.Name = "TxtValue";
        TxtValue.Width = 110;
        // 
        // SrcVariable
        // 
        Controls.Add(LblValue);
        Controls.Add(TxtValue);
        Name = "SrcVariable";
        ResumeLayout(false);
    }
}
