/*
 * Computes a sine, cosine or tangent, or one of their inverses, from one operand panel, and rounds
 * every result to RESULT_DECIMALS places. The Degrees and Radians radio buttons choose the unit;
 * InRadians reads and sets that choice, and Radians exposes it to the base class. The direct
 * functions convert a degree input to radians first. The inverse functions use the raw input and
 * convert the resulting angle to degrees unless radians are chosen. DoComplement is extended so
 * that toggling the unit calls ValueEdited.
 */
using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Sine, cosine, tangent of an angle, or the angle of a sine, cosine or tangent (arcsin, arccos,
/// arctan); angles in degrees or radians, as chosen.
/// </summary>
public class FunTrigonometry : OpnFunction
{
    /// <summary>
    /// The integer values are cast to and from FunctionTypeIndex and read from srl.FunctionType;
    /// Asin, Acos and Atan all go to the default branch of GetValue.
    /// </summary>
    public enum FunctionTypes { Sin, Cos, Tan, Asin, Acos, Atan }

    /// <summary>
    /// Results are rounded so that, e.g., sin 30° is 0.5 and cos 90° is 0, as a learner expects.
    /// </summary>
    private const int RESULT_DECIMALS = 10;

    private GLabel LblFunName;
    private GPanelOperand PnlAngle;
    private RadioButton RdbDegrees;
    private RadioButton RdbRadians;

    public static FunTrigonometry Placeholder { get; set; } = new FunTrigonometry();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FunctionTypes FunctionType
    {
        get => (FunctionTypes)FunctionTypeIndex;
        set => FunctionTypeIndex = (int)value;
    }

    /// <summary>
    /// The setter assigns both buttons, so exactly one is checked whatever the grouping.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool InRadians
    {
        get => RdbRadians.Checked;
        set
        {
            RdbRadians.Checked = value;
            RdbDegrees.Checked = !value;
        }
    }

    protected override Control[][] Rows => [[LblFunName, CboFunctionType], [PnlAngle], [RdbDegrees, RdbRadians]];

    protected override string[] FunctionTypeNames => Enum.GetNames(typeof(FunctionTypes));

    protected override bool Radians => InRadians;

    #region Constructors

    public FunTrigonometry()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Without explicit choices, the function starts as a sine in degrees.
    /// </summary>
    public FunTrigonometry(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this(name, scaleFactor, location, parent, editMode, isTemporary, FunctionTypes.Sin, false)
    {
    }

    public FunTrigonometry(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, FunctionTypes functionType, bool inRadians)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;
        FunctionType = functionType;
        // This runs before DoComplement attaches the CheckedChanged handler, so setting the
        // initial unit does not call ValueEdited.
        InRadians = inRadians;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the input's operand binds to
    /// this function by itself.
    /// </summary>
    public FunTrigonometry(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, FunctionTypes functionType, bool inRadians)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;
        FunctionType = functionType;
        InRadians = inRadians;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        // Only RdbRadians is hooked, because each unit change flips its Checked state and so
        // raises this event once.
        RdbRadians.CheckedChanged += (sender, e) => ValueEdited();
    }

    #endregion

    public static FunTrigonometry FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnFunction>(jsonString);
        return new FunTrigonometry(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, (FunctionTypes)srl.FunctionType, srl.Radians);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    /// <summary>
    /// The tangent of a right angle (90°, 270°, ...) and the arcsine or arccosine of a number
    /// outside -1..1 do not exist.
    /// </summary>
    public override object GetValue()
    {
        double input = PnlAngle.GetNumber();
        bool inRadians = InRadians;
        // For example, 30 degrees becomes 30·π/180 ≈ 0.5236 radians.
        double angle = inRadians ? input : input * Math.PI / 180;

        double result;
        switch (FunctionType)
        {
            case FunctionTypes.Sin:
                result = Math.Sin(angle);
                break;
            case FunctionTypes.Cos:
                result = Math.Cos(angle);
                break;
            case FunctionTypes.Tan:
                // The cosine of a right angle is not exactly zero in doubles (cos(π/2) ≈ 6.1e-17),
                // so a tolerance is used; without it Math.Tan would return a huge finite number
                // near 1.6e16.
                if (Math.Abs(Math.Cos(angle)) < 1e-12)
                    throw new OperandException(MessageStrings.FunTrigonometry_PnlAngle_Invalid, this);
                result = Math.Tan(angle);
                break;
            default:
                // The inverse functions check the raw input, not the converted angle, because here
                // the input is a ratio, not an angle; Atan accepts any value.
                if (FunctionType != FunctionTypes.Atan && (input < -1 || input > 1))
                    throw new OperandException(MessageStrings.FunTrigonometry_PnlAngle_Invalid, this);
                result = FunctionType switch
                {
                    FunctionTypes.Asin => Math.Asin(input),
                    FunctionTypes.Acos => Math.Acos(input),
                    _ => Math.Atan(input)
                };
                // For example, Asin(0.5) ≈ 0.5236 radians becomes about 30 degrees, slightly off
                // 30 until it is rounded below.
                if (!inRadians)
                    result = result * 180 / Math.PI;
                break;
        }

        // Rounding covers every branch, including inverse results already converted to degrees.
        return Math.Round(result, RESULT_DECIMALS);
    }

    private void InitializeComponent()
    {
        LblFunName = new GLabel();
        CboFunctionType = new GComboBox();
        PnlAngle = new GPanelOperand();
        RdbDegrees = new RadioButton();
        RdbRadians = new RadioButton();
        SuspendLayout();
        LblFunName.Name = "LblFunName";
        LblFunName.Text = "Function:";
        CboFunctionType.Name = "CboFunctionType";
        CboFunctionType.DropDownStyle = ComboBoxStyle.DropDownList;
        CboFunctionType.UnscaledSize = new Size(90, 0);
        PnlAngle.Name = "PnlAngle";
        RdbDegrees.Name = "RdbDegrees";
        RdbDegrees.Text = "Degrees";
        RdbDegrees.AutoSize = true;
        RdbDegrees.Checked = true;
        RdbRadians.Name = "RdbRadians";
        RdbRadians.Text = "Radians";
        RdbRadians.AutoSize = true;
        Controls.Add(LblFunName);
        Controls.Add(CboFunctionType);
        Controls.Add(PnlAngle);
        Controls.Add(RdbDegrees);
        Controls.Add(RdbRadians);
        Name = "FunTrigonometry";
        ResumeLayout(false);
    }
}
