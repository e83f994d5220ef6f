// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SeqLogicRepeat : FlwSequential
{
    public SeqLogicRepeat() { }
    public SeqLogicRepeat(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, string destinationMark, FlowControl nextFlowControl, FlowControl repeatFlowControl) : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl) => throw new NotImplementedException();
    public FlowControl RepeatFlowControl { get; set; }
    public string RepeatFlowControlName { get; set; }
}
