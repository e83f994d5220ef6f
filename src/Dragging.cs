using GenIA.GFormControls;

namespace GenIA;

/// <summary>
/// The data carried by a drag onto a flowchart panel (DoDragDrop / e.Data.GetData(typeof(Dragging))).
/// From the toolbox it carries the button's placeholder, which only stands for the block until the
/// drop creates the real one (NewProgControl); from a flowchart panel it carries the block itself,
/// which follows the mouse.
/// </summary>
public class Dragging
{
    public enum SourceTypes { Toolbox, Panel }

    /// <summary>
    /// Distance, unscaled, from the edge of the visible area within which the view scrolls.
    /// </summary>
    private const int LEAVING_MARGIN = 20;

    /// <summary>
    /// How far, unscaled, the view scrolls per step near an edge.
    /// </summary>
    private const int LEAVING_STEP = 20;

    /// <summary>
    /// True from the start of a drag until a flowchart panel has handled its drop.
    /// </summary>
    public static bool DragInProgress { get; set; }

    public SourceTypes SourceType { get; }

    /// <summary>
    /// The control being dragged: the toolbox placeholder until CheckChangeToNew swaps in the
    /// block created by the drop.
    /// </summary>
    public ProgControl DrgProgControl { get; private set; }

    /// <summary>
    /// The real control made by the drop of a toolbox drag (set by ProgControl.ManageDrop).
    /// </summary>
    public ProgControl NewProgControl { get; set; }

    /// <summary>
    /// The zoom of the panel the drag is over.
    /// </summary>
    public float ScaleFactor { get; set; } = 1f;

    /// <summary>
    /// Where, in the coordinates of the panel under the mouse, the dragged control's corner goes
    /// (for a toolbox drag: where the new block's picture goes).
    /// </summary>
    public Point Location { get; private set; }

    /// <summary>
    /// Where the mouse holds the dragged thing, from its top-left corner.
    /// </summary>
    public Point Offset { get; }

    public int LeavingMargin => (int)(LEAVING_MARGIN * ScaleFactor);

    /// <summary>
    /// A block dragged on its panel while other blocks are selected too: they all move together.
    /// </summary>
    public bool IsDraggingMultiple { get; private set; }

    public GPanelFlowchart DropPanel { get; set; }

    public Dragging(SourceTypes sourceType, Point location, Point offset, ProgControl drgProgControl)
    {
        SourceType = sourceType;
        Location = location;
        Offset = offset;
        DrgProgControl = drgProgControl;

        if (sourceType == SourceTypes.Panel && drgProgControl != null)
        {
            ScaleFactor = drgProgControl.ScaleFactor;
            IsDraggingMultiple = drgProgControl.IsSelected && GetOtherSelected().Count > 0;
        }

        DragInProgress = true;
    }

    /// <summary>
    /// Works out Location from the mouse (screen coordinates) over control and moves the dragged
    /// control there, so the flowchart can hit-test it against its arrows. A block never goes to
    /// negative coordinates, where the panel cannot scroll. The other selected blocks follow.
    /// </summary>
    public void UpdateLocation(Control control, Point point)
    {
        var clientPoint = control.PointToClient(point);
        Location = new Point(clientPoint.X - Offset.X, clientPoint.Y - Offset.Y);

        if (DrgProgControl == null)
            return;

        // Only flow blocks follow the mouse over a flowchart: a source dragged from its container
        // (towards a block's input) is a real control that stays where it is.
        if (DrgProgControl is not FlowControl)
            return;

        if (SourceType == SourceTypes.Toolbox)
        {
            // The placeholder stands where the dragged picture is, at the size of a block picture.
            DrgProgControl.Bounds = new Rectangle(Location, new Size((int)(ProgControl.ControlsSizeLarge.Width * ScaleFactor),
                (int)(ProgControl.ControlsSizeLarge.Height * ScaleFactor)));
            return;
        }

        MoveDragged(new Point(Location.X - DrgProgControl.Left, Location.Y - DrgProgControl.Top));
    }

    /// <summary>
    /// The step to scroll by when the mouse (screen coordinates) is within LeavingMargin of an
    /// edge of the flowchart's visible area, or Point.Empty. The dragged blocks are pushed by the
    /// same step, so scrolling them into view moves the view.
    /// </summary>
    public Point GetLeavingOffset(SrcFlowchart srcFlowchart, Point point)
    {
        if (srcFlowchart == null)
            return Point.Empty;

        var clientPoint = srcFlowchart.PointToClient(point);
        var viewport = srcFlowchart.ClientSize;
        int step = (int)(LEAVING_STEP * ScaleFactor);

        int x = 0, y = 0;
        if (clientPoint.X < LeavingMargin)
            x = -step;
        else if (clientPoint.X > viewport.Width - LeavingMargin)
            x = step;

        if (clientPoint.Y < LeavingMargin)
            y = -step;
        else if (clientPoint.Y > viewport.Height - LeavingMargin)
            y = step;

        var offset = new Point(x, y);
        if (offset != Point.Empty && DrgProgControl is FlowControl && SourceType == SourceTypes.Panel)
            MoveDragged(offset);

        return offset;
    }

    /// <summary>
    /// Once the drop has made the real block, it takes the placeholder's place as the dragged
    /// control; the placeholder leaves the panel it was put on. Safe to call more than once.
    /// </summary>
    public void CheckChangeToNew()
    {
        if (NewProgControl == null || DrgProgControl == NewProgControl)
            return;

        var placeholder = DrgProgControl;
        if (placeholder != null)
        {
            placeholder.Parent = null;
            // It was hidden when the drag entered the panel; a placeholder is never shown, but it
            // should not stay marked hidden for its next drag.
            placeholder.Visible = true;
        }

        DrgProgControl = NewProgControl;
    }

    /// <summary>
    /// Ends the drag: the control is no longer being dragged and the drop data is dropped. The
    /// dragged control is kept, so a late drag event still finds it.
    /// </summary>
    public void Clear()
    {
        if (DrgProgControl != null)
            DrgProgControl.IsBeingDragged = false;

        NewProgControl = null;
        DropPanel = null;
        IsDraggingMultiple = false;
    }

    /// <summary>
    /// Moves the dragged block, and the other selected blocks when several are dragged, by delta,
    /// keeping every one of them at non-negative coordinates.
    /// </summary>
    private void MoveDragged(Point delta)
    {
        if (delta == Point.Empty)
            return;

        // The whole group is stopped at the top/left edge together, so it keeps its shape.
        var group = new List<ProgControl> { DrgProgControl };
        if (IsDraggingMultiple)
            group.AddRange(GetOtherSelected());

        int minLeft = group.Min(x => x.Left);
        int minTop = group.Min(x => x.Top);
        delta = new Point(Math.Max(delta.X, -minLeft), Math.Max(delta.Y, -minTop));

        foreach (var progControl in group)
            progControl.Location = new Point(progControl.Left + delta.X, progControl.Top + delta.Y);
    }

    private List<ProgControl> GetOtherSelected()
    {
        var others = new List<ProgControl>();
        if (DrgProgControl?.Parent == null)
            return others;

        foreach (Control control in DrgProgControl.Parent.Controls)
        {
            if (control is ProgControl progControl && progControl != DrgProgControl && progControl.IsSelected)
                others.Add(progControl);
        }

        return others;
    }
}
