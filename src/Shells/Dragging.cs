// SHELL: generated from GAPS.md, to be replaced
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;

public class Dragging
{
    public static bool DragInProgress { get; set; }
    public Dragging(Dragging.SourceTypes sourceType, Point location, Point offset, ProgControl drgProgControl) => throw new NotImplementedException();
    public ProgControl DrgProgControl { get; set; }
    public ProgControl NewProgControl { get; set; }
    public SourceTypes SourceType { get; set; }
    public float ScaleFactor { get; set; }
    public Point Location { get; set; }
    public Point Offset { get; set; }
    public int LeavingMargin { get; set; }
    public bool IsDraggingMultiple { get; set; }
    public GPanelFlowchart DropPanel { get; set; }
    public void UpdateLocation(Control control, Point point) => throw new NotImplementedException();
    public Point GetLeavingOffset(SrcFlowchart srcFlowchart, Point point) => throw new NotImplementedException();
    public void CheckChangeToNew() => throw new NotImplementedException();
    public void Clear() => throw new NotImplementedException();
    public enum SourceTypes { Toolbox, Panel }
}
