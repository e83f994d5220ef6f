using GenIA.Icons;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An object inside a block (the object a block shows, hides or places). Its value is the SrcActObject.
/// </summary>
public class MirActObject : MirBase
{
    public static List<MirActObject> MirActObjects { get; } = [];

    /// <summary>
    /// The object this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcActObject SrcActObject => Source as SrcActObject;

    protected override Image Icon => MediumIcons.ActObject;

    public MirActObject()
    {
    }

    public MirActObject(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcActObject srcActObject)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcActObject)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirActObject(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirActObjects.Contains(this))
            MirActObjects.Add(this);
    }

    public static MirActObject FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirActObject(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override int Delete()
    {
        MirActObjects.Remove(this);

        return base.Delete();
    }
}
