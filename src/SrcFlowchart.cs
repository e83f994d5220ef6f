using System.ComponentModel;
using System.Reflection;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A flowchart of the project: the scrolling viewport (this control, shown in a tab of
/// ContainerSrcFlowcharts) around its canvas PnlControls, a GPanelFlowchart that holds the blocks
/// and draws their links. The flowchart's ScaleFactor is its zoom. It also runs its blocks: from
/// SeqStart it follows the links, awaiting each block's Run(stage), normally, step by step or
/// pausing at the blocks that have a stop, and shows the current block with a DebugCursor.
/// </summary>
public class SrcFlowchart : SourceControl
{
    #region Types

    public enum RunningStatus { Stopped, Running, Paused, Waiting }

    public enum FlowchartAlignments { Left, Center }

    /// <summary>
    /// Normal runs ignore stops; Debug pauses before every block that has a stop; Step pauses
    /// before every block.
    /// </summary>
    public enum RunModes { Normal, Debug, Step }

    /// <summary>
    /// A block that chooses which block runs after it (a decision, a repeat and its end, a goto)
    /// implements this. The run loop calls it after the block's Run, with what Run returned;
    /// returning null ends the flow as incomplete. Other sequential blocks go on to
    /// NextFlowControl, and a FlwDecide to its True or False link by the result of its Run.
    /// </summary>
    public interface IFlowRouter
    {
        FlowControl GetNextFlowControl(bool runResult);
    }

    /// <summary>
    /// One run started from the tool strip or a block's caller: every flowchart it calls shares
    /// its mode, its stop request and its pause.
    /// </summary>
    private sealed class RunSession
    {
        public SrcFlowchart Root;
        public Stage Stage;
        public RunModes Mode;
        public bool StopRequested;
        public bool IsPaused;
        public TaskCompletionSource<bool> Resume;
        public CancellationTokenSource Cancellation = new();
        public System.Diagnostics.Stopwatch SinceLastBreath = System.Diagnostics.Stopwatch.StartNew();
    }

    /// <summary>
    /// A block still running after this delay shows the waiting cursor (input, wait, messages).
    /// </summary>
    private const int WAITING_CURSOR_DELAY_MILLISECONDS = 250;

    /// <summary>
    /// How long blocks may follow one another before the run lets the window handle input.
    /// </summary>
    private const int BREATH_INTERVAL_MILLISECONDS = 40;

    #endregion

    #region Fields and properties

    private static RunSession _session;

    private DebugCursor _debugCursor;
    private bool _isMain;

    public static List<SrcFlowchart> SrcFlowcharts { get; } = [];

    /// <summary>
    /// The canvas with the blocks; this control scrolls around it.
    /// </summary>
    public GPanelFlowchart PnlControls { get; private set; }

    /// <summary>
    /// The main flowchart is the one "run main" and "step" start from; there is at most one.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsMain
    {
        get => _isMain;
        set
        {
            _isMain = value;
            GetContainer()?.UpdateFlowchartTab(this);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public RunningStatus Status { get; private set; } = RunningStatus.Stopped;

    /// <summary>
    /// True while any flowchart runs (a paused run included).
    /// </summary>
    public static bool IsRunning => _session != null;

    /// <summary>
    /// True while a run is paused, waiting for Step, Debug or Run to go on.
    /// </summary>
    public static bool IsPaused => _session?.IsPaused == true;

    /// <summary>
    /// Blocks that wait (a timer, an answer) should give up when a stop is requested; the token is
    /// cancelled then. Without a run it is never cancelled.
    /// </summary>
    public static CancellationToken RunCancellationToken => _session?.Cancellation.Token ?? CancellationToken.None;

    /// <summary>
    /// The flowchart the current run was started from, or null.
    /// </summary>
    public static SrcFlowchart RootRunningFlowchart => _session?.Root;

    #endregion

    #region Constructors

    public SrcFlowchart()
    {
        InitializeComponent();
        PnlControls = CreatePanel(1f);
    }

    public SrcFlowchart(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName, bool isMain)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        Name = name;
        PnlControls = CreatePanel(scaleFactor);
        _isMain = isMain;

        DoComplement();
    }

    public SrcFlowchart(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName, bool isMain)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        Name = name;
        PnlControls = CreatePanel(scaleFactor);
        _isMain = isMain;

        DoComplement();
    }

    /// <summary>
    /// The canvas is named, so a block's parent written as (flowchart name, "PnlControls") is
    /// found again when a project is loaded.
    /// </summary>
    private GPanelFlowchart CreatePanel(float scaleFactor)
    {
        var panel = new GPanelFlowchart(this, scaleFactor)
        {
            Name = "PnlControls",
            Location = Point.Empty,
            BackColor = SystemColors.Window,
            AllowDrop = true
        };
        panel.Parent = this;
        return panel;
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !SrcFlowcharts.Contains(this))
            SrcFlowcharts.Add(this);
    }

    /// <summary>
    /// A new flowchart in a tab page of the flowcharts container (or wherever parent is).
    /// </summary>
    public static SrcFlowchart CreateInstance(Control parent, string friendlyName, bool isMain, float scaleFactor = 1f)
    {
        var srcFlowchart = new SrcFlowchart(GetNewAutoName(), scaleFactor, Point.Empty, parent, EditModes.Full, false, friendlyName, isMain);
        srcFlowchart.DoVisuals();
        srcFlowchart.DoVisualsPost();

        return srcFlowchart;
    }

    #endregion

    #region Find and names

    public static SrcFlowchart Find(string name, bool friendlyName = false)
    {
        return friendlyName ? SrcFlowcharts.Find(x => x.FriendlyName == name) : SrcFlowcharts.Find(x => x.Name == name);
    }

    public static SrcFlowchart FindMain() => SrcFlowcharts.Find(x => x.IsMain);

    public static string GetNewAutoFriendlyName() => GetNewAutoFriendlyName(LabelStrings.SrcFlowchart_FriendlyNamePrefix, SrcFlowcharts);

    /// <summary>
    /// The Start block of this flowchart, or null.
    /// </summary>
    public SeqStart GetSeqStart() => PnlControls.Controls.OfType<SeqStart>().FirstOrDefault();

    private ContainerSrcFlowcharts GetContainer()
    {
        for (var control = Parent; control != null; control = control.Parent)
        {
            if (control is ContainerSrcFlowcharts container)
                return container;
        }

        return null;
    }

    #endregion

    #region Json

    /// <summary>
    /// What a flowchart keeps in a project file; its blocks are written by themselves.
    /// </summary>
    public sealed class Srl : SrlSource
    {
        public bool IsMain { get; set; }
    }

    public override string ToJson() => ToJson(new Srl { IsMain = IsMain });

    public static SrcFlowchart FromJson(string jsonString)
    {
        var srl = ReadSrl<Srl>(jsonString);
        return srl == null ? null : new SrcFlowchart(srl.Name, srl.ValidScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.FriendlyName, srl.IsMain);
    }

    /// <summary>
    /// Version 1 files keep flowcharts in the same form, so there is nothing to change.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    /// <summary>
    /// A loaded flowchart gets its tab back in the flowcharts container.
    /// </summary>
    public override void BindToParent()
    {
        if (Parent != null)
            return;

        Program.TheFrmMain?.CtnSrcFlowcharts?.AddSrcFlowchart(this);
    }

    /// <summary>
    /// After loading, every block is given its flowchart's zoom again and the canvas is sized to
    /// them.
    /// </summary>
    public static void DoScaleAll(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var srcFlowchart in SrcFlowcharts.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_DoingVisuals);

            srcFlowchart.PnlControls.DoScale(srcFlowchart.ScaleFactor);
            if (srcFlowchart.Parent != null)
                srcFlowchart.PnlControls.Maximize();
            item++;
        }
    }

    #endregion

    #region Mirrors

    /// <summary>
    /// Runs whenever the friendly name changes: mirrors and the tab show the new name.
    /// </summary>
    public override void UpdateMirrorsVisuals()
    {
        base.UpdateMirrorsVisuals();

        GetContainer()?.UpdateFlowchartTab(this);
    }

    #endregion

    #region Delete

    /// <summary>
    /// Deletes the flowchart's blocks with it; a run in it is stopped first.
    /// </summary>
    public override int Delete()
    {
        if (_session != null && (_session.Root == this || Status != RunningStatus.Stopped))
            StopWork();
        TerminateDebugCursor();

        int deleted = 0;
        if (!Project.IsClosing)
            deleted = PnlControls.DeleteChildren().children;

        SrcFlowcharts.Remove(this);

        return base.Delete() + deleted;
    }

    #endregion

    #region Visuals

    /// <summary>
    /// The viewport shows only the canvas: the picture, name box and buttons that every source has
    /// are taken off the screen (the tab shows the name; the container's tool strip edits it).
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();
        Controls.Remove(PicControl);
        Controls.Remove(BtnDelete);
        Controls.Remove(BtnAlert);
        Controls.Remove(BtnFriendlyNameEdit);
        Controls.Remove(TxtFriendlyName);
        AutoScroll = true;
        AutoScaleMode = AutoScaleMode.None;
        BackColor = SystemColors.Window;
        Dock = DockStyle.Fill;
        DoubleBuffered = true;
        Name = "SrcFlowchart";
        ResumeLayout(false);
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        BackColor = SystemColors.Window;
        PnlControls.BackColor = SystemColors.Window;
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        PnlControls.DoEditMode(_editMode);
        PnlControls.AllowDrop = _editMode >= EditModes.FlowChange;
    }

    /// <summary>
    /// The canvas is always larger than the viewport, so there is room to drop and scroll.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse || Parent == null)
            return;

        PnlControls.Maximize();
    }

    protected override void Maximize()
    {
        if (Parent != null)
            PnlControls.Maximize();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        if (_isReadyToUse && Parent != null && PnlControls != null)
            PnlControls.Maximize();
    }

    /// <summary>
    /// Nothing of the viewport itself has a text; a language switch reaches the containers from
    /// here, since every project has a flowchart and ProgControl.LocalizeAll reaches it.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        ContainerSourceControls.LocalizeAll();
    }

    /// <summary>
    /// Whether a point of the canvas lies in the part of it the viewport shows.
    /// </summary>
    public bool ContainsPoint(Point point)
    {
        var viewport = new Rectangle(-PnlControls.Left, -PnlControls.Top, ClientSize.Width, ClientSize.Height);
        return viewport.Contains(point);
    }

    /// <summary>
    /// Lays the blocks out again. Blocks measure only their visible children, so a block laid out
    /// while its flowchart's tab was hidden (a project being loaded, zoomed in another tab) comes
    /// out too small; the container calls this when the tab is shown.
    /// </summary>
    public void RefreshLayout()
    {
        if (Parent == null || !Visible)
            return;

        var form = SuspendDrawing();
        foreach (var progControl in PnlControls.Controls.OfType<ProgControl>())
            progControl.DoResize();
        PnlControls.Maximize();
        if (form != null)
            ResumeDrawing();
        PnlControls.Invalidate();
    }

    /// <summary>
    /// Selects the Start block and scrolls to it.
    /// </summary>
    public void SelectStart()
    {
        var seqStart = GetSeqStart();
        if (seqStart == null)
            return;

        PnlControls.UnselectAll(seqStart);
        seqStart.IsSelected = true;
        seqStart.ScrollIntoView();
    }

    #endregion

    #region Keys

    /// <summary>
    /// Keys for the flowchart: Delete deletes the selected blocks, Ctrl+Z undoes, Escape cancels the
    /// link being drawn. Returns true when the key was used here, so the main window does not pass
    /// it on. Keys typed into a text box are left alone, and a running flowchart is not edited.
    /// </summary>
    public bool ManageKeypress(Keys key, bool pressed)
    {
        if (!pressed || IsTyping())
            return false;

        switch (key)
        {
            case Keys.Delete:
            {
                if (IsRunning || !Project.IsReadyToInteract || !IsEditable || !PnlControls.HasSelectedProgControls)
                    return false;

                int before = PnlControls.Controls.OfType<ProgControl>().Count();
                PnlControls.DeleteSelectedProgControls();
                if (PnlControls.Controls.OfType<ProgControl>().Count() != before)
                {
                    PnlControls.PositionEndTerminator();
                    Project.SetEditing();
                }

                return true;
            }

            case Keys.Z:
            {
                // Ctrl+Z takes back the last change (Project.SaveStateForUndo's snapshots).
                if (Control.ModifierKeys != Keys.Control || IsRunning || !Project.IsReadyToInteract)
                    return false;

                Project.Undo();
                return true;
            }

            case Keys.Escape:
            {
                if (!PnlControls.IsEditingLink)
                    return false;

                PnlControls.CancelLinkEditing();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether the main window's focused control is one that takes typing (a block's input, a name
    /// box); the keys that reach here come from the main window.
    /// </summary>
    private static bool IsTyping()
    {
        Control control = Program.TheFrmMain?.ActiveControl;
        while (control is ContainerControl container && container.ActiveControl != null && container.ActiveControl != control)
            control = container.ActiveControl;

        return control is TextBoxBase { ReadOnly: false } or ComboBox or UpDownBase;
    }

    #endregion

    #region Run

    /// <summary>
    /// Runs this flowchart from its Start block, ignoring stops. Returns true when it reached its
    /// End block. While another run is paused, continues that run instead.
    /// </summary>
    public Task<bool> Run(Stage stage) => StartRun(stage, RunModes.Normal);

    /// <summary>
    /// Runs this flowchart pausing before each block that has a stop. While a run is paused,
    /// continues it until the next stop.
    /// </summary>
    public Task<bool> Debug(Stage stage) => StartRun(stage, RunModes.Debug);

    /// <summary>
    /// Starts a run that pauses before every block; while a run is paused, runs one more block.
    /// </summary>
    public Task<bool> Step(Stage stage) => StartRun(stage, RunModes.Step);

    private async Task<bool> StartRun(Stage stage, RunModes mode)
    {
        if (_session != null)
        {
            // A second press while paused goes on with the paused run in the chosen mode.
            if (_session.IsPaused)
                Continue(mode);
            return false;
        }

        if (!CheckCanRun(true))
            return false;

        var session = new RunSession { Root = this, Stage = stage, Mode = mode };
        _session = session;
        if (stage != null)
            stage.RunningFlowchart = this;

        // Every run starts from the variables' initial values.
        SrcVariable.ResetAllValues();
        GetContainer()?.ResetRunningButtons(true);

        bool completed = false;
        try
        {
            completed = await RunFlow(stage, false);
        }
        finally
        {
            EndSession(session);
        }

        try
        {
            stage?.ForcePaint();
        }
        catch (NotImplementedException)
        {
            // A stage that cannot repaint on demand repaints by itself.
        }

        return completed;
    }

    /// <summary>
    /// Runs this flowchart's blocks from Start to End inside the current run, for a block that
    /// calls another flowchart: it follows the run's mode and stops with it. With no run going
    /// on, it runs on its own without pauses. Returns true when End was reached.
    /// </summary>
    public async Task<bool> RunFlow(Stage stage) => _session == null ? await StartRun(stage, RunModes.Normal) : await RunFlow(stage, true);

    private async Task<bool> RunFlow(Stage stage, bool check)
    {
        if (check && !CheckCanRun(true, false))
            return false;

        var session = _session;
        FlowControl current = GetSeqStart();
        FlowControl last = current;

        try
        {
            while (current != null)
            {
                if (session.StopRequested)
                    return false;

                last = current;
                bool mustPause = session.Mode == RunModes.Step || (session.Mode == RunModes.Debug && current.HasStop);
                if (mustPause && !await PauseAt(current, session))
                    return false;

                SetStatus(RunningStatus.Running, current);

                var (ok, next) = await RunBlock(current, stage);
                if (!ok || session.StopRequested)
                    return false;

                // The End block ends the flow, whatever it links to.
                if (current is SeqEnd)
                    return true;

                if (next == null)
                {
                    GeneralHelper.AlertMessage(MessageStrings.SrcFlowchart_RunFlowchart_Incomplete);
                    current.Select();
                    current.ScrollIntoView();
                    return false;
                }

                current = next;

                // Lets the window paint and take clicks (Stop) between blocks, even in a loop of
                // blocks that finish at once: a posted continuation (Yield) goes before input, so
                // now and then the run waits a moment for real.
                if (session.SinceLastBreath.ElapsedMilliseconds >= BREATH_INTERVAL_MILLISECONDS)
                {
                    await Task.Delay(1);
                    session.SinceLastBreath.Restart();
                }
                else
                {
                    await Task.Yield();
                }
            }

            return false;
        }
        finally
        {
            SetStatus(RunningStatus.Stopped, last);
            TerminateDebugCursor();
        }
    }

    /// <summary>
    /// Runs one block and works out the next one. A FlwSequential runs through its own Run; any
    /// other block (a decision) through a public Run(Stage) returning Task&lt;bool&gt;.
    /// </summary>
    private async Task<(bool ok, FlowControl next)> RunBlock(FlowControl flowControl, Stage stage)
    {
        bool result;
        try
        {
            var task = flowControl is FlwSequential flwSequential ? flwSequential.Run(stage) : InvokeRun(flowControl, stage);
            if (task == null)
            {
                GeneralHelper.AlertMessage(MessageStrings.SrcFlowchart_RunFlowchart_Incomplete);
                return (false, null);
            }

            if (!task.IsCompleted && await Task.WhenAny(task, Task.Delay(WAITING_CURSOR_DELAY_MILLISECONDS)) != task)
                SetStatus(RunningStatus.Waiting, flowControl);

            result = await task;
        }
        catch (OperationCanceledException)
        {
            return (false, null);
        }
        catch (Exception ex)
        {
            flowControl.HasErrors = true;
            GeneralHelper.AlertMessage(ex.Message);
            return (false, null);
        }

        if (flowControl.HasErrors)
            return (false, null);

        switch (flowControl)
        {
            case IFlowRouter router:
                return (true, router.GetNextFlowControl(result));
            case FlwDecide flwDecide:
                return (true, result ? flwDecide.TrueFlowControl : flwDecide.FalseFlowControl);
            case FlwSequential flwSequential:
                // A sequential block reports a failure by returning false (FlwSequential.Run).
                return (result, result ? flwSequential.NextFlowControl : null);
            default:
                return (false, null);
        }
    }

    private static Task<bool> InvokeRun(FlowControl flowControl, Stage stage)
    {
        var method = flowControl.GetType().GetMethod("Run", BindingFlags.Public | BindingFlags.Instance, null, [typeof(Stage)], null);
        try
        {
            return method?.Invoke(flowControl, [stage]) as Task<bool>;
        }
        catch (TargetInvocationException ex) when (ex.InnerException != null)
        {
            throw ex.InnerException;
        }
    }

    /// <summary>
    /// Waits until Step, Debug or Run goes on (true) or Stop ends the run (false). The paused
    /// flowchart's tab is brought to the front, so the user sees where the run stands.
    /// </summary>
    private async Task<bool> PauseAt(FlowControl flowControl, RunSession session)
    {
        session.Resume = new TaskCompletionSource<bool>();
        session.IsPaused = true;
        GetContainer()?.SelectFlowchart(this);
        SetStatus(RunningStatus.Paused, flowControl);

        bool goOn = await session.Resume.Task;

        session.IsPaused = false;
        session.Resume = null;
        GetContainer()?.UpdateRunningButtons();

        return goOn && !session.StopRequested;
    }

    /// <summary>
    /// Goes on with a paused run: Step runs one more block, Debug runs to the next stop, Normal
    /// runs to the end.
    /// </summary>
    public static void Continue(RunModes mode)
    {
        var session = _session;
        if (session == null || !session.IsPaused)
            return;

        session.Mode = mode;
        session.Resume?.TrySetResult(true);
    }

    /// <summary>
    /// Checks the flowchart before a run: one with no blocks but its Start and End has nothing to
    /// run (a flowchart called by another may be empty), blocks with errors are refused (their
    /// alert button tells why), a Start block that leads nowhere or blocks left out of the flow
    /// make it incomplete.
    /// </summary>
    public bool CheckCanRun(bool showMessage, bool requireBlocks = true)
    {
        var seqStart = GetSeqStart();
        if (seqStart == null || (requireBlocks && !PnlControls.Controls.OfType<FlowControl>().Any(x => x is not (SeqStart or SeqEnd))))
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.SrcFlowchart_NoControlsToRun);
            return false;
        }

        FlowControl firstWithErrors = null;
        FlowControl firstDisconnected = null;
        foreach (var flowControl in PnlControls.Controls.OfType<FlowControl>())
        {
            flowControl.HasErrors = flowControl.CheckHasErrors();
            flowControl.IsConnected = flowControl.CheckIsConnected();
            if (flowControl.HasErrors)
                firstWithErrors ??= flowControl;
            if (!flowControl.IsConnected)
                firstDisconnected ??= flowControl;
        }

        string message = null;
        FlowControl culprit = null;
        if (firstWithErrors != null)
            (message, culprit) = (MessageStrings.SrcFlowchart_HasErrors, firstWithErrors);
        else if (seqStart.NextFlowControl == null)
            (message, culprit) = (MessageStrings.SrcFlowchart_StartTerminatorDisconnected, seqStart);
        else if (firstDisconnected != null)
            (message, culprit) = (MessageStrings.SrcFlowchart_RunFlowchart_Incomplete, firstDisconnected);

        if (message == null)
            return true;

        if (showMessage)
        {
            GetContainer()?.SelectFlowchart(this);
            culprit.Select();
            culprit.ScrollIntoView();
            GeneralHelper.AlertMessage(message);
        }

        return false;
    }

    /// <summary>
    /// Ends whatever runs: a run is asked to stop (the block that is running finishes or gives up
    /// through RunCancellationToken), a pause is released, and the flowchart's cursor and the run
    /// buttons are reset. Safe to call when nothing runs, e.g. after a single block's Run button.
    /// </summary>
    public void StopWork()
    {
        var session = _session;
        if (session != null)
        {
            session.StopRequested = true;
            session.Cancellation.Cancel();
            session.Resume?.TrySetResult(false);
        }

        foreach (var srcFlowchart in SrcFlowcharts)
        {
            if (session == null)
            {
                srcFlowchart.SetStatus(RunningStatus.Stopped, null);
                srcFlowchart.TerminateDebugCursor();
            }
        }

        if (session == null)
            GetContainer()?.ResetRunningButtons(false);
    }

    /// <summary>
    /// The stop button: besides ending the run, the sounds it started are silenced.
    /// </summary>
    public static void StopAll()
    {
        var root = _session?.Root ?? SrcFlowcharts.FirstOrDefault();
        root?.StopWork();
        SrcMedAudio.StopAll();
    }

    private void EndSession(RunSession session)
    {
        if (_session != session)
            return;

        _session = null;
        // Flowcharts the run started on the side (an avatar's click) end with it. The token
        // source is not disposed: blocks may still hold its token.
        session.StopRequested = true;
        session.Cancellation.Cancel();

        foreach (var srcFlowchart in SrcFlowcharts)
        {
            srcFlowchart.SetStatus(RunningStatus.Stopped, null);
            srcFlowchart.TerminateDebugCursor();
        }

        (GetContainer() ?? Program.TheFrmMain?.CtnSrcFlowcharts)?.ResetRunningButtons(false);
    }

    private void SetStatus(RunningStatus runningStatus, FlowControl flowControl)
    {
        Status = runningStatus;

        if (flowControl != null && flowControl.Parent != null && runningStatus != RunningStatus.Stopped)
        {
            _debugCursor ??= new DebugCursor(this);
            _debugCursor.PicCursor.DoScale(ScaleFactor);
            _debugCursor.SetCursor(flowControl, runningStatus);
            _debugCursor.PicCursor.BringToFront();
        }
        else
        {
            _debugCursor?.SetCursor(runningStatus);
        }

        GetContainer()?.UpdateRunningButtons();
    }

    private void TerminateDebugCursor()
    {
        if (_debugCursor == null)
            return;

        var picture = _debugCursor.PicCursor;
        _debugCursor.Terminate();
        picture.Dispose();
        _debugCursor = null;
        PnlControls.Invalidate();
    }

    #endregion
}
