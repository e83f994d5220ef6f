using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a XOR b": true when exactly one operand is true.
/// </summary>
public class OprLogicXor : OprBinary
{
    public static OprLogicXor Placeholder { get; set; } = new OprLogicXor();

    public OprLogicXor()
    {
    }

    public OprLogicXor(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprLogicXor(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprLogicXor FromJson(string jsonString) => FromJson<OprLogicXor>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Boolean(left) ^ Boolean(right);
}
