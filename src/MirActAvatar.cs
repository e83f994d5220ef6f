using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An avatar inside a block (the avatar a block moves, turns, dresses...). Its value is the SrcActAvatar.
/// </summary>
public class MirActAvatar : MirBase
{
    public static List<MirActAvatar> MirActAvatars { get; } = [];

    /// <summary>
    /// The avatar this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcActAvatar SrcActAvatar => Source as SrcActAvatar;

    protected override Image Icon => MediumIcons.ActAvatar;

    protected override string MissingMessage => MessageStrings.Avatar_Missing;

    public MirActAvatar()
    {
    }

    public MirActAvatar(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcActAvatar srcActAvatar)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcActAvatar)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirActAvatar(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirActAvatars.Contains(this))
            MirActAvatars.Add(this);
    }

    public static MirActAvatar FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirActAvatar(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override int Delete()
    {
        MirActAvatars.Remove(this);

        return base.Delete();
    }
}
