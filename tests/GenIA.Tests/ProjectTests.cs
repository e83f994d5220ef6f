/*
 * Drives the whole application through the User and Ui helpers, with each test running inside
 * Ui.Run on the shared main window from Ui.Main. Message boxes are answered in advance with
 * Ui.AnswerGenie, which can pass the shown text to a callback. Dialogs are driven by steps queued
 * with User.Script before the click that opens them. Ui.PumpUntil waits for work the program
 * finishes later. Reflection forces private state, and global settings changed here are restored
 * in a finally block.
 */
using System.IO;
using System.Reflection;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;

namespace GenIA.Tests;

/// <summary>
/// The project jobs as a user meets them: the backdrop and project info dialogs, save, open, undo
/// and autosave. Each test starts from a new project and leaves a new one.
/// </summary>
public class ProjectTests
{
    /// <summary>
    /// Rounds the cartesian point to the nearest canvas pixel and reads that pixel from the stage's
    /// backdrop, which must be a Bitmap for the cast to succeed.
    /// </summary>
    private static Color Pixel(Stage stage, PointF cartesian)
    {
        var canvas = Point.Round(stage.CartesianToCanvas(cartesian));
        return ((Bitmap)stage.BackdropImage).GetPixel(canvas.X, canvas.Y);
    }

    [Fact]
    public void BackdropDialogWithoutAxisRedrawsTheStageWithoutIt()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            var stage = main.MainStage;
            var onAxis = new PointF(2.5f, 0);
            // While the axis is shown, a point on the x axis is black.
            Assert.Equal(Color.Black.ToArgb(), Pixel(stage, onAxis).ToArgb());

            User.Item(User.Find<ToolStrip>(stage, "StpStage"), "StpBtnStageBackdrop").PerformClick();
            // Program keeps the dialog as one instance, so pressing the button a second time shows
            // the same object.
            var dialog = Program.TheFrmStageBackdropChange;
            Assert.True(dialog.Visible);
            // The preview follows a value inside an input too, not only the check boxes.
            var preview = User.Find<PictureBox>(dialog, "PicPreview");
            var before = preview.Image;
            var transparency = User.Find<NumericUpDown>(User.Find<GPanelOperand>(dialog, "PnlBackColor"), "NudTransparency");
            // Raising the value and lowering it again checks that the preview refreshes while
            // leaving the backdrop settings unchanged.
            transparency.Value++;
            Assert.NotSame(before, preview.Image);
            transparency.Value--;
            User.Find<CheckBox>(dialog, "ChkAxis").Checked = false;
            dialog.Close();

            // Closing only hides the dialog. It is neither visible nor disposed, which lets it be
            // shown again below.
            Assert.False(dialog.Visible);
            Assert.False(dialog.IsDisposed);
            // The stage is redrawn after the close, so messages are pumped until the axis pixel is
            // no longer black.
            Ui.PumpUntil(() => Pixel(stage, onAxis).ToArgb() != Color.Black.ToArgb(), 10);
            // Full alpha shows that the background was painted where the axis was, rather than
            // left empty.
            Assert.Equal(255, Pixel(stage, onAxis).A);

            // Shown again, it holds the block again; its owner closing is not refused.
            User.Item(User.Find<ToolStrip>(stage, "StpStage"), "StpBtnStageBackdrop").PerformClick();
            // A search of all child controls must find exactly one ChkAxis, so showing the dialog
            // twice does not add the block twice.
            Assert.Single(dialog.Controls.Find("ChkAxis", true));
            var ownerClosing = new FormClosingEventArgs(CloseReason.FormOwnerClosing, false);
            // OnFormClosing is protected, so reflection raises an owner-closing event without
            // closing the main window.
            typeof(Form).GetMethod("OnFormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, [ownerClosing]);
            Assert.False(ownerClosing.Cancel);
            dialog.Close();
            User.NewProject();
        });
    }

    [Fact]
    public void ProjectInfoRefusesAZeroCanvasThenChangesTitleAndStage()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            string refusal = null;
            bool stayedOpen = false;
            // The three steps are queued before the click that opens FrmProjectInfo, so they act
            // on the dialog while it is shown. The first step returns false while no such dialog
            // is open.
            User.Script(
                () =>
                {
                    var info = User.Open<FrmProjectInfo>();
                    if (info == null)
                        return false;
                    User.Find<TextBox>(info, "TxtCanvasSizeW").Text = "0";
                    // The next message box is answered with BtnContinue and its text is kept, so a
                    // width of zero must raise a message instead of being accepted.
                    Ui.AnswerGenie("BtnContinue", m => refusal = m);
                    User.MouseClick(User.Find<Button>(info, "BtnOK"));
                    return true;
                },
                () =>
                {
                    var info = User.Open<FrmProjectInfo>();
                    // Records whether the refusal left the dialog open.
                    stayedOpen = info != null;
                    User.Find<TextBox>(info, "TxtTitle").Text = "Shapes";
                    User.Find<TextBox>(info, "TxtCanvasSizeW").Text = "640";
                    User.Find<TextBox>(info, "TxtCanvasSizeH").Text = "360";
                    Ui.AnswerGenie("BtnYes");
                    // OK pressed from the keyboard (Space or Enter): a click without the mouse.
                    User.Find<Button>(info, "BtnOK").PerformClick();
                    return true;
                },
                () =>
                {
                    // The null check lets this step pass when the dialog has already closed.
                    User.Open<FrmProjectInfo>()?.Close();
                    return true;
                });

            User.MainItem("StpBtnProjectInfo").PerformClick();

            Assert.Equal(MessageStrings.Project_InvalidCanvasSize, refusal);
            Assert.True(stayedOpen);
            Assert.Equal("Shapes", main.CurrentProject.Title);
            Assert.Equal(new Size(640, 360), main.MainStage.CanvasSize);
            // A change made through the dialog leaves the project in Editing.
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);
            User.NewProject();
        });
    }

    [Fact]
    public void SaveWritesAZipOfInfoControlsAndMediaAndNamesAnUntitledProject()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            User.MouseClick(User.Find<Button>(main.CtnSrcVariables, "BtnAddSrcVariable"));
            var folder = User.NewFolder();
            var file = Path.Combine(folder, "Orbit.GenIA");

            User.SaveAs(file);

            // Saving an untitled project as Orbit.GenIA takes the title Orbit from the file name.
            Assert.Equal("Orbit", main.CurrentProject.Title);
            Assert.Equal(Project.Status.Saved, Project.CurrentStatus);
            var unzipped = Path.Combine(folder, "unzipped");
            // The .GenIA file is a zip archive holding project.json, progcontrols.json and a Media
            // folder.
            System.IO.Compression.ZipFile.ExtractToDirectory(file, unzipped);
            Assert.Equal("Orbit", Project.FromJson(File.ReadAllLines(Path.Combine(unzipped, "project.json"))[0]).Title);
            var lines = File.ReadAllLines(Path.Combine(unzipped, "progcontrols.json"));
            // Each line of progcontrols.json is one control: a JSON object wrapped in its type
            // name, as in {TypeName:{...}}.
            Assert.All(lines, line => Assert.Matches(@"^\{[A-Za-z]+:\{.*\}\}$", line));
            Assert.Contains(lines, line => line.StartsWith("{SrcVariable:") && line.Contains(SrcVariable.SrcVariables[0].Name));
            // SeqStart is saved even though the test never adds it, because a new project's
            // flowchart already holds it.
            Assert.Contains(lines, line => line.StartsWith("{SeqStart:"));
            // The Media folder holds the single PI image as a PNG named by
            // SrcMedImage.SINGLE_PI_NAME.
            Assert.True(File.Exists(Path.Combine(unzipped, "Media", SrcMedImage.SINGLE_PI_NAME + ".png")));
            User.NewProject();
        });
    }

    [Fact]
    public void OpenBringsBackLinkedControlsAndRefusesANewerVersion()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            main.CurrentProject.Language = SettingsHelper.General_Language;
            User.MouseClick(User.Find<Button>(main.CtnSrcVariables, "BtnAddSrcVariable"));
            // Builds SeqStart to FlwDecide on Next and FlwDecide to SeqEnd on True. The new
            // variable is dropped on the decision's only operand panel.
            var panel = main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls;
            var decide = FlwDecide.CreateInstance(new Point(10, 200), panel);
            User.Drop(SrcVariable.SrcVariables[0], GPanelOperand.GetPanels(decide).Single());
            // A link takes two calls: LinkToTarget on the source with a direction, then
            // ConfirmControlAsLinkingTarget on the panel with the target.
            panel.Controls.OfType<SeqStart>().Single().LinkToTarget(FlowControl.FlowDirections.Next);
            panel.ConfirmControlAsLinkingTarget(decide);
            decide.LinkToTarget(FlowControl.FlowDirections.True);
            panel.ConfirmControlAsLinkingTarget(panel.Controls.OfType<SeqEnd>().Single());
            var folder = User.NewFolder();
            User.SaveAs(Path.Combine(folder, "Linked.GenIA"));

            User.OpenFile(Path.Combine(folder, "Linked.GenIA"));

            Assert.Equal(Project.Status.Open, Project.CurrentStatus);
            // Opening builds a new flowchart panel, so the panel is fetched again before the links
            // are checked.
            panel = main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls;
            var opened = Assert.IsType<FlwDecide>(panel.Controls.OfType<SeqStart>().Single().NextFlowControl);
            Assert.NotSame(decide, opened);
            Assert.Same(panel, opened.Parent);
            Assert.Same(panel.Controls.OfType<SeqEnd>().Single(), opened.TrueFlowControl);
            // The operand comes back as a MirVariable whose source is the one reloaded variable
            // and which is listed among that variable's mirrors, so the link is rebuilt in both
            // directions.
            var mirror = Assert.IsType<MirVariable>(GPanelOperand.GetPanels(opened).Single().Operand);
            Assert.Same(SrcVariable.SrcVariables.Single(), mirror.Source);
            Assert.Contains(mirror, mirror.Source.Mirrors);

            // A project of a later GenIA: its info says so.
            main.CurrentProject.Version = new Version(GeneralHelper.AppVersion.Major + 1, 0, 0);
            Project.UpdateProjectInfoInTempFolder(main.CurrentProject);
            User.SaveAs(Path.Combine(folder, "Newer.GenIA"), "StpBtnSaveProjectCopy");
            string refusal = null;
            Ui.AnswerGenie("BtnContinue", m => refusal = m);
            User.OpenFile(Path.Combine(folder, "Newer.GenIA"));

            // The message only has to start with the newer-version text. The refusal leaves no
            // current project and a Closed status.
            Assert.StartsWith(MessageStrings.Project_Open_NewerVersion, refusal);
            Assert.Null(main.CurrentProject);
            Assert.Equal(Project.Status.Closed, Project.CurrentStatus);

            // A project file without its controls is refused with a message; the workspace stays
            // closed.
            string missing = null;
            Ui.AnswerGenie("BtnContinue", m => missing = m);
            // ChangeControls copies Linked.GenIA under a new name with its control lines passed
            // through the lambda; returning null leaves no controls.
            User.OpenFile(User.ChangeControls(Path.Combine(folder, "Linked.GenIA"), "Empty.GenIA", lines => null));
            Assert.Equal(MessageStrings.Project_Open_MainFlowchartNotFound, missing);
            Assert.Equal(Project.Status.Closed, Project.CurrentStatus);

            // A control line that cannot be read stops the opening, which leaves a new project
            // possible.
            var broken = User.ChangeControls(Path.Combine(folder, "Linked.GenIA"), "Broken.GenIA", lines => lines.Append("{SrcVariable:{\"Name\":}}"));
            Assert.ThrowsAny<Exception>(() => User.OpenFile(broken));
            User.NewProject();
            Assert.Equal(Project.Status.New, Project.CurrentStatus);
        });
    }

    [Fact]
    public void TheTenthChangeAutosavesAProjectThatHasAFile()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            var file = Path.Combine(User.NewFolder(), "Auto.GenIA");
            User.SaveAs(file);
            // The write time of the explicit save, compared later to see whether the autosave
            // wrote the file.
            var saved = File.GetLastWriteTimeUtc(file);
            // The settings changed below are stored so the finally block can put them back for
            // other tests.
            bool autoSave = SettingsHelper.General_AutoSave;
            bool crossThreadChecked = Control.CheckForIllegalCrossThreadCalls;
            SettingsHelper.General_AutoSave = true;
            // The autosave touches the main window, so it must run on the window's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            // Resets the private static counter so the count of snapshots starts at zero, whatever
            // earlier tests did.
            typeof(Project).GetField("_autoSaveCounter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            try
            {
                // After nine snapshots and a 1.5 second wait, the file must still carry the
                // explicit save's write time.
                for (int i = 0; i < 9; i++)
                    Project.SaveStateForUndo();
                Thread.Sleep(1500);
                Assert.Equal(saved, File.GetLastWriteTimeUtc(file));

                // The add button takes the tenth snapshot.
                User.MouseClick(User.Find<Button>(main.CtnSrcVariables, "BtnAddSrcVariable"));
                // Waits until the file has a new write time and the status has left Saving,
                // because the autosave finishes after the click returns.
                Ui.PumpUntil(() => File.GetLastWriteTimeUtc(file) != saved && Project.CurrentStatus != Project.Status.Saving, 20);
            }
            finally
            {
                SettingsHelper.General_AutoSave = autoSave;
                Control.CheckForIllegalCrossThreadCalls = crossThreadChecked;
            }

            User.NewProject();
        });
    }
}
