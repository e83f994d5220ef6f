using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a & b": the two values written one after the other, as a text.
/// </summary>
public class OprStringJoin : OprBinary
{
    protected override string LabelKey => "OprStrJoin";

    public static OprStringJoin Placeholder { get; set; } = new OprStringJoin();

    protected override string Symbol => "&";

    public OprStringJoin()
    {
    }

    public OprStringJoin(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprStringJoin(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprStringJoin FromJson(string jsonString) => FromJson<OprStringJoin>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => ToText(left) + ToText(right);
}
