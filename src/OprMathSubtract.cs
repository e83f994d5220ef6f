using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a − b": the difference of two numbers.
/// </summary>
public class OprMathSubtract : OprBinary
{
    public static OprMathSubtract Placeholder { get; set; } = new OprMathSubtract();

    protected override string Symbol => "−";

    public OprMathSubtract()
    {
    }

    public OprMathSubtract(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprMathSubtract(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprMathSubtract FromJson(string jsonString) => FromJson<OprMathSubtract>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Result(Number(left) - Number(right));
}
