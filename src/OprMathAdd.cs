using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a + b": the sum of two numbers (texts are joined by OprStringJoin).
/// </summary>
public class OprMathAdd : OprBinary
{
    public static OprMathAdd Placeholder { get; set; } = new OprMathAdd();

    protected override string Symbol => "+";

    public OprMathAdd()
    {
    }

    public OprMathAdd(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprMathAdd(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprMathAdd FromJson(string jsonString) => FromJson<OprMathAdd>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Result(Number(left) + Number(right));
}
