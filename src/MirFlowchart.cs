using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A flowchart inside a block (the flowchart a block runs, or runs on a click). Its value is the SrcFlowchart.
/// </summary>
public class MirFlowchart : MirBase
{
    public static List<MirFlowchart> MirFlowcharts { get; } = [];

    /// <summary>
    /// The flowchart this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcFlowchart SrcFlowchart => Source as SrcFlowchart;

    protected override Image Icon => SmallIcons.Flowchart;

    protected override string MissingMessage => MessageStrings.FrmFlowchartSelector_FlowchartNotSelected;

    public MirFlowchart()
    {
    }

    public MirFlowchart(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcFlowchart srcFlowchart)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcFlowchart)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirFlowchart(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirFlowcharts.Contains(this))
            MirFlowcharts.Add(this);
    }

    public static MirFlowchart FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirFlowchart(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    public override int Delete()
    {
        MirFlowcharts.Remove(this);

        return base.Delete();
    }
}
