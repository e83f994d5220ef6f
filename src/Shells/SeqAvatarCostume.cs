// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SeqAvatarCostume : FlwSequential
{
    public SeqAvatarCostume() { }
    public SeqAvatarCostume(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, string destinationMark, FlowControl nextFlowControl, SeqAvatarCostume.CostumeChangeTypes costumeChangeType, int costumeIndex) : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl) => throw new NotImplementedException();
    public enum CostumeChangeTypes { Next }
}
