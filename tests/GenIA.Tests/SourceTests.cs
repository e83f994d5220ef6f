/*
 * Works the source containers and machine-learning contexts through clicks, typing, drops and
 * dialog answers made by the User and Ui helpers. Each test then checks both the controls and the
 * static lists they fill, such as SrcVariable.SrcVariables or SrcPencil.SrcPencils. Modal dialogs
 * are answered by steps handed to User.Script or User.AnswerMonoDialog before the click that opens
 * them. Genie questions are answered through Ui.AnswerGenie, whose optional callback receives the
 * message shown. Stage checks convert Cartesian points with Canvas before hit testing.
 */
using System.IO;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.ML;

namespace GenIA.Tests;

/// <summary>
/// The source containers (variables, pencils, fonts, images, audios, objects, avatars,
/// flowcharts) and the machine-learning contexts, as a user meets them. Each test starts from a
/// new project and leaves a new one.
/// </summary>
public class SourceTests
{
    /// <summary>
    /// Hit tests take canvas points while stage positions are Cartesian; CartesianToCanvas converts
    /// between the two.
    /// </summary>
    private static PointF Canvas(Stage stage, float x, float y) => stage.CartesianToCanvas(new PointF(x, y));

    [Fact]
    public void VariablesGetAutomaticNamesAndDeletingOneInUseAsksAndTakesItsMirror()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            // A new project comes first, so the lists hold only what this test adds.
            User.NewProject();
            var add = User.Find<Button>(main.CtnSrcVariables, "BtnAddSrcVariable");
            User.MouseClick(add);
            User.MouseClick(add);
            string prefix = LabelStrings.SrcVariable_FriendlyNamePrefix;
            // Names take the prefix and a counter, _1 then _2, in the order the variables are
            // added.
            Assert.Equal([prefix + "_1", prefix + "_2"], SrcVariable.SrcVariables.Select(x => x.FriendlyName));
            var variable = SrcVariable.SrcVariables[1];
            // A decide block has exactly one operand panel, and dropping the second variable there
            // makes a mirror of it.
            var decide = FlwDecide.CreateInstance(new Point(10, 200), main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls);
            var input = GPanelOperand.GetPanels(decide).Single();
            var mirror = Assert.IsType<MirVariable>(User.Drop(variable, input));

            string question = null;
            // Deleting a variable that has mirrors asks first; the callback keeps the question for
            // the check below.
            Ui.AnswerGenie("BtnYes", m => question = m);
            User.MouseClick(User.Find<Button>(variable, "BtnDelete"));

            Assert.Equal(MessageStrings.SourceControl_DeleteMirrorsQuestion, question);
            // Only the deleted variable goes, and the other keeps _1. Its mirror leaves both the
            // operand panel and the mirror list.
            Assert.Equal([prefix + "_1"], SrcVariable.SrcVariables.Select(x => x.FriendlyName));
            Assert.True(input.IsEmpty);
            Assert.DoesNotContain(mirror, MirVariable.MirVariables);
            User.NewProject();
        });
    }

    [Fact]
    public void RenameKeepsTheOldNameAndSaysWhyWhenTheNewOneIsEmptyOrInUse()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            var add = User.Find<Button>(main.CtnSrcPencils, "BtnAddSrcPencil");
            User.MouseClick(add);
            User.MouseClick(add);
            var pencil = SrcPencil.SrcPencils[1];
            string oldName = pencil.FriendlyName;
            var box = User.Find<TextBox>(pencil, "TxtFriendlyName");
            var alerts = new List<string>();

            // A blank name and the first pencil's name are both refused. One Continue answer is
            // arranged before each, in the order the alerts come.
            foreach (var name in new[] { " ", SrcPencil.SrcPencils[0].FriendlyName })
            {
                Ui.AnswerGenie("BtnContinue", alerts.Add);
                User.Type(box, name);
                // After a refusal, both the pencil and its text box keep the old name.
                Assert.Equal(oldName, pencil.FriendlyName);
                Assert.Equal(oldName, box.Text);
            }

            // A blank name gives the invalid alert and a taken name gives the duplicate alert, in
            // that order.
            Assert.Equal([MessageStrings.Pencil_FriendlyName_Invalid, MessageStrings.Pencil_FriendlyName_Duplicate], alerts);
            User.Type(box, "Blue");
            Assert.Equal("Blue", pencil.FriendlyName);
            User.NewProject();
        });
    }

    [Fact]
    public void PencilTakesTheThicknessAndColourChosen()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            User.MouseClick(User.Find<Button>(main.CtnSrcPencils, "BtnAddSrcPencil"));
            var pencil = SrcPencil.SrcPencils.Single();

            User.Find<NumericUpDown>(pencil, "NudTipThickness").Value = 4.5m;
            // The colour dialog is modal, so its answer is set up before the click on the colour
            // panel that opens it.
            User.AnswerMonoDialog(dialog =>
            {
                // The second base colour of the colour dialog.
                var baseColors = dialog.Controls.Cast<Control>().Single(c => c.GetType().Name == "BaseColorControl");
                // The small colour cells are sorted top to bottom, then left to right, and index 1
                // is the second cell in that order.
                var color = baseColors.Controls.Cast<Control>().Where(c => c.GetType().Name == "SmallColorControl").OrderBy(c => c.Top).ThenBy(c => c.Left).ElementAt(1);
                // Down, up and click are raised in the order a mouse gives them.
                User.Raise(color, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                User.Raise(color, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                User.Raise(color, "OnClick", EventArgs.Empty);
            });
            User.MouseClick(User.Find<Panel>(pencil, "PnlTipColor"));

            // A colour other than black shows the choice was taken. The panel and the pen carry
            // that same colour, and the pen has the 4.5 width.
            Assert.NotEqual(Color.Black.ToArgb(), pencil.TipColor.ToArgb());
            Assert.Equal(pencil.TipColor, User.Find<Panel>(pencil, "PnlTipColor").BackColor);
            using var pen = pencil.GetPen();
            Assert.Equal(4.5f, pen.Width);
            Assert.Equal(pencil.TipColor.ToArgb(), pen.Color.ToArgb());
            // Changing the pencil marks the project as edited.
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);
            User.NewProject();
        });
    }

    [Fact]
    public void FontTakesTheSizeAndStyleChosenAndShowsThem()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            User.MouseClick(User.Find<Button>(main.CtnSrcFonts, "BtnAddSrcFont"));
            var font = SrcFont.SrcFonts.Single();
            Assert.Equal(LabelStrings.SrcFont_FriendlyNamePrefix + "_1", font.FriendlyName);

            User.AnswerMonoDialog(dialog =>
            {
                // Sorting by Left gives the lists in screen order, so index 1 is the second list
                // from the left and index 2 the third.
                var lists = dialog.Controls.OfType<ListBox>().OrderBy(x => x.Left).ToList();
                lists[1].SelectedItem = "Bold";
                lists[2].SelectedItem = "20";
            });
            User.MouseClick(User.Find<Button>(font, "BtnFont"));

            // The chosen size and style reach both the font and its description text.
            Assert.Equal(20f, font.Font.SizeInPoints);
            Assert.Equal(FontStyle.Bold, font.Font.Style);
            Assert.Contains("20pt, Bold", User.Find<Label>(font, "LblFontDescription").Text);
            User.NewProject();
        });
    }

    [Fact]
    public void ImageImportsAPngAndShowsItsThumbnailAtTheChosenSize()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            // Writes a 40 by 20 red PNG into a new folder.
            var png = User.WritePng(User.NewFolder(), "Red.png", 40, 20, Color.Red);
            User.MouseClick(User.Find<Button>(main.CtnSrcMedImages, "BtnAddSrcMedImage"));
            var image = SrcMedImage.SrcMedImages.Single(x => !x.IsInternalMedia);

            // The file is chosen before the Import click that asks for it.
            User.ChooseFile(png);
            User.MouseClick(User.Find<Button>(image, "BtnImport"));

            // Compared in lower case, so only the name is checked and not its letter case. The
            // file must also be copied into the project's media folder.
            Assert.Equal("red.png", image.FileName.ToLowerInvariant());
            Assert.True(File.Exists(Path.Combine(Project.MediaPath, image.FileName)));
            Assert.Equal(new Size(40, 20), image.Image.Size);
            var thumbnail = User.Find<PictureBox>(image, "PicThumbnail");
            User.Find<RadioButton>(main.CtnSrcMedImages, "RdbThumbnailSmall").Checked = true;
            // The thumbnail follows the size option: 34 by 18 for small, 98 by 50 for large, and
            // no image for none.
            Assert.Equal(new Size(34, 18), thumbnail.Size);
            User.Find<RadioButton>(main.CtnSrcMedImages, "RdbThumbnailLarge").Checked = true;
            Assert.Equal(new Size(98, 50), thumbnail.Size);
            User.Find<RadioButton>(main.CtnSrcMedImages, "RdbThumbnailNone").Checked = true;
            Assert.Null(thumbnail.Image);
            // Ends on Medium so the option is not left on None.
            User.Find<RadioButton>(main.CtnSrcMedImages, "RdbThumbnailMedium").Checked = true;
            User.NewProject();
        });
    }

    [Fact]
    public void AudioImportsAWavAndRefusesAFileThatIsNoSound()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            var folder = User.NewFolder();
            User.MouseClick(User.Find<Button>(main.CtnSrcMedAudios, "BtnAddSrcMedAudio"));
            var audio = SrcMedAudio.SrcMedAudios.Single(x => !x.IsInternalMedia);

            // A 1.5 s WAV gives a duration of 1.5 to three decimals and the label 0:01.5.
            User.ChooseFile(User.WriteWav(folder, "Beep.wav", 1.5));
            User.MouseClick(User.Find<Button>(audio, "BtnImport"));

            Assert.Equal("Beep.wav", audio.FileName);
            Assert.Equal(1.5, audio.DurationSeconds, 3);
            Assert.Equal("0:01.5", User.Find<Label>(audio, "LblDuration").Text);

            string alert = null;
            // The refusal alert is captured, and Continue closes it.
            Ui.AnswerGenie("BtnContinue", m => alert = m);
            // A PNG saved under a .wav name must be refused, so the extension alone does not make
            // a file a sound.
            User.ChooseFile(User.WritePng(folder, "Noise.wav", 4, 4, Color.Red));
            User.MouseClick(User.Find<Button>(audio, "BtnImport"));

            Assert.Equal(MessageStrings.Audio_Invalid, alert);
            // The earlier import stays in place, and nothing is copied into the media folder.
            Assert.Equal("Beep.wav", audio.FileName);
            Assert.False(File.Exists(Path.Combine(Project.MediaPath, "Noise.wav")));
            User.NewProject();
        });
    }

    [Fact]
    public void AudioImportsAnMp3AndRefusesATextFileNamedMp3()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            User.MouseClick(User.Find<Button>(main.CtnSrcMedAudios, "BtnAddSrcMedAudio"));
            var audio = SrcMedAudio.SrcMedAudios.Single(x => !x.IsInternalMedia);

            // A 1 s 440 Hz tone, mono at 22050 Hz, made with lame at 32 kbit/s.
            User.ChooseFile(Path.Combine(Path.GetDirectoryName(typeof(SourceTests).Assembly.Location), "Data", "Tone440.mp3"));
            User.MouseClick(User.Find<Button>(audio, "BtnImport"));

            // The MP3 is stored as a WAV with the same base name; its duration may run up to 0.1 s
            // past the 1 s tone.
            Assert.Equal("Tone440.wav", audio.FileName);
            Assert.InRange(audio.DurationSeconds, 1.0, 1.1);
            var wav = File.ReadAllBytes(Path.Combine(Project.MediaPath, audio.FileName));
            // ASCII decoding maps each byte to one character, so the index of "data" is its byte
            // offset. Adding 8 skips the chunk id and its four-byte size: with "data" at 36,
            // samples start at 44.
            int data = System.Text.Encoding.ASCII.GetString(wav).IndexOf("data") + 8;
            // Reads the samples as 16-bit little-endian values and requires one louder than 8000,
            // so the converted file is not silent.
            Assert.Contains(Enumerable.Range(0, (wav.Length - data) / 2), i => Math.Abs((int)BitConverter.ToInt16(wav, data + 2 * i)) > 8000);

            string alert = null;
            Ui.AnswerGenie("BtnContinue", m => alert = m);
            // A text file with an .mp3 name is refused the same way, and the earlier WAV stays.
            var text = Path.Combine(User.NewFolder(), "Notes.mp3");
            File.WriteAllText(text, "Not a sound.");
            User.ChooseFile(text);
            User.MouseClick(User.Find<Button>(audio, "BtnImport"));

            Assert.Equal(MessageStrings.Audio_Invalid, alert);
            Assert.Equal("Tone440.wav", audio.FileName);
            User.NewProject();
        });
    }

    [Fact]
    public void ObjectFollowsItsStagePropertiesAndTheImageDroppedOnIt()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            // The image source is made straight from the file rather than through the import
            // dialog.
            var image = SrcMedImage.CreateInstanceFromFile(User.WritePng(User.NewFolder(), "Red.png", 40, 20, Color.Red));
            User.MouseClick(User.Find<Button>(main.CtnSrcObjects, "BtnAddSrcObject"));
            var obj = SrcActObject.SrcActObjects.Single();
            var stage = main.MainStage;

            // Dropping the image on the object's panel gives it that image; PumpUntil waits until
            // the object reports a valid image.
            User.Drop(image, User.Find<GPanelOperand>(obj, "PnlObject"));
            Ui.PumpUntil(() => obj.HasValidImage, 10);
            // Typing 12 into the X box moves the object on the stage.
            User.Type(User.Find<TextBox>(obj, "TxtStgPositionX"), "12");

            Assert.Equal(12f, obj.StgPosition.X);
            Assert.Equal(new Size(40, 20), obj.StgImage.Size);
            var actor = stage.FindActor(obj);
            // The actor is hit at x 12 but not at the origin, so it moved with the typed position.
            Assert.True(actor.HitTest(Canvas(stage, 12, 0)));
            Assert.False(actor.HitTest(Canvas(stage, 0, 0)));

            // A hidden object no longer answers hit tests.
            User.Find<CheckBox>(obj, "ChkStgVisible").Checked = false;
            Assert.False(actor.HitTest(Canvas(stage, 12, 0)));
            User.NewProject();
        });
    }

    [Fact]
    public void AvatarWearsTheCostumeImportedInTheCostumesDialog()
    {
        Ui.Run(() =>
        {
            var main = Ui.Main;
            User.NewProject();
            var png = User.WritePng(User.NewFolder(), "Green.png", 30, 50, Color.Lime);
            User.MouseClick(User.Find<Button>(main.CtnSrcAvatars, "BtnAddSrcAvatar"));
            var avatar = SrcActAvatar.SrcActAvatars.Single();
            // A new avatar has no image until it wears a costume.
            Assert.False(avatar.HasValidImage);
            bool imageDeleted = false, linkOffered = false;
            // The costumes dialog is modal, so this step is set up before the click on
            // BtnCostumesChange below and runs inside that dialog's loop.
            User.Script(() =>
            {
                var costumes = User.Open<FrmCostumes>();
                if (costumes == null)
                    return false;
                User.ChooseFile(png);
                User.MouseClick(User.Find<Button>(costumes, "BtnAddCostume"));
                // Its image deleted, the costume offers to link one again: the image is linked back.
                var copy = User.Find<FlowLayoutPanel>(costumes, "FlwCostumes").Controls.OfType<Costume>().Single();
                Ui.AnswerGenie("BtnYes");
                // Deleting the costume's image with Yes leaves the costume empty and shows the
                // link button. Both facts are recorded here and asserted after the dialog closes.
                User.MouseClick(User.Find<Button>(copy.CostumeImage, "BtnDelete"));
                imageDeleted = copy.CostumeImage == null;
                var link = copy.Controls.Find("BtnLinkMedImage", true).SingleOrDefault();
                linkOffered = link?.Visible == true;
                // The media browser opened by the link button is modal too, so its step is set up
                // before that click; it picks the only miniature and presses OK.
                User.Script(() =>
                {
                    var browser = User.Open<FrmMediaBrowser>();
                    if (browser == null)
                        return false;
                    var green = User.Find<Control>(browser, "FlwMiniatures").Controls.OfType<MediaMiniature>().Single();
                    User.Raise(green, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    User.Item(User.Find<ToolStrip>(browser, "ToolStripOKCancel"), "StpBtnOK").PerformClick();
                    return true;
                });
                if (linkOffered)
                    User.MouseClick(link);
                // OK keeps the linked costume. Cancel is used only when no link was offered, so
                // the dialog closes either way.
                User.Item(User.Find<ToolStrip>(costumes, "StpCostumes"), linkOffered ? "StpBtnOK" : "StpBtnCancel").PerformClick();
                return true;
            });

            User.MouseClick(User.Find<Button>(avatar, "BtnCostumesChange"));

            Assert.True(imageDeleted && linkOffered);
            Assert.Single(avatar.Costumes);
            Assert.True(avatar.HasValidImage);
            Assert.Equal(new Size(30, 50), avatar.StgImage.Size);
            // The avatar wears the 30 by 50 costume and is hit at the stage origin.
            Assert.True(main.MainStage.FindActor(avatar).HitTest(Canvas(main.MainStage, 0, 0)));
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);

            // A project whose costume names an avatar that it does not hold: the costume still
            // goes with the project.
            main.CurrentProject.Language = SettingsHelper.General_Language;
            var file = Path.Combine(User.NewFolder(), "Dressed.GenIA");
            User.SaveAs(file);
            // ChangeControls writes a copy of the saved file without the avatar's lines. The
            // reopened costume is still loaded, but it has no owner.
            User.OpenFile(User.ChangeControls(file, "Orphan.GenIA", lines => lines.Where(x => !x.StartsWith("{SrcActAvatar:"))));
            Assert.Null(Assert.Single(Costume.Costumes).OwnerSrcActAvatar);
            User.NewProject();
            // A new project empties the costume list.
            Assert.Empty(Costume.Costumes);
        });
    }

    [Fact]
    public void FlowchartsAreAddedRenamedMadeMainAndDeleted()
    {
        Ui.Run(() =>
        {
            var container = Ui.Main.CtnSrcFlowcharts;
            User.NewProject();
            var first = container.CurrentFlowchart;
            var tools = User.Find<ToolStrip>(container, "StpFlowcharts");
            var tabs = User.Find<TabControl>(container, "TabFlowcharts");

            // A new flowchart becomes the current tab and holds its own start block.
            User.Item(tools, "StpBtnAddFlowchart").PerformClick();
            var second = container.CurrentFlowchart;
            Assert.Equal(2, tabs.TabCount);
            Assert.Single(second.PnlControls.Controls.OfType<SeqStart>());
            // Renaming goes through the edit button and the name box, and the tab text follows the
            // new name.
            User.Item(tools, "StpBtnEditFlowchartFriendlyName").PerformClick();
            User.Type(User.Find<TextBox>(container, "TxtFlowchartFriendlyName"), "Drawing");
            Assert.Equal("Drawing", second.FriendlyName);
            Assert.Equal("Drawing", tabs.SelectedTab.Text);

            // Making another flowchart main asks first; after Yes, only the second flowchart is
            // main.
            Ui.AnswerGenie("BtnYes");
            User.Item(tools, "StpBtnMainSelect").PerformClick();
            Assert.True(second.IsMain);
            Assert.False(first.IsMain);

            string question = null;
            // Deleting the main flowchart asks its own question. After Yes, its tab goes and the
            // first flowchart is current again.
            Ui.AnswerGenie("BtnYes", m => question = m);
            User.Item(tools, "StpBtnDeleteFlowchart").PerformClick();
            Assert.Equal(MessageStrings.SrcFlowchart_DeleteMainFlowchartQuestion, question);
            Assert.Equal(1, tabs.TabCount);
            Assert.Same(first, container.CurrentFlowchart);
            Assert.DoesNotContain(second, SrcFlowchart.SrcFlowcharts);
            User.NewProject();
        });
    }

    [Fact]
    public void AddContextRefusesEmptyAndDuplicateNamesAndKeepsANewOneOnDisk()
    {
        Ui.Run(() =>
        {
            var container = Ui.Main.CtnSrcFlowcharts;
            // The contexts folder and list are static. They are saved here, pointed at a new
            // folder and an empty list, and restored in finally.
            var folder = LearningObjectContext.ContextsFolder;
            var contexts = LearningObjectContext.LearningObjectContexts;
            LearningObjectContext.ContextsFolder = User.NewFolder();
            LearningObjectContext.LearningObjectContexts = [];
            var alerts = new List<string>();
            try
            {
                // Shapes exists first, so " shapes" can be tried as a duplicate.
                LearningObjectContext.Create("Shapes");
                bool stayedOpen = true;
                // Each step waits for the add dialog and arranges a Continue answer for the alert
                // a refused name raises. It then types the name and presses OK.
                Func<string, Func<bool>> tryName = name => () =>
                {
                    var dialog = User.Open<FrmMLAddContext>();
                    if (dialog == null)
                        return false;
                    if (name != "Colours")
                        Ui.AnswerGenie("BtnContinue", alerts.Add);
                    User.Find<TextBox>(dialog, "TxtFriendlyName").Text = name;
                    // OK pressed from the keyboard (Space or Enter): a click without the mouse.
                    User.Find<Button>(dialog, "BtnOK").PerformClick();
                    // A refused name must leave the dialog open; Colours is the one name expected
                    // to be accepted.
                    stayedOpen &= name == "Colours" || dialog.Visible;
                    return true;
                };
                // The names are tried in order: blank, then " shapes", then Colours. The last step
                // closes the dialog if it is still open.
                User.Script(tryName("   "), tryName(" shapes"), tryName("Colours"), () => { User.Open<FrmMLAddContext>()?.Close(); return true; });

                User.Item(User.Find<ToolStrip>(container, "StpFlowcharts"), "StpBtnMLAddContext").PerformClick();

                Assert.True(stayedOpen);
                // A blank name gives the invalid alert and " shapes" gives the duplicate one, so
                // the duplicate check ignores letter case and the leading space.
                Assert.Equal([MessageStrings.MLContext_FriendlyName_Invalid, MessageStrings.MLContext_FriendlyName_Duplicate], alerts);
                Assert.Equal(["Shapes", "Colours"], LearningObjectContext.LearningObjectContexts.Select(x => x.FriendlyName));
                // Loading from the folder gives the same two names in the same order, so the new
                // context was written to disk.
                Assert.Equal(["Shapes", "Colours"], LearningObjectContext.LoadContexts().Select(x => x.FriendlyName));
            }
            finally
            {
                LearningObjectContext.ContextsFolder = folder;
                LearningObjectContext.LearningObjectContexts = contexts;
            }
        });
    }
}
