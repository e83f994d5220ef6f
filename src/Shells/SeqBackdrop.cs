// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SeqBackdrop : FlwSequential
{
    public SeqBackdrop() { }
    public SeqBackdrop(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, string destinationMark, FlowControl nextFlowControl, bool p9, bool p10, bool p11, bool p12, bool p13, bool p14) : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl) => throw new NotImplementedException();
    public void MakeOperandsVisible() => throw new NotImplementedException();
    public void UpdateMirMedImage() => throw new NotImplementedException();
    public void CreateDefaultOperands() => throw new NotImplementedException();
}
