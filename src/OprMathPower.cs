using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a ^ b": a raised to the power b.
/// </summary>
public class OprMathPower : OprBinary
{
    public static OprMathPower Placeholder { get; set; } = new OprMathPower();

    protected override string Symbol => "^";

    public OprMathPower()
    {
    }

    public OprMathPower(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprMathPower(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprMathPower FromJson(string jsonString) => FromJson<OprMathPower>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Result(Math.Pow(Number(left), Number(right)));
}
