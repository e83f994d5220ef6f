// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class ContainerSrcFlowcharts : ContainerSourceControls
{
    public SrcFlowchart CurrentFlowchart { get; set; }
    public void ResetRunningButtons(bool p0) => throw new NotImplementedException();
    public void SelectStart(bool p0 = false) => throw new NotImplementedException();
    public void AddSrcFlowchart() => throw new NotImplementedException();
    public void ClearFlowchartTabs() => throw new NotImplementedException();
}
