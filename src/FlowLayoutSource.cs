namespace GenIA;

/// <summary>
/// The list of a source container: its source controls stand one under the other, top-down,
/// without wrapping, and the list scrolls when they do not fit. Double buffered, so long lists do
/// not flicker while scrolling or resizing. It also lets its sources be dragged out by their
/// picture, so a block's input can take the source as a mirror.
/// </summary>
public class FlowLayoutSource : FlowLayoutPanel
{
    public FlowLayoutSource()
    {
        FlowDirection = FlowDirection.TopDown;
        WrapContents = false;
        AutoScroll = true;
        DoubleBuffered = true;
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
    }

    /// <summary>
    /// A new source is scrolled into view, so the user sees what the add button made.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);

        if (e.Control.Visible && IsHandleCreated)
            ScrollControlIntoView(e.Control);
    }

    /// <summary>
    /// Only one source of a list is selected at a time.
    /// </summary>
    public void UnselectAll(ProgControl exceptControl = null)
    {
        foreach (Control control in Controls)
        {
            if (control != exceptControl && control is ProgControl progControl && progControl.IsSelected)
                progControl.IsSelected = false;
        }
    }

    /// <summary>
    /// The client size a source needs: room for every child it shows plus the delete and alert
    /// column on the right. Children count by their own Visible setting, not by whether they are
    /// on screen now, so a source laid out in a hidden tab gets its real size.
    /// </summary>
    public static Size MeasureSource(Control source, float scaleFactor, params Control[] rightColumn)
    {
        int right = 0, bottom = 0;
        foreach (Control control in source.Controls)
        {
            if (rightColumn.Contains(control) || !GenIA.Helpers.GeneralHelper.IsSetVisible(control))
                continue;
            right = Math.Max(right, control.Right);
            bottom = Math.Max(bottom, control.Bottom);
        }

        int spacing = (int)(4 * scaleFactor);
        int small = (int)(ProgControl.ControlsSizeSmall.Width * scaleFactor);
        int columnHeight = spacing / 2 + rightColumn.Length * (small + spacing / 2) + spacing;

        return new Size(right + spacing + small + spacing, Math.Max(bottom + spacing, columnHeight));
    }

    /// <summary>
    /// Dragging a source's picture out of its list starts a drag that carries the source itself
    /// (DrgProgControl) in a toolbox-type Dragging, so a drop target makes a mirror of it rather
    /// than moving it. A drop target may hide the dragged control while the drag is over it; the
    /// source is shown again when the drag ends.
    /// </summary>
    public static void EnableDragOut(SourceControl source)
    {
        var mouseDownLocation = Point.Empty;
        bool mouseIsDown = false;

        source.PicControl.MouseDown += (sender, e) =>
        {
            mouseIsDown = e.Button == MouseButtons.Left;
            mouseDownLocation = e.Location;
        };
        source.PicControl.MouseUp += (sender, e) => mouseIsDown = false;
        source.PicControl.MouseMove += (sender, e) =>
        {
            if (!mouseIsDown || e.Button != MouseButtons.Left || source.Parent is not FlowLayoutSource)
                return;

            if (Math.Abs(e.X - mouseDownLocation.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - mouseDownLocation.Y) < SystemInformation.DragSize.Height)
                return;

            mouseIsDown = false;
            bool wasVisible = source.Visible;
            try
            {
                var dragging = new Dragging(Dragging.SourceTypes.Toolbox, Point.Empty, mouseDownLocation, source);
                source.DoDragDrop(dragging, DragDropEffects.Copy | DragDropEffects.Move);
            }
            finally
            {
                source.Visible = wasVisible;
                source.IsBeingDragged = false;
            }
        };
    }
}
