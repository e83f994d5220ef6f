using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a OR b": true when either operand is true.
/// </summary>
public class OprLogicOr : OprBinary
{
    public static OprLogicOr Placeholder { get; set; } = new OprLogicOr();

    public OprLogicOr()
    {
    }

    public OprLogicOr(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprLogicOr(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprLogicOr FromJson(string jsonString) => FromJson<OprLogicOr>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => Boolean(left) | Boolean(right);
}
