// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class Stage : UserControl
{
    public SrcFlowchart RunningFlowchart { get; set; }
    public void ForcePaint() => throw new NotImplementedException();
    public void ManageKeypress(Keys key, bool pressed) => throw new NotImplementedException();
    public void DoVisuals() => throw new NotImplementedException();
    public void DoResize() => throw new NotImplementedException();
}
