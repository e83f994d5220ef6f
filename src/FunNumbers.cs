using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The absolute value of a number, or the number rounded up or down to a whole one.
/// </summary>
public class FunNumbers : OpnFunction
{
    public enum FunctionTypes { Abs, Ceiling, Floor }

    private GLabel LblFunName;
    private GComboBox CboFunctionType;
    private GPanelOperand PnlNumber;
    private FunctionTypes _functionType;

    public static FunNumbers Placeholder { get; set; } = new FunNumbers();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FunctionTypes FunctionType
    {
        get => _functionType;
        set
        {
            _functionType = value;
            if (CboFunctionType.Items.Count > (int)value)
                CboFunctionType.SelectedIndex = (int)value;
        }
    }

    protected override Control[][] Rows => [[LblFunName, CboFunctionType], [PnlNumber]];

    protected override int FunctionTypeIndex => (int)_functionType;

    #region Constructors

    public FunNumbers()
    {
        InitializeComponent();
    }

    public FunNumbers(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this(name, scaleFactor, location, parent, editMode, isTemporary, FunctionTypes.Abs)
    {
    }

    public FunNumbers(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, FunctionTypes functionType)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;
        _functionType = functionType;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the input's operand binds to
    /// this function by itself.
    /// </summary>
    public FunNumbers(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, FunctionTypes functionType)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;
        _functionType = functionType;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        CboFunctionType.SelectionChangeCommitted += CboFunctionType_SelectionChangeCommitted;
    }

    #endregion

    public static FunNumbers FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnFunction>(jsonString);
        return new FunNumbers(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, (FunctionTypes)srl.FunctionType);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override object GetValue()
    {
        double number = PnlNumber.GetNumber();

        return _functionType switch
        {
            FunctionTypes.Ceiling => Math.Ceiling(number),
            FunctionTypes.Floor => Math.Floor(number),
            _ => Math.Abs(number)
        };
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        FillFunctionTypes(CboFunctionType, _functionType);
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        FillFunctionTypes(CboFunctionType, _functionType);
    }

    private void CboFunctionType_SelectionChangeCommitted(object sender, EventArgs e)
    {
        _functionType = (FunctionTypes)CboFunctionType.SelectedIndex;
        ChoiceChanged();
    }

    private void InitializeComponent()
    {
        LblFunName = new GLabel();
        CboFunctionType = new GComboBox();
        PnlNumber = new GPanelOperand();
        SuspendLayout();
        LblFunName.Name = "LblFunName";
        LblFunName.Text = "Function:";
        CboFunctionType.Name = "CboFunctionType";
        CboFunctionType.DropDownStyle = ComboBoxStyle.DropDownList;
        CboFunctionType.UnscaledSize = new Size(150, 0);
        PnlNumber.Name = "PnlNumber";
        Controls.Add(LblFunName);
        Controls.Add(CboFunctionType);
        Controls.Add(PnlNumber);
        Name = "FunNumbers";
        ResumeLayout(false);
    }
}
