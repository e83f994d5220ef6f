// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SrcFlowchart : SourceControl
{
    public SrcFlowchart() { }
    public enum RunningStatus { Stopped, Running, Paused, Waiting }
    public static List<SrcFlowchart> SrcFlowcharts { get; set; } = new();
    public GPanelFlowchart PnlControls { get; set; }
    public bool ContainsPoint(Point point) => throw new NotImplementedException();
    public void StopWork() => throw new NotImplementedException();
    public bool ManageKeypress(Keys key, bool pressed) => throw new NotImplementedException();
    public static void DoScaleAll(int step, int totSteps, ref int item, int showProgressRate) => throw new NotImplementedException();
    public enum FlowchartAlignments { Left, Center }
}
