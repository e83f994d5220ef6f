using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a ÷ b": the quotient of two numbers; b must not be 0.
/// </summary>
public class OprMathDivide : OprBinary
{
    public static OprMathDivide Placeholder { get; set; } = new OprMathDivide();

    protected override string Symbol => "÷";

    public OprMathDivide()
    {
    }

    public OprMathDivide(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprMathDivide(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprMathDivide FromJson(string jsonString) => FromJson<OprMathDivide>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right)
    {
        double divisor = Number(right);
        if (divisor == 0)
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, this);

        return Result(Number(left) / divisor);
    }
}
