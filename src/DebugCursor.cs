/*
 * Keeps one small picture box that marks where a flowchart run is. The box is created on the
 * flowchart's controls panel. SetCursor can move it just above the current flow control and picks
 * an icon for the run state. Terminate takes it off screen by clearing its parent.
 */
using System.Windows.Forms;
using GenIA.GFormControls;

namespace GenIA
{
    public class DebugCursor
    {
        public GPictureBoxSmall PicCursor { get; set; }

        public DebugCursor(SrcFlowchart srcFlowchart)
        {
            PicCursor = new GPictureBoxSmall()
            {
                BackgroundImage = null,
                Name = "PicDebugCursor",
                Parent = srcFlowchart.PnlControls,
                Visible = true,
            };
            PicCursor.BringToFront();
        }

        /// <summary>
        /// An unlisted status leaves the box with no image.
        /// </summary>
        private void SetCursorImage(SrcFlowchart.RunningStatus runningStatus)
        {
            PicCursor.Image = runningStatus switch
            {
                SrcFlowchart.RunningStatus.Running => Icons.SmallIcons.Run,
                SrcFlowchart.RunningStatus.Paused => Icons.SmallIcons.Pause,
                SrcFlowchart.RunningStatus.Stopped => Icons.SmallIcons.StopEnabled,
                SrcFlowchart.RunningStatus.Waiting => Icons.SmallIcons.Wait,
                _ => null,
            };

        }

        /// <summary>
        /// Changes only the icon and keeps the current position.
        /// </summary>
        public void SetCursor(SrcFlowchart.RunningStatus runningStatus)
        {
            SetCursorImage(runningStatus);
        }

        public void SetCursor(FlowControl flowControl, SrcFlowchart.RunningStatus runningStatus)
        {
            // Reparented to the control's container so both use the same coordinates, and kept in
            // front of its flow controls. A control at Y 100 with a 16 px cursor puts the cursor at
            // Y 84.
            PicCursor.Parent = flowControl.Parent;
            PicCursor.BringToFront();
            PicCursor.Location = new System.Drawing.Point(flowControl.Location.X, flowControl.Location.Y - PicCursor.Height);
            SetCursorImage(runningStatus);

            // Stopped does not scroll; the other listed states bring the control into view.
            if (runningStatus is SrcFlowchart.RunningStatus.Running or SrcFlowchart.RunningStatus.Waiting or SrcFlowchart.RunningStatus.Paused)
                flowControl.ScrollIntoView();

            // Invalidate followed by Update repaints the container straight away, not at the next
            // idle paint.
            flowControl.Parent.Invalidate();
            flowControl.Parent.Update();
        }

        public void Terminate()
        {
            // Clearing the parent removes the box from the screen; SetCursor with a flow control
            // can show it again.
            PicCursor.Parent = null;
        }

    }

}
