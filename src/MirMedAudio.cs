using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An audio inside a block (the sound or music a block plays). Its value is the SrcMedAudio, which plays itself.
/// </summary>
public class MirMedAudio : MirBase
{
    public static MirMedAudio Placeholder { get; set; } = new MirMedAudio();

    public static List<MirMedAudio> MirMedAudios { get; } = [];

    /// <summary>
    /// The audio this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcMedAudio SrcMedAudio => Source as SrcMedAudio;

    protected override Image Icon => MediumIcons.MedAudio;

    protected override string MissingMessage => MessageStrings.Audio_Missing;

    public MirMedAudio()
    {
    }

    public MirMedAudio(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcMedAudio srcMedAudio)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcMedAudio)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirMedAudio(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirMedAudios.Contains(this))
            MirMedAudios.Add(this);
    }

    public static MirMedAudio FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirMedAudio(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override int Delete()
    {
        MirMedAudios.Remove(this);

        return base.Delete();
    }
}
