// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class SeqEnd : FlwSequential
{
    public SeqEnd() { }
    public SeqEnd(string name, float scaleFactor, Point location, Control parent, EditModes editMode) : base(name, scaleFactor, location, parent, editMode, false, true, null, null) => throw new NotImplementedException();
}
