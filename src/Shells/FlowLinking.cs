// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class FlowLinking
{
    public FlowControl SourceControl { get; set; }
    public FlowControl.FlowDirections LinkingDirection { get; set; }
    public FlowControl PreviousTargetControl { get; set; }
}
