namespace GenIA;

/// <summary>
/// The link a flowchart panel is working on: while the user draws a new link, the block it starts
/// from, its direction and the block it pointed at before (whose source list is rebuilt once the
/// link is confirmed or removed); while a block is dragged, the link it is over.
/// </summary>
public class FlowLinking
{
    public FlowControl SourceControl { get; set; }

    public FlowControl.FlowDirections LinkingDirection { get; set; } = FlowControl.FlowDirections.None;

    public FlowControl PreviousTargetControl { get; set; }
}
