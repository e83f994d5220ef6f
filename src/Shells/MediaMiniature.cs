// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class MediaMiniature : UserControl
{
    public MediaMiniature(SrcMedia srcMedia, FrmMediaBrowser frmMediaBrowser) => throw new NotImplementedException();
    public SrcMedia CurrentScrMedia { get; set; }
    public void UpdateMiniature(SrcMedia srcMedia) => throw new NotImplementedException();
    public void SelectMiniature(bool selected) => throw new NotImplementedException();
}
