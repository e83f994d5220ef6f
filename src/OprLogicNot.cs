using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "NOT a": true when its operand is false.
/// </summary>
public class OprLogicNot : OprBinary
{
    protected override bool IsUnary => true;

    public static OprLogicNot Placeholder { get; set; } = new OprLogicNot();

    public OprLogicNot()
    {
    }

    public OprLogicNot(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprLogicNot(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprLogicNot FromJson(string jsonString) => FromJson<OprLogicNot>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => !Boolean(right);
}
