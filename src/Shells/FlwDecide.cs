// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class FlwDecide : FlowControl
{
    public FlwDecide() { }
    public static List<FlwDecide> FlwDecides { get; set; } = new();
    public FlowControl TrueFlowControl { get; set; }
    public FlowControl FalseFlowControl { get; set; }
    public static Image GetLocalizedPicControlImage() => throw new NotImplementedException();
    public static void RebuildAllTargetFlowControls(int step, int totSteps, ref int item, int showProgressRate) => throw new NotImplementedException();
    public static FlwDecide CreateInstance(Point location, Panel parent) => throw new NotImplementedException();
}
