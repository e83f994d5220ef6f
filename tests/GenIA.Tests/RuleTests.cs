/*
 * Checks three rules with the real controls. Automatic block names continue after the highest
 * number in use. Linking and deleting flow blocks rewires their sources and their connection
 * state. A balloon image fits its body and tip inside a transparent bitmap. The first two tests
 * run through Ui.Run, and the balloon test draws without it.
 */
using GenIA.GFormControls;
using GenIA.Helpers;

namespace GenIA.Tests;

/// <summary>
/// The rules the shell's jobs rest on: names, links and connection state, balloons.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AutoNamesFollowTheHighestNumberInUse()
    {
        Ui.Run(() =>
        {
            _ = Ui.Main;
            string name = ProgControl.GetNewAutoName();
            // The number is what follows the prefix. If the new name is the prefix plus 7, a block
            // named with 12 makes the next name end in 13, and deleting that block brings back 7.
            int number = int.Parse(name.Substring(ProgControl.AUTO_NAME_PREFIX.Length));

            var block = new SeqLogicWait(ProgControl.AUTO_NAME_PREFIX + (number + 5), 1f, Point.Empty, null, ProgControl.EditModes.Full, false, true, null, null);

            Assert.Equal(ProgControl.AUTO_NAME_PREFIX + (number + 6), ProgControl.GetNewAutoName());
            block.Delete();
            Assert.Equal(name, ProgControl.GetNewAutoName());
        });
    }

    [Fact]
    public void LinkingRewiresSourcesAndConnectionAndDeletingBypasses()
    {
        Ui.Run(() =>
        {
            var panel = Ui.Main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls;
            var start = panel.Controls.OfType<SeqStart>().Single();
            var end = panel.Controls.OfType<SeqEnd>().Single();
            var wait = FlwSequential.CreateInstance(SeqLogicWait.Placeholder, new Point(10, 200), panel);

            start.LinkToTarget(FlowControl.FlowDirections.Next);
            Assert.True(panel.IsEditingLink);
            // Starting a link from start's Next puts the panel into link editing; confirming wait
            // ends it and sets both sides of the link.
            panel.ConfirmControlAsLinkingTarget(wait);

            Assert.Same(wait, start.NextFlowControl);
            Assert.Contains(start, wait.SourceFlowControls);
            // End has lost its only source and wait has no next block yet, so neither one counts
            // as connected.
            Assert.False(end.IsConnected);
            Assert.False(wait.IsConnected);

            wait.LinkToTarget(FlowControl.FlowDirections.Next);
            panel.ConfirmControlAsLinkingTarget(end);
            Assert.True(wait.IsConnected && end.IsConnected);

            // Deleting the middle block joins its source to its target, so start points at end
            // again.
            wait.Delete();
            Assert.Same(end, start.NextFlowControl);
            Assert.Contains(start, end.SourceFlowControls);
            Assert.True(end.CheckIsConnected());
            // A new project replaces the edited one.
            Project.New();
        });
    }

    [Fact]
    public void BalloonImageHoldsBodyAndTipInsideATransparentBitmap()
    {
        var image = (Bitmap)DialogBox.CreateBalloonImage(new Rectangle(21, 1, 118, 58), new Size(20, 15), DialogBox.DialogTypes.Speak,
            DialogBox.BalloonTipPositions.LeftMiddle, GraphicsHelper.GraphicsQualities.None);

        // The body spans x 21 to 139 and y 1 to 59; the larger bitmap leaves room for the tip.
        Assert.Equal(new Size(143, 78), image.Size);
        // (80,30) lies inside the body, which is filled Ivory. (1,1) is outside both body and tip,
        // so it stays transparent. (10,30) is left of the body at its vertical middle, where the
        // LeftMiddle tip is drawn.
        Assert.Equal(Color.Ivory.ToArgb(), image.GetPixel(80, 30).ToArgb());
        Assert.Equal(0, image.GetPixel(1, 1).A);
        Assert.NotEqual(0, image.GetPixel(10, 30).A);
    }
}
