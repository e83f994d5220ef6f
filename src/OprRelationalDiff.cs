using GenIA.Serials;

namespace GenIA;

/// <summary>
/// "a ≠ b": true when the values are not equal (see AreEqual).
/// </summary>
public class OprRelationalDiff : OprBinary
{
    public static OprRelationalDiff Placeholder { get; set; } = new OprRelationalDiff();

    protected override string Symbol => "≠";

    public OprRelationalDiff()
    {
    }

    public OprRelationalDiff(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent), the operands bind to this
    /// operator by themselves.
    /// </summary>
    public OprRelationalDiff(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        DoComplement();
    }

    public static OprRelationalDiff FromJson(string jsonString) => FromJson<OprRelationalDiff>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    protected override object Compute(object left, object right) => !AreEqual(left, right);
}
