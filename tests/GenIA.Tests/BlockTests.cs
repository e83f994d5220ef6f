/*
 * Tests that drive the GenIA window as a user would, by invoking Control's protected On* handlers
 * through reflection rather than sending real input. The helpers build a flowchart step by step: a
 * toolbox placeholder is dropped onto the panel, blocks are linked through their link buttons and
 * then the target's picture, and literals, operators or source mirrors are dropped into operand
 * inputs. Run starts a flowchart on the main stage and pumps UI messages until it finishes. Each
 * test body runs inside Ui.Run and relies on shared static state such as Ui.Main and
 * SrcVariable.SrcVariables, so NewFlowchart has to come before any lookup of Start or End.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GenIA.GFormControls;
using GenIA.Localization;

namespace GenIA.Tests;

/// <summary>
/// The blocks, as a user meets them: dragged out of the toolbox onto a flowchart, linked, filled
/// with values dropped into their inputs, and run. Each test starts from a new project and leaves
/// a new one.
/// </summary>
public class BlockTests
{
    /// <summary>
    /// Searches the whole subtree, children of children included, and Single throws on zero or
    /// several matches, so the name must be unique under the parent.
    /// </summary>
    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    /// <summary>
    /// The overload is picked by the runtime type of e, so a MouseEventArgs selects
    /// OnMouseClick(MouseEventArgs). If no overload matches, GetMethod returns null and the Invoke
    /// call throws. Invoking the virtual method runs any override in the derived control and then
    /// raises its events.
    /// </summary>
    private static void Raise(Control control, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, [e.GetType()], null).Invoke(control, [e]);
    }

    private static void MouseClick(Control control)
    {
        // Both handlers are raised so that code subscribed to either Click or MouseClick runs. The
        // click is a single left click at (1,1).
        Raise(control, "OnClick", EventArgs.Empty);
        Raise(control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
    }

    /// <summary>
    /// A new project; its flowchart, holding Start and End.
    /// </summary>
    private static SrcFlowchart NewFlowchart()
    {
        // Ui.Main is read and discarded before Project.New, so only the effect of its getter is
        // wanted here.
        _ = Ui.Main;
        Project.New();
        return Ui.Main.CtnSrcFlowcharts.CurrentFlowchart;
    }

    /// <summary>
    /// The toolbox button is found by name, so typeof(SeqLogicWait) looks for "BtnSeqLogicWait",
    /// and its Placeholder is the control that gets dragged.
    /// </summary>
    private static ProgControl Placeholder(Type type) => Find<GButton>(Ui.Main, "Btn" + type.Name).Placeholder;

    /// <summary>
    /// A toolbox button dragged onto the flowchart, as FrmMain.BtnProgControl_MouseDown starts it
    /// (the mouse in the middle of the button) and released with the mouse at the point.
    /// </summary>
    private static T DropBlock<T>(GPanelFlowchart panel, Point at) where T : FlowControl
    {
        // The same Dragging object is wrapped in every event's DataObject, so the panel's enter,
        // over and drop handlers all see it. After the drop its DrgProgControl holds the block
        // that was created.
        var dragging = new Dragging(Dragging.SourceTypes.Toolbox, Point.Empty, new Point(24, 24), Placeholder(typeof(T)));
        // DragEventArgs carries screen coordinates, so the panel point is converted first.
        var screen = panel.PointToScreen(at);
        // A fresh DragEventArgs is built for each event, so an Effect set by one handler does not
        // carry over into the next.
        Func<DragEventArgs> args = () => new DragEventArgs(new DataObject(dragging), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
        Raise(panel, "OnDragEnter", args());
        Raise(panel, "OnDragOver", args());
        Raise(panel, "OnDragDrop", args());
        return (T)dragging.DrgProgControl;
    }

    /// <summary>
    /// A point of the flowchart left of Start and End, away from their arrow, one row down per row.
    /// </summary>
    private static Point Aside(GPanelFlowchart panel, int row) => new(40, Start(panel).Bottom + 30 + row * 100);

    /// <summary>
    /// Single assumes exactly one Start on the panel and throws otherwise; End below works the same
    /// way.
    /// </summary>
    private static SeqStart Start(GPanelFlowchart panel) => panel.Controls.OfType<SeqStart>().Single();

    private static SeqEnd End(GPanelFlowchart panel) => panel.Controls.OfType<SeqEnd>().Single();

    /// <summary>
    /// The link button of the source pressed, then the target's picture.
    /// </summary>
    private static void Link(FlowControl source, string button, FlowControl target)
    {
        // The order matters: the button press picks which link to make, and the mouse-down at
        // (5,5) on the target's picture completes it.
        MouseClick(Find<Control>(source, button));
        Raise(target.PicControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
    }

    /// <summary>
    /// Start, the blocks one after the other, End.
    /// </summary>
    private static void Chain(GPanelFlowchart panel, params FlowControl[] blocks)
    {
        // Links each block to the next, ending at End. For example, Chain(panel, a, b) links Start
        // to a, a to b and b to End; with no blocks it links Start straight to End.
        FlowControl previous = Start(panel);
        foreach (var block in blocks.Append(End(panel)))
        {
            Link(previous, "BtnNextFlow", block);
            previous = block;
        }
    }

    /// <summary>
    /// Inputs are matched by control name, and there must be exactly one with that name.
    /// </summary>
    private static GPanelOperand Input(Control owner, string name) => GPanelOperand.GetPanels(owner).Single(x => x.Name == name);

    /// <summary>
    /// A toolbox operand (a literal, an operator, a function) dropped into an input.
    /// </summary>
    private static T DropOperand<T>(GPanelOperand input) where T : Operand => (T)Drop(Placeholder(typeof(T)), input);

    /// <summary>
    /// A source dragged out of its container into an input: its mirror.
    /// </summary>
    private static OpnMirror DropSource(SourceControl source, GPanelOperand input) => (OpnMirror)Drop(source, input);

    private static Operand Drop(ProgControl dragged, GPanelOperand input)
    {
        // The previous operand is kept so the wait below ends only when a different, non-null
        // operand has landed, for example an operator replacing a literal.
        var old = input.Operand;
        // Sources dragged out of their containers are also sent with the Toolbox source type,
        // dropped at (1,1).
        var dragging = new Dragging(Dragging.SourceTypes.Toolbox, Point.Empty, Point.Empty, dragged);
        Raise(input, "OnDragDrop", new DragEventArgs(new DataObject(dragging), 0, 1, 1, DragDropEffects.Move, DragDropEffects.Move));
        // Messages are pumped while the drop settles, giving up after the limit of 10.
        Ui.PumpUntil(() => input.Operand != null && input.Operand != old, 10);
        return input.Operand;
    }

    /// <summary>
    /// A literal dropped into the input, with the text typed into it.
    /// </summary>
    private static TextBox Type(GPanelOperand input, string text)
    {
        // The box of the new literal is returned so a caller can change its text later, as the
        // operator test does with "6".
        var box = Find<TextBox>(DropOperand<OpnLiteral>(input), "TxtLitValue");
        box.Text = text;
        return box;
    }

    private static bool Run(SrcFlowchart flowchart)
    {
        // The run continues while the test holds the UI thread, so messages are pumped until its
        // task completes or the limit of 30 is reached. Result is read only after completion and
        // is the value the tests assert.
        var run = flowchart.Run(Ui.Main.MainStage);
        Ui.PumpUntil(() => run.IsCompleted, 30);
        return run.Result;
    }

    /// <summary>
    /// The add button of a source container pressed: the new source.
    /// </summary>
    private static T AddSource<T>(Control container, string button, List<T> sources) where T : SourceControl
    {
        // The new source is taken to be the last one in the static list, so this relies on the
        // click appending to that list.
        MouseClick(Find<Button>(container, button));
        return sources.Last();
    }

    /// <summary>
    /// Text typed into a box of a source, then the box left.
    /// </summary>
    private static void Enter(Control source, string box, string text)
    {
        var textBox = Find<TextBox>(source, box);
        textBox.Text = text;
        // Raising Validated after setting Text runs the handlers that commit the value, as when
        // focus leaves the box.
        Raise(textBox, "OnValidated", EventArgs.Empty);
    }

    /// <summary>
    /// A .wav of silence (mono, 16 bits, 8000 samples a second) in a new temp file.
    /// </summary>
    private static string WriteWav(double seconds)
    {
        // A new folder named by a GUID in "N" form (32 hex digits) keeps calls from overwriting
        // each other's file.
        var path = Path.Combine(Path.GetTempPath(), "GenIA.Tests", Guid.NewGuid().ToString("N"), "Beep.wav");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Data bytes are samples times 2 bytes each: one second gives 8000 × 2 = 16000 bytes.
        int length = (int)(8000 * seconds) * 2;
        using var writer = new BinaryWriter(File.Create(path));
        writer.Write("RIFF".ToCharArray());
        // The RIFF size counts everything after these 8 bytes: the 4-byte WAVE tag, the 24-byte
        // fmt chunk and the 8-byte data header make 36, plus the data.
        writer.Write(36 + length);
        writer.Write("WAVEfmt ".ToCharArray());
        // fmt chunk of 16 bytes, PCM format (1), one channel, 8000 samples a second.
        writer.Write(16);
        writer.Write((short)1);
        writer.Write((short)1);
        writer.Write(8000);
        // Byte rate 8000 × 1 channel × 2 bytes = 16000, then block align 2 and 16 bits a sample.
        writer.Write(16000);
        writer.Write((short)2);
        writer.Write((short)16);
        writer.Write("data".ToCharArray());
        writer.Write(length);
        // All-zero samples, which is silence in 16-bit PCM.
        writer.Write(new byte[length]);
        return path;
    }

    [Fact]
    public void ToolboxDropPutsABlockOnTheFlowchartAndADropOnAnArrowInsertsIt()
    {
        Ui.Run(() =>
        {
            var panel = NewFlowchart().PnlControls;
            var start = Start(panel);
            var end = End(panel);
            // A text dragged in from another program is refused.
            var text = new DragEventArgs(new DataObject("Wait"), 0, 1, 1, DragDropEffects.Copy, DragDropEffects.Copy);
            // Plain text dragged over the panel must leave the effect at None, so nothing would be
            // dropped.
            Raise(panel, "OnDragEnter", text);
            Raise(panel, "OnDragOver", text);
            Raise(panel, "OnDragLeave", EventArgs.Empty);
            Assert.Equal(DragDropEffects.None, text.Effect);

            // A block dropped off the arrow stands alone: it has no incoming links, and Start
            // still leads straight to End.
            var apart = DropBlock<SeqLogicWait>(panel, Aside(panel, 0));
            Assert.Same(panel, apart.Parent);
            Assert.True(apart.Visible);
            Assert.Empty(apart.SourceFlowControls);
            Assert.Same(end, start.NextFlowControl);

            // Horizontally at Start's centre and halfway between Start's bottom and End's top; for
            // example, a bottom of 60 and a top of 160 give y = 110, on the Start–End arrow.
            var middle = new Point(start.Left + start.Width / 2, (start.Bottom + end.Top) / 2);
            var inserted = DropBlock<SeqLogicWait>(panel, middle);
            Assert.NotSame(apart, inserted);
            Assert.Same(inserted, start.NextFlowControl);
            Assert.Same(end, inserted.NextFlowControl);
            // The drop splices the block in, so Start leads to it and it leads to End.
            Assert.True(inserted.IsConnected && end.IsConnected);
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);
            // Each test ends with a new project so that the next one starts from the same state.
            Project.New();
        });
    }

    /// <summary>
    /// Ctrl+Z pressed in the main window. Mono reads the held modifiers from its X keyboard state,
    /// so Ctrl is set there while the key goes down.
    /// </summary>
    private static void PressCtrlZ()
    {
        // Reaches into Mono's X11 backend: its static Keyboard field and that object's
        // key_state_table, indexed by virtual key code.
        var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
        var keyboard = xplat.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var keyStates = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
        // The high bit 0x80 marks the key as held down.
        keyStates[(int)Keys.ControlKey] = 0x80;
        // The finally clears Ctrl even if a handler throws, so later tests do not see it held.
        try { Raise(Ui.Main, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Z)); }
        finally { keyStates[(int)Keys.ControlKey] = 0; }
    }

    [Fact]
    public void CtrlZTakesBackTheLastChangeButNotWhileANameIsTyped()
    {
        Ui.Run(() =>
        {
            _ = Ui.Main;
            // Two variables are added and the project is saved before the block is dropped, so the
            // undo steps below have both kinds of change to take back.
            User.NewProject();
            var panel = Ui.Main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls;
            var add = Find<Button>(Ui.Main.CtnSrcVariables, "BtnAddSrcVariable");
            MouseClick(add);
            MouseClick(add);
            User.SaveAs(Path.Combine(User.NewFolder(), "Undone.GenIA"));
            DropBlock<SeqLogicWait>(panel, Aside(panel, 0));

            // The first undo removes only the dropped block; both variables remain.
            PressCtrlZ();
            Assert.Empty(Ui.Main.CtnSrcFlowcharts.CurrentFlowchart.PnlControls.Controls.OfType<SeqLogicWait>());
            Assert.Equal(2, SrcVariable.SrcVariables.Count);
            // The second undo removes the second variable, and the first stays in its default
            // container.
            PressCtrlZ();
            var variable = Assert.Single(SrcVariable.SrcVariables);
            Assert.Same(SrcVariable.DefaultParent, variable.Parent);
            // After an undo the project is back to Editing, which is why the save that follows
            // changes the status.
            Assert.Equal(Project.Status.Editing, Project.CurrentStatus);
            // The project keeps its file: Save writes it without asking for one.
            Assert.False(User.CancelFileDialogs(() => User.MainItem("StpBtnSaveProject").PerformClick()));
            Assert.Equal(Project.Status.Saved, Project.CurrentStatus);

            // Pressing the name edit button starts typing a name; Ctrl+Z then must leave the
            // variable list untouched.
            MouseClick(Find<Button>(variable, "BtnFriendlyNameEdit"));
            PressCtrlZ();
            Assert.Same(variable, Assert.Single(SrcVariable.SrcVariables));
            Project.New();
        });
    }

    [Fact]
    public void AMarkThatAGotoGoesToIsRemovedOrDeletedOnlyWhenTheUserSaysYes()
    {
        Ui.Run(() =>
        {
            var panel = NewFlowchart().PnlControls;
            var wait = DropBlock<SeqLogicWait>(panel, Aside(panel, 0));
            var gotoBlock = DropBlock<SeqLogicGoto>(panel, Aside(panel, 1));
            // The first click of BtnMark gives the wait block a mark, which the goto is then
            // pointed at.
            MouseClick(Find<Button>(wait, "BtnMark"));
            gotoBlock.GotoDestinationMark = wait.DestinationMark;
            var asked = new List<string>();

            // The next question is answered No, and its text is recorded in asked.
            Ui.AnswerGenie("BtnNo", asked.Add);
            // A second click asks to remove the mark; with No the goto still reaches the wait
            // block.
            MouseClick(Find<Button>(wait, "BtnMark"));
            Assert.Same(wait, gotoBlock.DestinationFlowControl);

            // Delete asks whether to delete the selection, then about the mark.
            User.Script(() => Ui.AnswerOpenGenie("BtnYes", asked.Add), () => Ui.AnswerOpenGenie("BtnNo", asked.Add));
            // Delete acts on the selection, so the block is selected before the key is pressed.
            wait.IsSelected = true;
            Raise(Ui.Main, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            // The No about the mark keeps the block on the panel even after the Yes to the
            // selection.
            Assert.Same(panel, wait.Parent);

            // The questions in the order they were asked: removing the mark, deleting the
            // selection, then deleting a block others refer to.
            Assert.Equal([MessageStrings.FlowControl_RemoveMark_ExistReferencesQuestion, MessageStrings.SrcFlowchart_DeleteSelectedProgControlsQuestion,
                MessageStrings.FlowControl_Delete_ExistReferencesQuestion], asked);
            Project.New();
        });
    }

    [Fact]
    public void FlowchartRunsToItsEndAndABlockWithErrorsIsRefusedWithItsMessage()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var wait = DropBlock<SeqLogicWait>(flowchart.PnlControls, Aside(flowchart.PnlControls, 0));
            Chain(flowchart.PnlControls, wait);
            var messages = new List<string>();

            // The first answer covers the run button's refusal, and the second the block's alert
            // button; both messages are collected in order.
            Ui.AnswerGenie("BtnContinue", messages.Add);
            Find<ToolStrip>(Ui.Main.CtnSrcFlowcharts, "StpFlowcharts").Items.Find("StpBtnRunFlowchart", true).Single().PerformClick();
            Ui.AnswerGenie("BtnContinue", messages.Add);
            MouseClick(wait.Controls["BtnAlert"]);
            Assert.Equal([MessageStrings.SrcFlowchart_HasErrors, MessageStrings.SeqLogicWait_PnlSeconds], messages);
            // The refused run must not leave a flowchart marked as running.
            Assert.False(SrcFlowchart.IsRunning);

            // Once the seconds input holds 0.3, the run must take at least 300 ms.
            Type(Input(wait, "PnlSeconds"), "0.3");
            var clock = Stopwatch.StartNew();
            Assert.True(Run(flowchart));
            Assert.True(clock.ElapsedMilliseconds >= 300);
            Assert.False(wait.HasErrors);
            Project.New();
        });
    }

    [Fact]
    public void SetInsideARepeatAddsUpOnEveryRound()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var panel = flowchart.PnlControls;
            var total = AddSource(Ui.Main.CtnSrcVariables, "BtnAddSrcVariable", SrcVariable.SrcVariables);
            Enter(total, "TxtValue", "1");
            var set = DropBlock<SeqLogicSet>(panel, Aside(panel, 0));
            var repeat = DropBlock<SeqLogicRepeat>(panel, Aside(panel, 1));
            var repeatEnd = Assert.Single(panel.Controls.OfType<SeqLogicRepeatEnd>());
            // The repeat sits on the main line; its loop body is set, which links on to the repeat
            // end added along with the repeat.
            Chain(panel, repeat);
            Link(repeat, "BtnRepeatFlow", set);
            Link(set, "BtnNextFlow", repeatEnd);
            Type(Input(repeat, "PnlTimes"), "3");
            DropSource(total, Input(set, "PnlVariable"));
            var add = DropOperand<OprMathAdd>(Input(set, "PnlValue"));
            DropSource(total, Input(add, "PnlLeftOperand"));
            Type(Input(add, "PnlRightOperand"), "2");

            // total starts at 1, and each of the 3 rounds sets total = total + 2: 1 → 3 → 5 → 7.
            Assert.True(Run(flowchart));

            Assert.Equal(7.0, total.Value);
            // Deleted, the repeated block hands the loop on to the block that followed it.
            set.Delete();
            // After the delete, the loop link of the repeat points at the repeat end, which lists
            // the repeat and not itself as a source.
            Assert.Same(repeatEnd, repeat.RepeatFlowControl);
            Assert.Contains(repeat, repeatEnd.SourceFlowControls);
            Assert.DoesNotContain(repeatEnd, repeatEnd.SourceFlowControls);
            Project.New();
        });
    }

    [Fact]
    public void DecideTakesTheTrueOrTheFalseFlow()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var panel = flowchart.PnlControls;
            var number = AddSource(Ui.Main.CtnSrcVariables, "BtnAddSrcVariable", SrcVariable.SrcVariables);
            var answer = AddSource(Ui.Main.CtnSrcVariables, "BtnAddSrcVariable", SrcVariable.SrcVariables);
            var decide = DropBlock<FlwDecide>(panel, Aside(panel, 0));
            var yes = DropBlock<SeqLogicSet>(panel, Aside(panel, 1));
            var no = DropBlock<SeqLogicSet>(panel, Aside(panel, 2));
            // Both branches end at End, so either outcome completes the run.
            Link(Start(panel), "BtnNextFlow", decide);
            Link(decide, "BtnTrueFlow", yes);
            Link(decide, "BtnFalseFlow", no);
            Link(yes, "BtnNextFlow", End(panel));
            Link(no, "BtnNextFlow", End(panel));
            var greater = DropOperand<OprRelationalGreater>(Input(decide, "PnlExpression"));
            DropSource(number, Input(greater, "PnlLeftOperand"));
            Type(Input(greater, "PnlRightOperand"), "5");
            foreach (var (set, text) in new[] { (yes, "yes"), (no, "no") })
            {
                DropSource(answer, Input(set, "PnlVariable"));
                Type(Input(set, "PnlValue"), text);
            }

            // 9 > 5 is true, so the true flow sets answer to "yes"; with 1 the false flow sets it
            // to "no".
            Enter(number, "TxtValue", "9");
            Assert.True(Run(flowchart));
            Assert.Equal("yes", answer.Value);

            Enter(number, "TxtValue", "1");
            Assert.True(Run(flowchart));
            Assert.Equal("no", answer.Value);
            Project.New();
        });
    }

    [Fact]
    public void PointBlockDrawsWithItsPencilAtItsPixelOfTheStage()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var stage = Ui.Main.MainStage;
            var pencil = AddSource(Ui.Main.CtnSrcPencils, "BtnAddSrcPencil", SrcPencil.SrcPencils);
            // A thick tip makes sure the pixel at the point's centre is painted.
            Find<NumericUpDown>(pencil, "NudTipThickness").Value = 6;
            var point = DropBlock<SeqGeometryPoint>(flowchart.PnlControls, Aside(flowchart.PnlControls, 0));
            Chain(flowchart.PnlControls, point);
            DropSource(pencil, Input(point, "PnlPencil"));
            Type(Input(point, "PnlX"), "2.5");
            Type(Input(point, "PnlY"), "1.5");
            int Pixel(float x, float y)
            {
                // The Cartesian point is mapped to canvas coordinates and rounded to a pixel of
                // the backdrop bitmap.
                var canvas = Point.Round(stage.CartesianToCanvas(new PointF(x, y)));
                return ((Bitmap)stage.BackdropImage).GetPixel(canvas.X, canvas.Y).ToArgb();
            }
            // The pixel must not have the tip colour before the run, so the check after the run
            // shows the block painted it.
            Assert.NotEqual(pencil.TipColor.ToArgb(), Pixel(2.5f, 1.5f));

            Assert.True(Run(flowchart));

            Assert.Equal(pencil.TipColor.ToArgb(), Pixel(2.5f, 1.5f));
            // The mirrored point (2.5, −1.5) stays unpainted, so the drawing landed only at the
            // given y.
            Assert.NotEqual(pencil.TipColor.ToArgb(), Pixel(2.5f, -1.5f));
            Project.New();
        });
    }

    [Fact]
    public void MoveForwardTakesTheAvatarItsStepsTheWayItFaces()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var avatar = AddSource(Ui.Main.CtnSrcAvatars, "BtnAddSrcAvatar", SrcActAvatar.SrcActAvatars);
            // At a rotation of 90, ten steps change only Y: X stays the same and Y grows by 10,
            // compared to 3 decimal places.
            Enter(avatar, "TxtStgRotationAngle", "90");
            var start = avatar.StgPosition;
            var move = DropBlock<SeqAvatarMove>(flowchart.PnlControls, Aside(flowchart.PnlControls, 0));
            Chain(flowchart.PnlControls, move);
            DropSource(avatar, Input(move, "PnlAvatar"));
            Type(Input(move, "PnlSteps"), "10");

            Assert.True(Run(flowchart));

            Assert.Equal(start.X, avatar.StgPosition.X, 3);
            Assert.Equal(start.Y + 10, avatar.StgPosition.Y, 3);
            // The position box must show the new Y, parsed with the current culture as the box
            // writes it.
            Assert.Equal(avatar.StgPosition.Y, float.Parse(Find<TextBox>(avatar, "TxtStgPositionY").Text, System.Globalization.CultureInfo.CurrentCulture), 3);
            Project.New();
        });
    }

    [Fact]
    public void ClickBlocksRunTheirFlowchartWhenTheNewAvatarOrObjectIsClickedOnTheStage()
    {
        Ui.Run(() =>
        {
            var main = NewFlowchart();
            var stage = Ui.Main.MainStage;
            var avatar = AddSource(Ui.Main.CtnSrcAvatars, "BtnAddSrcAvatar", SrcActAvatar.SrcActAvatars);
            var obj = AddSource(Ui.Main.CtnSrcObjects, "BtnAddSrcObject", SrcActObject.SrcActObjects);
            // The object at x = 20 and the avatar at its starting position are the two points
            // clicked below, at (0, 0) and (20, 0).
            Enter(obj, "TxtStgPositionX", "20");
            var clicks = AddSource(Ui.Main.CtnSrcVariables, "BtnAddSrcVariable", SrcVariable.SrcVariables);
            Enter(clicks, "TxtValue", "0");

            // The flowchart that a click runs adds one to the variable.
            User.Item(Find<ToolStrip>(Ui.Main.CtnSrcFlowcharts, "StpFlowcharts"), "StpBtnAddFlowchart").PerformClick();
            var onClick = Ui.Main.CtnSrcFlowcharts.CurrentFlowchart;
            var set = DropBlock<SeqLogicSet>(onClick.PnlControls, Aside(onClick.PnlControls, 0));
            Chain(onClick.PnlControls, set);
            DropSource(clicks, Input(set, "PnlVariable"));
            var add = DropOperand<OprMathAdd>(Input(set, "PnlValue"));
            DropSource(clicks, Input(add, "PnlLeftOperand"));
            Type(Input(add, "PnlRightOperand"), "1");

            var panel = main.PnlControls;
            var avatarClick = DropBlock<SeqAvatarClick>(panel, Aside(panel, 0));
            var objectClick = DropBlock<SeqObjectClick>(panel, Aside(panel, 1));
            var wait = DropBlock<SeqLogicWait>(panel, Aside(panel, 2));
            Chain(panel, avatarClick, objectClick, wait);
            DropSource(avatar, Input(avatarClick, "PnlActor"));
            DropSource(onClick, Input(avatarClick, "PnlFlowchart"));
            DropSource(obj, Input(objectClick, "PnlActor"));
            DropSource(onClick, Input(objectClick, "PnlFlowchart"));
            // The 3-second wait keeps the main run going while the clicks are made.
            Type(Input(wait, "PnlSeconds"), "3");

            // The run is started without waiting for it, so the test can click during it.
            var run = main.Run(stage);
            // The click blocks are armed at once; the run then waits.
            var armed = DateTime.Now.AddSeconds(0.5);
            // Pumping on wall-clock time for half a second gives the click blocks time to arm.
            Ui.PumpUntil(() => DateTime.Now > armed);
            foreach (var x in new[] { 0f, 20f })
            {
                var at = stage.CanvasToControl(stage.CartesianToCanvas(new PointF(x, 0)));
                Raise(Find<Control>(stage, "PnlCanvas"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            }

            Ui.PumpUntil(() => run.IsCompleted, 30);
            // Each click runs the click flowchart once, adding one: 0 → 1 → 2.
            Assert.Equal(2.0, clicks.Value);
            Project.New();
        });
    }

    [Fact]
    public void ObjectVisibleBlockHidesTheObjectOnTheStage()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var obj = AddSource(Ui.Main.CtnSrcObjects, "BtnAddSrcObject", SrcActObject.SrcActObjects);
            var visible = DropBlock<SeqObjectVisible>(flowchart.PnlControls, Aside(flowchart.PnlControls, 0));
            Chain(flowchart.PnlControls, visible);
            DropSource(obj, Input(visible, "PnlActor"));
            // Choosing Hide makes the block hide the actor; the actor is checked to be shown
            // beforehand.
            Find<RadioButton>(visible, "RdbHide").Checked = true;
            var actor = Ui.Main.MainStage.FindActor(obj);
            Assert.True(actor.IsShown);

            Assert.True(Run(flowchart));

            Assert.False(actor.IsShown);
            // The object's visible check box follows the stage after the run.
            Assert.False(Find<CheckBox>(obj, "ChkStgVisible").Checked);
            Project.New();
        });
    }

    [Fact]
    public void OperatorsAndFunctionsGiveTheirValuesAndAMissingOperandIsNamed()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var decide = DropBlock<FlwDecide>(flowchart.PnlControls, Aside(flowchart.PnlControls, 0));
            var input = Input(decide, "PnlExpression");
            var greater = DropOperand<OprRelationalGreater>(input);
            var add = DropOperand<OprMathAdd>(Input(greater, "PnlLeftOperand"));
            Type(Input(add, "PnlLeftOperand"), "2");
            string message = null;
            Ui.AnswerGenie("BtnContinue", m => message = m);
            // With only the left operand typed, the add block's alert names the missing operand.
            MouseClick(add.Controls["BtnAlert"]);
            Assert.Equal(MessageStrings.PanelOperand_Operand_IsMissing, message);

            Type(Input(add, "PnlRightOperand"), "3");
            var right = Type(Input(greater, "PnlRightOperand"), "4");
            // 2 + 3 = 5 and 5 > 4 give true; changing the right text to 6 makes it false without
            // another drop.
            Assert.Equal(5.0, add.GetValue());
            Assert.Equal(true, input.GetValue());
            right.Text = "6";
            Assert.Equal(false, input.GetValue());

            // Dropping into an input that already holds an operand replaces it; joining "2" and
            // "3" gives the string "23", not 5.
            var join = DropOperand<OprStringJoin>(input);
            Type(Input(join, "PnlLeftOperand"), "2");
            Type(Input(join, "PnlRightOperand"), "3");
            Assert.Equal("23", input.GetValue());

            var sine = DropOperand<FunTrigonometry>(input);
            Type(Input(sine, "PnlAngle"), "90");
            // The angle 90 giving 1.0 shows it is read in degrees.
            Assert.Equal(1.0, input.GetValue());
            Project.New();
        });
    }

    [Fact]
    public void SoundBlockPlaysTheSoundChosenInTheBrowserToItsEndAndMusicBlockLeavesItPlaying()
    {
        Ui.Run(() =>
        {
            var flowchart = NewFlowchart();
            var audio = SrcMedAudio.CreateInstanceFromFile(WriteWav(1));
            var sound = DropBlock<SeqSound>(flowchart.PnlControls, Aside(flowchart.PnlControls, 0));
            var music = DropBlock<SeqMusic>(flowchart.PnlControls, Aside(flowchart.PnlControls, 1));
            Chain(flowchart.PnlControls, sound, music);
            // The toolbox audio button opens the browser; it lists the project's audios, not the meows.
            List<MediaMiniature> listed = null;
            // Scripted for the dialog that the audio drop below opens. The step reports false
            // while no browser is open; otherwise it picks the first miniature and presses OK.
            User.Script(() =>
            {
                var browser = User.Open<FrmMediaBrowser>();
                if (browser == null)
                    return false;
                listed = Find<Control>(browser, "FlwMiniatures").Controls.OfType<MediaMiniature>().ToList();
                Raise(listed[0], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                User.Item(Find<ToolStrip>(browser, "ToolStripOKCancel"), "StpBtnOK").PerformClick();
                return true;
            });
            // The mirror dropped from the toolbox must point at the audio chosen in the browser.
            Assert.Same(audio, ((OpnMirror)DropOperand<MirMedAudio>(Input(sound, "PnlAudio"))).Source);
            // Only one miniature was listed, and it is the project's audio.
            Assert.Same(audio, Assert.Single(listed).CurrentSrcMedia);
            DropSource(audio, Input(music, "PnlAudio"));
            var clock = Stopwatch.StartNew();

            Assert.True(Run(flowchart));

            // The sound block waits for the one-second file to end, so the run takes at least 1000
            // ms.
            Assert.True(clock.ElapsedMilliseconds >= 1000);
            // The music block returns at once, so its playback is still going when the run is
            // over.
            Assert.Equal(SrcMedAudio.AudioStatuses.Playing, audio.Status);
            Project.New();
        });
    }
}
