/*
 * Drives the started program through its tool strip, dialogs and keys, with each test checking one
 * job of the shell. Find and Item look up controls and tool items by name and fail unless exactly
 * one matches. A modal dialog blocks the call that opens it, so Script is set up before that call
 * and answers the dialog from timer ticks inside the modal loop. Open finds the dialog that each
 * step works on. SplashTests restarts the program from the splash window with the R key.
 */
using System.Reflection;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;

namespace GenIA.Tests;

/// <summary>
/// The started program, as a user meets it: one test a job of the shell.
/// </summary>
public class ShellTests
{
    /// <summary>
    /// Controls.Find with true searches all nested children; Single throws when the name is absent
    /// or used twice.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    /// <summary>
    /// Items.Find with true also searches drop-down items, so a nested tool item is found from the
    /// main tool strip.
    /// </summary>
    private static ToolStripItem Item(FrmMain main, string name) => Find<ToolStrip>(main, "ToolStripMain").Items.Find(name, true).Single();

    /// <summary>
    /// A mouse click on a button: Click, then MouseClick, as the mouse gives them.
    /// </summary>
    private static void MouseClick(Control control)
    {
        ((Button)control).PerformClick();
        // PerformClick raises Click only when the button can be selected. OnMouseClick is
        // protected, so reflection reaches it to raise MouseClick with a left click at (1,1), for
        // handlers that listen only to that event.
        typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(control, [new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)]);
    }

    /// <summary>
    /// Runs the steps, one a tick, inside whatever modal loop is open, until all are done.
    /// </summary>
    private static void Script(params Func<bool>[] steps)
    {
        // next is the index of the step being tried. A step that returns false, such as one still
        // waiting for its dialog to appear, is tried again on the next tick.
        int next = 0;
        // A Windows Forms timer ticks on the UI thread's message loop, which a modal dialog keeps
        // running, so the steps run while the caller is blocked inside ShowDialog.
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            if (next < steps.Length && steps[next]())
                next++;
            // With no steps, next already equals the length, and the first tick stops the timer.
            if (next == steps.Length)
                timer.Stop();
        };
        // The timer must start before the call that opens the dialog, because that call returns
        // only once the dialog is closed.
        timer.Start();
    }

    /// <summary>
    /// Takes the latest visible form of that type, or null when none is shown yet or it has already
    /// closed.
    /// </summary>
    private static Form Open<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);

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

            // A started program holds one flowchart with exactly one start block and one end
            // block, already linked and connected.
            var blocks = main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls.Controls.OfType<FlowControl>().ToList();
            var start = Assert.Single(blocks.OfType<SeqStart>());
            var end = Assert.Single(blocks.OfType<SeqEnd>());
            Assert.Same(end, start.NextFlowControl);
            Assert.True(start.IsConnected && end.IsConnected);
            // The image sources include internal media before anything is imported.
            Assert.Contains(SrcMedImage.SrcMedImages, x => x.IsInternalMedia);
        });
    }

    [Fact]
    public void LanguageButtonSwitchesLabelsAndTooltips()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            var button = Find<GButton>(main, "BtnSeqLogicWait");

            // Setting English first gives a known starting language. One press on the button part
            // of the split button (PerformButtonClick, not its drop-down) is then expected to
            // switch labels, tooltips and the stage strip to Portuguese.
            main.SetLanguage("en-US");
            Assert.Equal("Wait", Find<Label>(main, "LblSeqLogicWait").Text);
            Assert.Equal("Pause Project running.", TooltipHelper.GetControlToolTip(button).GetToolTip(button));

            ((ToolStripSplitButton)Item(main, "StpBtnLanguage")).PerformButtonClick();
            Assert.Equal("pt-BR", SettingsHelper.General_Language);
            Assert.Equal("Esperar", Find<Label>(main, "LblSeqLogicWait").Text);
            Assert.Equal("Pausa a execução do Projeto.", TooltipHelper.GetControlToolTip(button).GetToolTip(button));
            Assert.Equal("Palco", Find<ToolStrip>(main.MainStage, "StpStage").Items["StpLblStage"].Text);
        });
    }

    [Fact]
    public void NewProjectAsksFirstWhenEdited()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            var firstFlowchart = main.CtnSrcFlowcharts.CurrentFlowchart;
            // Marks the project as edited, so starting a new project must ask first.
            Project.SetEditing(true);

            // The answer is arranged before the click that asks the question. Cancel must leave
            // the edited project and its flowchart in place.
            Ui.AnswerGenie("BtnCancel");
            Item(main, "StpBtnNewProject").PerformClick();
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);
            Assert.Same(firstFlowchart, main.CtnSrcFlowcharts.CurrentFlowchart);

            // Yes, then the save dialog cancelled: the edits stay.
            Ui.AnswerGenie("BtnYes");
            // Yes leads to a save, and cancelling the file dialog keeps the edits and the current
            // flowchart.
            Assert.True(User.CancelFileDialogs(() => Item(main, "StpBtnNewProject").PerformClick()));
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);
            Assert.Same(firstFlowchart, main.CtnSrcFlowcharts.CurrentFlowchart);

            // No discards the edits, giving a new project whose new flowchart holds one start
            // block.
            Ui.AnswerGenie("BtnNo");
            Item(main, "StpBtnNewProject").PerformClick();
            Assert.Equal(Project.Status.New, Project.CurrentStatus);
            Assert.NotNull(main.CurrentProject);
            Assert.NotSame(firstFlowchart, main.CtnSrcFlowcharts.CurrentFlowchart);
            Assert.Single(main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls.Controls.OfType<SeqStart>());
        });
    }

    [Fact]
    public void CloseProjectDisablesWorkspaceUntilNew()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;

            // Closing leaves no project and disables both the toolbox and the close button itself;
            // a new project enables the toolbox again.
            Item(main, "StpBtnCloseProject").PerformClick();
            Assert.Equal(Project.Status.Closed, Project.CurrentStatus);
            Assert.Null(main.CurrentProject);
            Assert.False(Find<Panel>(main, "PnlToolBox").Enabled);
            Assert.False(Item(main, "StpBtnCloseProject").Enabled);

            Item(main, "StpBtnNewProject").PerformClick();
            Assert.Equal(Project.Status.New, Project.CurrentStatus);
            Assert.True(Find<Panel>(main, "PnlToolBox").Enabled);
        });
    }

    [Fact]
    public void GenieReturnsTheAnswerAndSpeaksWhenAsked()
    {
        Ui.Run(() =>
        {
            _ = Ui.Main;
            // The test expects the spoken question on the standard error stream, so that stream is
            // captured while text-to-speech is on.
            var spoken = new System.IO.StringWriter();
            var error = Console.Error;
            Console.SetError(spoken);
            SettingsHelper.General_TextToSpeech = true;
            try
            {
                Ui.AnswerGenie("BtnYes");
                Assert.Equal(DialogResult.Yes, FrmGenie.Show("Continue?", FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question));
            }
            finally
            {
                // Both settings are restored even when the dialog fails, so later tests neither
                // speak nor write into this writer.
                SettingsHelper.General_TextToSpeech = false;
                Console.SetError(error);
            }

            // Checked after the error stream is restored.
            Assert.Contains("Continue?", spoken.ToString());
        });
    }

    [Fact]
    public void ActivityMessageShowsOnTheGenieWindowUntilCleared()
    {
        Ui.Run(() =>
        {
            _ = Ui.Main;

            // The activity message is shown on the genie window itself; calling with no arguments
            // hides it again.
            GeneralHelper.ShowActivityMessage("Working", 2);
            Assert.True(Program.TheFrmGenie.Visible);
            Assert.Equal("Working", Program.TheFrmGenie.Message);

            GeneralHelper.ShowActivityMessage();
            Assert.False(Program.TheFrmGenie.Visible);
        });
    }

    [Fact]
    public void AboutShowsItsTexts()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            string title = null;
            // The About box is modal, so the step waits for it, copies its title and closes it,
            // which lets the menu click return.
            Script(() =>
            {
                var about = Open<FrmAbout>();
                if (about == null)
                    return false;
                title = Find<Label>(about, "LblMainTitle").Text;
                about.Close();
                return true;
            });

            ((ToolStripSplitButton)Item(main, "StpBtnTools")).DropDownItems["StpBtnToolsAbout"].PerformClick();

            // The title is checked outside the timer tick, once the click has returned.
            Assert.Equal(LabelStrings.FrmAbout_LblMainTitle, title);
        });
    }

    [Fact]
    public void StageUndocksIntoItsWindowAndClosingDocksItBack()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;

            // Undocking moves the stage control into a visible FrmStage and records the stage as
            // not embedded.
            main.SetStageDocking(false);
            var frmStage = Assert.IsType<FrmStage>(main.MainStage.Parent);
            Assert.True(frmStage.Visible);
            Assert.False(SettingsHelper.Stage_IsEmbedded);

            // Closing the stage window docks the stage back into the main window's split panel and
            // records it as embedded again.
            frmStage.Close();
            Assert.False(frmStage.Visible);
            Assert.True(SettingsHelper.Stage_IsEmbedded);
            Assert.Same(Find<SplitContainer>(main, "SplFlowchartSideStage").Panel2, main.MainStage.Parent);
        });
    }

    [Fact]
    public void StageSettingsAskAndChangeTheFrameRate()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            // Starting at 30 makes the change to 15 visible.
            SettingsHelper.Stage_Fps = 30;
            Script(
                () =>
                {
                    var settings = Open<FrmStageSettings>();
                    if (settings == null)
                        return false;
                    Find<RadioButton>(settings, "RdbFps15").Checked = true;
                    // The Yes answer is arranged before OK is pressed, so any genie question
                    // raised by OK is answered.
                    Ui.AnswerGenie("BtnYes");
                    // OK pressed from the keyboard (Space or Enter): a click without the mouse.
                    Find<Button>(settings, "BtnOK").PerformClick();
                    return true;
                },
                () =>
                {
                    // Closes the dialog only if OK left it open, so the modal loop always ends;
                    // the null check below still requires that the dialog is gone.
                    Open<FrmStageSettings>()?.Close();
                    return true;
                });

            Find<ToolStrip>(main.MainStage, "StpStage").Items["StpBtnStageSettings"].PerformClick();

            Assert.Equal(15, SettingsHelper.Stage_Fps);
            Assert.Null(Open<FrmStageSettings>());
        });
    }

    [Fact]
    public void GeneralSettingsKeepTheDialogOpenWhenDiscardIsRefused()
    {
        Ui.Run(() =>
        {
            _ = Ui.Main;
            // The setting starts on, so unchecking the box is a change that Cancel must ask about.
            SettingsHelper.General_AutoSave = true;
            var dialog = new FrmGeneralSettings();
            Script(
                () =>
                {
                    if (!dialog.Visible)
                        return false;
                    Find<CheckBox>(dialog, "ChkAutoSave").Checked = false;
                    // No refuses to discard the change, so Cancel must leave the dialog open.
                    // MouseClick raises both Click and MouseClick, as a real mouse would.
                    Ui.AnswerGenie("BtnNo");
                    MouseClick(Find<Button>(dialog, "BtnCancel"));
                    return true;
                },
                () =>
                {
                    // Runs on the next tick, after the refused discard, when the dialog must still
                    // be shown.
                    Assert.True(dialog.Visible);
                    // Yes answers any genie question that OK raises.
                    Ui.AnswerGenie("BtnYes");
                    // OK pressed from the keyboard: a click without the mouse.
                    Find<Button>(dialog, "BtnOK").PerformClick();
                    return true;
                },
                () =>
                {
                    // Ends ShowDialog if OK left the dialog open.
                    if (dialog.Visible)
                        dialog.Close();
                    return true;
                });

            // ShowDialog blocks here while the steps run. OK must close the dialog with
            // DialogResult.OK and store the unchecked box.
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            Assert.False(SettingsHelper.General_AutoSave);
            // Turns the setting back on for the tests that follow.
            SettingsHelper.General_AutoSave = true;
        });
    }

    [Fact]
    public void KeysReachTheStage()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            // OnKeyDown and OnKeyUp are protected, so reflection raises them on the main window as
            // a key press would.
            var raise = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            var release = typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic);

            raise.Invoke(main, [new KeyEventArgs(Keys.A)]);
            // A key pressed on the main window is reported as pressed by the stage until it is
            // released.
            Assert.True(main.MainStage.IsKeyPressed(Keys.A));

            release.Invoke(main, [new KeyEventArgs(Keys.A)]);
            Assert.False(main.MainStage.IsKeyPressed(Keys.A));
        });
    }
}

/// <summary>
/// Restarts the program from the splash window: pressing R asks, resets the settings and opens a
/// new main window.
/// </summary>
public class SplashTests
{
    [Fact]
    public void KeyRAsksAndResetsTheSettingsThenStartsAgain()
    {
        Ui.Run(() =>
        {
            var oldMain = Ui.Main;
            // The stage is undocked first, so the stage window count after the restart shows
            // whether the reset kept the stage undocked.
            oldMain.SetStageDocking(false);
            // AutoSave is turned off before each R, so finding it on at the end can only come from
            // a reset.
            SettingsHelper.General_AutoSave = false;
            var onKeyUp = typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            int presses = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // Every 50 ms the tick clicks the leftmost button of any visible modal form. When no
            // such form is open, it sends the second R once.
            timer.Tick += (s, e) =>
            {
                // The message box's first button is Yes.
                var yes = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible)
                    .SelectMany(f => f.Controls.OfType<Button>()).OrderBy(b => b.Left).FirstOrDefault();
                if (yes != null)
                    yes.PerformClick();
                // R again while the new main window is still loading.
                else if (presses == 1 && Program.TheFrmMain != oldMain && !Program.TheFrmMain.Visible)
                {
                    presses++;
                    SettingsHelper.General_AutoSave = false;
                    // BeginInvoke queues the key on the splash window's thread, so it runs after
                    // this tick returns rather than inside it.
                    Program.TheFrmSplash.BeginInvoke(() => onKeyUp.Invoke(Program.TheFrmSplash, [new KeyEventArgs(Keys.R)]));
                }
            };
            timer.Start();

            // Counting the first press arms the tick's branch for the second one.
            presses++;
            onKeyUp.Invoke(Program.TheFrmSplash, [new KeyEventArgs(Keys.R)]);
            // Pumps messages until both presses are made and the second main window is shown with
            // a project.
            Ui.PumpUntil(() => presses == 2 && Program.TheFrmMain.Visible && Program.TheFrmMain.CurrentProject != null);
            // Stops the timer so it clicks no later dialogs.
            timer.Stop();

            Assert.True(SettingsHelper.General_AutoSave);
            // The first main window was disposed and replaced, and exactly one main window is
            // open.
            Assert.True(oldMain.IsDisposed);
            Assert.Same(Program.TheFrmMain, Assert.Single(Application.OpenForms.OfType<FrmMain>()));
            // The reset keeps the stage undocked, so only the new main window's stage window is left.
            Assert.Single(Application.OpenForms.OfType<FrmStage>());
            Assert.Single(Program.TheFrmMain.CtnSrcFlowcharts.CurrentFlowchart.PnlControls.Controls.OfType<SeqStart>());
            // Docks the stage again so that later tests find it embedded.
            Program.TheFrmMain.SetStageDocking(true);
        });
    }
}
