// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SeqSound : FlwSequential
{
    public SeqSound() { }
    public SeqSound(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, string destinationMark, FlowControl nextFlowControl) : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl) => throw new NotImplementedException();
}
