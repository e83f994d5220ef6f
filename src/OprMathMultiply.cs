using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a × b": the product of two numbers.
/// </summary>
public class OprMathMultiply : OprBinary
{
    public static OprMathMultiply Placeholder { get; set; } = new OprMathMultiply();

    protected override string Symbol => "×";

    public OprMathMultiply()
    {
    }

    public OprMathMultiply(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprMathMultiply(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprMathMultiply FromJson(string jsonString) => FromJson<OprMathMultiply>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Result(Number(left) * Number(right));
}
