using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a ≥ b": numbers by value, texts alphabetically.
/// </summary>
public class OprRelationalGreaterEqual : OprBinary
{
    public static OprRelationalGreaterEqual Placeholder { get; set; } = new OprRelationalGreaterEqual();

    protected override string Symbol => "≥";

    public OprRelationalGreaterEqual()
    {
    }

    public OprRelationalGreaterEqual(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprRelationalGreaterEqual(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprRelationalGreaterEqual FromJson(string jsonString) => FromJson<OprRelationalGreaterEqual>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => CompareValues(left, right) >= 0;
}
