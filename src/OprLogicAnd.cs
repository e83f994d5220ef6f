using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a AND b": true when both operands are true.
/// </summary>
public class OprLogicAnd : OprBinary
{
    public static OprLogicAnd Placeholder { get; set; } = new OprLogicAnd();

    public OprLogicAnd()
    {
    }

    public OprLogicAnd(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprLogicAnd(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprLogicAnd FromJson(string jsonString) => FromJson<OprLogicAnd>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Boolean(left) & Boolean(right);
}
