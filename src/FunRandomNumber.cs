using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A random number from a minimum to a maximum: a whole number (both ends included) when both are
/// whole, any number between them otherwise. The maximum must be greater than the minimum.
/// </summary>
public class FunRandomNumber : OpnFunction
{
    private static readonly Random _random = new();

    private GLabel LblFunName;
    private GLabel LblMin;
    private GPanelOperand PnlMin;
    private GLabel LblMax;
    private GPanelOperand PnlMax;

    public static FunRandomNumber Placeholder { get; set; } = new FunRandomNumber();

    protected override Control[][] Rows => [[LblFunName], [LblMin, PnlMin], [LblMax, PnlMax]];

    /// <summary>
    /// A new number each time.
    /// </summary>
    public override bool IsConstant => false;

    #region Constructors

    public FunRandomNumber()
    {
        InitializeComponent();
    }

    public FunRandomNumber(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the inputs' operands bind to
    /// this function by themselves.
    /// </summary>
    public FunRandomNumber(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;

        DoComplement();
    }

    #endregion

    public static FunRandomNumber FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnFunction>(jsonString);
        return new FunRandomNumber(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override object GetValue()
    {
        double min = PnlMin.GetNumber();
        double max = PnlMax.GetNumber();
        if (max <= min)
            throw new OperandException(MessageStrings.FunRandomNumber_PnlMax_Invalid, this);

        lock (_random)
        {
            if (min == Math.Floor(min) && max == Math.Floor(max))
                return Math.Min(max, min + Math.Floor(_random.NextDouble() * (max - min + 1)));

            return min + _random.NextDouble() * (max - min);
        }
    }

    private void InitializeComponent()
    {
        LblFunName = new GLabel();
        LblMin = new GLabel();
        PnlMin = new GPanelOperand();
        LblMax = new GLabel();
        PnlMax = new GPanelOperand();
        SuspendLayout();
        LblFunName.Name = "LblFunName";
        LblFunName.Text = "Random number";
        LblMin.Name = "LblMin";
        LblMin.Text = "Minimum:";
        PnlMin.Name = "PnlMin";
        LblMax.Name = "LblMax";
        LblMax.Text = "Maximum:";
        PnlMax.Name = "PnlMax";
        Controls.Add(LblFunName);
        Controls.Add(LblMin);
        Controls.Add(PnlMin);
        Controls.Add(LblMax);
        Controls.Add(PnlMax);
        Name = "FunRandomNumber";
        ResumeLayout(false);
    }
}
