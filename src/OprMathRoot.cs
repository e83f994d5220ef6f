using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "ⁿ√x": the n-th root of x, n on the left and x on the right. An odd root of a negative number is
/// negative; an even one does not exist, nor does a root of index 0.
/// </summary>
public class OprMathRoot : OprBinary
{
    private const int ROOT_DECIMALS = 10;

    public static OprMathRoot Placeholder { get; set; } = new OprMathRoot();

    protected override string Symbol => "√";

    public OprMathRoot()
    {
    }

    public OprMathRoot(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprMathRoot(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprMathRoot FromJson(string jsonString) => FromJson<OprMathRoot>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right)
    {
        double index = Number(left);
        double radicand = Number(right);
        if (index == 0)
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, this);

        double root;
        if (radicand >= 0)
            root = Math.Pow(radicand, 1 / index);
        else if (index == Math.Floor(index) && Math.Abs(index % 2) == 1)
            root = -Math.Pow(-radicand, 1 / index);
        else
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, this);

        // So that the cube root of 8 is 2, not 2.0000000000000004.
        return Result(Math.Round(root, ROOT_DECIMALS));
    }
}
