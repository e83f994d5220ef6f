/*
 * Applies Abs, Ceiling or Floor to the number from one operand panel. The choice is stored in the
 * base's FunctionTypeIndex and read back through the FunctionType property. InitializeComponent
 * creates CboFunctionType, and FunctionTypeNames supplies the enum names in value order. Both
 * constructors that take arguments build the controls, then set Name and FunctionType, and call
 * DoComplement last. FromJson rebuilds the function from its serialized name, scale, location,
 * parent, edit mode and function type.
 */
using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The absolute value of a number, or the number rounded up or down to a whole one.
/// </summary>
public class FunNumbers : OpnFunction
{
    /// <summary>
    /// These integer values are what FunctionType casts to and from, and what FromJson reads from
    /// srl.FunctionType, so reordering the members changes how saved files load.
    /// </summary>
    public enum FunctionTypes { Abs, Ceiling, Floor }

    private GLabel LblFunName;
    private GPanelOperand PnlNumber;

    public static FunNumbers Placeholder { get; set; } = new FunNumbers();

    /// <summary>
    /// The designer does not serialize this property; the value lives in FunctionTypeIndex.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FunctionTypes FunctionType
    {
        get => (FunctionTypes)FunctionTypeIndex;
        set => FunctionTypeIndex = (int)value;
    }

    protected override Control[][] Rows => [[LblFunName, CboFunctionType], [PnlNumber]];

    protected override string[] FunctionTypeNames => Enum.GetNames(typeof(FunctionTypes));

    #region Constructors

    public FunNumbers()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Without an explicit type, the function starts as Abs.
    /// </summary>
    public FunNumbers(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this(name, scaleFactor, location, parent, editMode, isTemporary, FunctionTypes.Abs)
    {
    }

    public FunNumbers(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, FunctionTypes functionType)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        // Setting Name after InitializeComponent keeps the given name instead of "FunNumbers".
        Name = name;
        FunctionType = functionType;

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
        FunctionType = functionType;

        DoComplement();
    }

    #endregion

    public static FunNumbers FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnFunction>(jsonString);
        // The integer is cast with no range check; GetValue treats any value other than Ceiling or
        // Floor as Abs.
        return new FunNumbers(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, (FunctionTypes)srl.FunctionType);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override object GetValue()
    {
        double number = PnlNumber.GetNumber();

        // For -2.5, Ceiling gives -2, Floor gives -3 and Abs gives 2.5.
        return FunctionType switch
        {
            FunctionTypes.Ceiling => Math.Ceiling(number),
            FunctionTypes.Floor => Math.Floor(number),
            _ => Math.Abs(number)
        };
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
