using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a = b": true when the values are equal (see AreEqual).
/// </summary>
public class OprRelationalEquals : OprBinary
{
    protected override string LabelKey => "OprRelationalEqual";

    public static OprRelationalEquals Placeholder { get; set; } = new OprRelationalEquals();

    protected override string Symbol => "=";

    public OprRelationalEquals()
    {
    }

    public OprRelationalEquals(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprRelationalEquals(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprRelationalEquals FromJson(string jsonString) => FromJson<OprRelationalEquals>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => AreEqual(left, right);
}
