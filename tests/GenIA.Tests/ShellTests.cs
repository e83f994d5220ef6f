using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;

namespace GenIA.Tests;

/// <summary>
/// The started program, as a user meets it.
/// </summary>
public class ShellTests
{
    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    [Fact]
    public void StartShowsToolboxAndAFlowchartWithStartAndEnd()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;

            var wait = Find<GButton>(main, "BtnSeqLogicWait");
            Assert.IsType<SeqLogicWait>(wait.Placeholder);
            Assert.Equal(LabelStrings.SeqLogicWait, Find<Label>(main, "LblSeqLogicWait").Text);
            Assert.IsType<OprMathAdd>(Find<GButton>(main, "BtnOprMathAdd").Placeholder);

            var blocks = main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls.Controls.OfType<FlowControl>().ToList();
            var start = Assert.Single(blocks.OfType<SeqStart>());
            var end = Assert.Single(blocks.OfType<SeqEnd>());
            Assert.Same(end, start.NextFlowControl);
            Assert.True(start.IsConnected && end.IsConnected);
        });
    }
}
