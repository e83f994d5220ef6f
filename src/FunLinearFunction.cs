/*
 * Computes a·x + b from the numbers in three operand panels and passes the result through
 * ToNumber. The two constructors that take arguments build the child controls first, then set Name
 * and call DoComplement. The parameterless constructor only builds the controls, and it is the one
 * the static Placeholder uses. FromJson reads a serialized function and passes its fields to the
 * project-file constructor.
 */
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The value of f(x) = a·x + b for a given x.
/// </summary>
public class FunLinearFunction : OpnFunction
{
    private GLabel LblFunName;
    private GPanelOperand PnlA;
    private GPanelOperand PnlB;
    private GLabel LblForXEquals;
    private GPanelOperand PnlX;

    public static FunLinearFunction Placeholder { get; set; } = new FunLinearFunction();

    /// <summary>
    /// The title sits alone on its row, A and B share the second row, and the "for x =" label sits
    /// beside X.
    /// </summary>
    protected override Control[][] Rows => [[LblFunName], [PnlA, PnlB], [LblForXEquals, PnlX]];

    #region Constructors

    public FunLinearFunction()
    {
        InitializeComponent();
    }

    public FunLinearFunction(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        // This must come after InitializeComponent, which sets Name to "FunLinearFunction" and
        // would otherwise overwrite the given name.
        Name = name;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the inputs' operands bind to
    /// this function by themselves.
    /// </summary>
    public FunLinearFunction(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;

        DoComplement();
    }

    #endregion

    public static FunLinearFunction FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnFunction>(jsonString);
        return new FunLinearFunction(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode);
    }

    /// <summary>
    /// The JSON is returned unchanged for every legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override object GetValue()
    {
        // For a = 2, x = 3 and b = 1, this gives 2·3 + 1 = 7.
        double result = PnlA.GetNumber() * PnlX.GetNumber() + PnlB.GetNumber();

        return ToNumber(result, this);
    }

    private void InitializeComponent()
    {
        LblFunName = new GLabel();
        PnlA = new GPanelOperand();
        PnlB = new GPanelOperand();
        LblForXEquals = new GLabel();
        PnlX = new GPanelOperand();
        SuspendLayout();
        LblFunName.Name = "LblFunName";
        LblFunName.Text = "f(x) = ax + b";
        PnlA.Name = "PnlA";
        PnlB.Name = "PnlB";
        LblForXEquals.Name = "LblForXEquals";
        LblForXEquals.Text = "for x =";
        PnlX.Name = "PnlX";
        Controls.Add(LblFunName);
        Controls.Add(PnlA);
        Controls.Add(PnlB);
        Controls.Add(LblForXEquals);
        Controls.Add(PnlX);
        Name = "FunLinearFunction";
        ResumeLayout(false);
    }
}
