using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;

namespace GenIA;

/// <summary>
/// The flowcharts area: one tab per SrcFlowchart and a tool strip to add, delete and rename
/// flowcharts, choose the main one, run, step, debug and stop them, zoom, align, collapse or expand
/// their blocks, move selected blocks to another flowchart, and add machine-learning contexts.
/// </summary>
public partial class ContainerSrcFlowcharts : ContainerSourceControls
{
    private const string MAIN_IMAGE_KEY = "Main";

    private static readonly float[] ZoomLevels = [0.5f, 0.75f, 1f, 1.25f, 1.5f, 2f];

    /// <summary>
    /// The flowchart of the selected tab, or null when there is none.
    /// </summary>
    public SrcFlowchart CurrentFlowchart => GetFlowchart(SelectedTabPage);

    /// <summary>
    /// The selected tab, or null; read through the index, since Mono's SelectedTab throws on an
    /// empty TabControl.
    /// </summary>
    private TabPage SelectedTabPage
    {
        get
        {
            int index = TabFlowcharts.SelectedIndex;
            return index >= 0 && index < TabFlowcharts.TabCount ? TabFlowcharts.TabPages[index] : null;
        }
    }

    public ContainerSrcFlowcharts()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;
        BackColor = ProgControl.UnselectedFlowControlBackColor;

        ImgFlowchartTabs.Images.Add(MAIN_IMAGE_KEY, SmallIcons.Main);

        foreach (var zoomLevel in ZoomLevels)
        {
            var item = new ToolStripMenuItem($"{zoomLevel * 100:0}%") { Tag = zoomLevel, Name = $"StpBtnZoom{zoomLevel * 100:0}" };
            item.Click += StpBtnZoomLevel_Click;
            StpBtnZoomFlowchart.DropDownItems.Add(item);
        }

        TabFlowcharts.MouseDoubleClick += TabFlowcharts_MouseDoubleClick;

        UpdateToolStrip();
    }

    #region Tabs

    private static SrcFlowchart GetFlowchart(TabPage tabPage) => tabPage?.Controls.OfType<SrcFlowchart>().FirstOrDefault();

    private IEnumerable<SrcFlowchart> GetFlowcharts()
    {
        foreach (TabPage tabPage in TabFlowcharts.TabPages)
        {
            var srcFlowchart = GetFlowchart(tabPage);
            if (srcFlowchart != null)
                yield return srcFlowchart;
        }
    }

    private TabPage AddTabPage()
    {
        var tabPage = new TabPage
        {
            Name = "TabFlowchart" + (TabFlowcharts.TabCount + 1),
            Padding = Padding.Empty,
            UseVisualStyleBackColor = true
        };
        TabFlowcharts.TabPages.Add(tabPage);
        TabFlowcharts.SelectedTab = tabPage;

        return tabPage;
    }

    /// <summary>
    /// A new flowchart in a new tab, with its Start and End blocks. While no flowchart is the main
    /// one, the new one is, named LabelStrings.SrcFlowchart_MainFriendlyName; others are named
    /// "Flowchart_n".
    /// </summary>
    public void AddSrcFlowchart()
    {
        bool isMain = SrcFlowchart.FindMain() == null;
        string friendlyName = isMain && SrcFlowchart.Find(LabelStrings.SrcFlowchart_MainFriendlyName, true) == null
            ? LabelStrings.SrcFlowchart_MainFriendlyName
            : SrcFlowchart.GetNewAutoFriendlyName();

        var tabPage = AddTabPage();
        var srcFlowchart = SrcFlowchart.CreateInstance(tabPage, friendlyName, isMain);
        // The terminators are centred in the viewport, so it must have its final size first.
        tabPage.PerformLayout();
        srcFlowchart.PnlControls.CreateStartEndTerminators();

        UpdateFlowchartTab(srcFlowchart);
        UpdateToolStrip();
    }

    /// <summary>
    /// Gives a flowchart read from a project file its tab.
    /// </summary>
    public void AddSrcFlowchart(SrcFlowchart srcFlowchart)
    {
        if (srcFlowchart.Parent is TabPage existing && TabFlowcharts.TabPages.Contains(existing))
            return;

        var tabPage = AddTabPage();
        srcFlowchart.Parent = tabPage;
        srcFlowchart.Dock = DockStyle.Fill;
        tabPage.PerformLayout();

        UpdateFlowchartTab(srcFlowchart);
        UpdateToolStrip();
    }

    /// <summary>
    /// Removes every tab. The flowcharts are only taken out of their tabs, not disposed with them,
    /// because the workspace deletes them itself afterwards.
    /// </summary>
    public void ClearFlowchartTabs()
    {
        foreach (var srcFlowchart in GetFlowcharts().ToList())
        {
            srcFlowchart.PnlControls.CancelLinkEditing();
            srcFlowchart.Parent = null;
        }

        var tabPages = TabFlowcharts.TabPages.Cast<TabPage>().ToList();
        TabFlowcharts.TabPages.Clear();
        foreach (var tabPage in tabPages)
            tabPage.Dispose();

        UpdateToolStrip();
    }

    /// <summary>
    /// Shows a flowchart's tab.
    /// </summary>
    public void SelectFlowchart(SrcFlowchart srcFlowchart)
    {
        if (srcFlowchart?.Parent is TabPage tabPage && TabFlowcharts.TabPages.Contains(tabPage) && SelectedTabPage != tabPage)
            TabFlowcharts.SelectedTab = tabPage;

        UpdateToolStrip();
    }

    /// <summary>
    /// Shows the main flowchart (or, with firstFlowchart, the first tab) and selects its Start
    /// block, as after opening a project or undoing.
    /// </summary>
    public void SelectStart(bool firstFlowchart = false)
    {
        var flowcharts = GetFlowcharts().ToList();
        if (flowcharts.Count == 0)
        {
            UpdateToolStrip();
            return;
        }

        var srcFlowchart = firstFlowchart ? flowcharts[0] : flowcharts.Find(x => x.IsMain) ?? flowcharts[0];
        SelectFlowchart(srcFlowchart);
        srcFlowchart.RefreshLayout();
        srcFlowchart.SelectStart();
    }

    /// <summary>
    /// The tab shows the flowchart's name, and the main one its mark.
    /// </summary>
    public void UpdateFlowchartTab(SrcFlowchart srcFlowchart)
    {
        if (srcFlowchart?.Parent is not TabPage tabPage)
            return;

        tabPage.Text = srcFlowchart.FriendlyName;
        tabPage.ImageKey = srcFlowchart.IsMain ? MAIN_IMAGE_KEY : string.Empty;

        if (srcFlowchart == CurrentFlowchart)
            UpdateToolStrip();
    }

    private void TabFlowcharts_SelectedIndexChanged(object sender, EventArgs e)
    {
        CurrentFlowchart?.RefreshLayout();
        UpdateToolStrip();
    }

    /// <summary>
    /// Leaving a flowchart ends its link drawing and keeps a name being typed.
    /// </summary>
    private void TabFlowcharts_Deselecting(object sender, TabControlCancelEventArgs e)
    {
        CommitFriendlyName();
        GetFlowchart(e.TabPage)?.PnlControls.CancelLinkEditing();
    }

    private void TabFlowcharts_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        StartFriendlyNameEdit();
    }

    /// <summary>
    /// The tool strip follows the current flowchart: its name, its zoom, and what can be done.
    /// </summary>
    private void UpdateToolStrip()
    {
        var srcFlowchart = CurrentFlowchart;

        StpLblFlowchart.Text = LabelStrings.ContainerSrcFlowcharts_StpLblFlowchart + " " + (srcFlowchart?.FriendlyName ?? string.Empty);

        float scaleFactor = srcFlowchart?.ScaleFactor ?? 1f;
        StpBtnZoomFlowchart.Text = $"{scaleFactor * 100:0}%";
        foreach (ToolStripItem item in StpBtnZoomFlowchart.DropDownItems)
        {
            if (item is ToolStripMenuItem menuItem && menuItem.Tag is float zoomLevel)
                menuItem.Checked = Math.Abs(zoomLevel - scaleFactor) < 0.001f;
        }

        UpdateRunningButtons();
    }

    /// <summary>
    /// The flowchart label shows the current flowchart's name after its localized text.
    /// </summary>
    public override void Localize()
    {
        base.Localize();
        UpdateToolStrip();
    }

    #endregion

    #region Running

    private static Stage MainStage => Program.TheFrmMain?.MainStage;

    /// <summary>
    /// running false: any run is stopped, and the buttons show that nothing runs (also used when
    /// the stage is docked or undocked). running true: the buttons show a run going on.
    /// </summary>
    public void ResetRunningButtons(bool running)
    {
        if (!running && SrcFlowchart.IsRunning)
            SrcFlowchart.RootRunningFlowchart?.StopWork();

        SetRunningButtons(running || SrcFlowchart.IsRunning);
    }

    /// <summary>
    /// Sets the buttons for the current state of the runs (running, paused or stopped).
    /// </summary>
    public void UpdateRunningButtons() => SetRunningButtons(SrcFlowchart.IsRunning);

    private void SetRunningButtons(bool running)
    {
        bool paused = running && SrcFlowchart.IsPaused;
        bool hasFlowchart = CurrentFlowchart != null;

        StpBtnRunFlowchart.Enabled = hasFlowchart && (!running || paused);
        StpBtnRunMainFlowchart.Enabled = !running && TabFlowcharts.TabCount > 0;
        StpBtnStepFlowchart.Enabled = (!running && TabFlowcharts.TabCount > 0) || paused;
        StpBtnDebugFlowchart.Enabled = hasFlowchart && (!running || paused);
        StpBtnStopFlowchart.Enabled = running;

        // A running flowchart is not edited under the run's feet.
        StpBtnAddFlowchart.Enabled = !running;
        StpBtnDeleteFlowchart.Enabled = !running && hasFlowchart;
        StpBtnEditFlowchartFriendlyName.Enabled = !running && hasFlowchart;
        StpBtnMainSelect.Enabled = !running && hasFlowchart;
        StpBtnMainCheck.Enabled = TabFlowcharts.TabCount > 0;
        StpBtnFlowchartEdits.Enabled = !running && hasFlowchart;
        StpBtnZoomFlowchart.Enabled = hasFlowchart;
    }

    private async void StpBtnRunFlowchart_Click(object sender, EventArgs e)
    {
        if (SrcFlowchart.IsPaused)
        {
            SrcFlowchart.Continue(SrcFlowchart.RunModes.Normal);
            return;
        }

        await RunSafely(CurrentFlowchart, SrcFlowchart.RunModes.Normal);
    }

    private async void StpBtnRunMainFlowchart_Click(object sender, EventArgs e)
    {
        await RunSafely(GetMainOrAlert(), SrcFlowchart.RunModes.Normal);
    }

    /// <summary>
    /// Starts the main flowchart step by step, or runs one more block of a paused run.
    /// </summary>
    private async void StpBtnStepFlowchart_Click(object sender, EventArgs e)
    {
        if (SrcFlowchart.IsPaused)
        {
            SrcFlowchart.Continue(SrcFlowchart.RunModes.Step);
            return;
        }

        await RunSafely(GetMainOrAlert(), SrcFlowchart.RunModes.Step);
    }

    /// <summary>
    /// Runs the current flowchart pausing at the blocks that have a stop, or goes on to the next
    /// stop of a paused run.
    /// </summary>
    private async void StpBtnDebugFlowchart_Click(object sender, EventArgs e)
    {
        if (SrcFlowchart.IsPaused)
        {
            SrcFlowchart.Continue(SrcFlowchart.RunModes.Debug);
            return;
        }

        await RunSafely(CurrentFlowchart, SrcFlowchart.RunModes.Debug);
    }

    private void StpBtnStopFlowchart_Click(object sender, EventArgs e)
    {
        SrcFlowchart.StopAll();
    }

    private SrcFlowchart GetMainOrAlert()
    {
        var main = GetFlowcharts().FirstOrDefault(x => x.IsMain);
        if (main == null)
            GeneralHelper.AlertMessage(MessageStrings.SrcFlowchart_NoMain);

        return main;
    }

    /// <summary>
    /// A failure inside a run is reported, not left to end the program (these are event handlers).
    /// </summary>
    private async Task RunSafely(SrcFlowchart srcFlowchart, SrcFlowchart.RunModes mode)
    {
        if (srcFlowchart == null || SrcFlowchart.IsRunning)
            return;

        CommitFriendlyName();
        SelectFlowchart(srcFlowchart);
        srcFlowchart.PnlControls.CancelLinkEditing();

        try
        {
            switch (mode)
            {
                case SrcFlowchart.RunModes.Step: await srcFlowchart.Step(MainStage); break;
                case SrcFlowchart.RunModes.Debug: await srcFlowchart.Debug(MainStage); break;
                default: await srcFlowchart.Run(MainStage); break;
            }
        }
        catch (Exception ex)
        {
            GeneralHelper.AlertMessage(ex.Message);
        }
    }

    #endregion

    #region Flowcharts

    private void StpBtnAddFlowchart_Click(object sender, EventArgs e)
    {
        CommitFriendlyName();
        Project.SaveStateForUndo();
        WhileNotDrawn(this, false, AddSrcFlowchart);
        Project.SetEditing();
    }

    /// <summary>
    /// Deletes the current flowchart with its blocks, after asking (the main one asks its own
    /// question); when blocks call it, their mirrors of it go too, after asking again.
    /// </summary>
    private void StpBtnDeleteFlowchart_Click(object sender, EventArgs e)
    {
        var srcFlowchart = CurrentFlowchart;
        if (srcFlowchart == null)
            return;

        string question = srcFlowchart.IsMain ? MessageStrings.SrcFlowchart_DeleteMainFlowchartQuestion : MessageStrings.SrcFlowchart_DeleteCurrentFlowchartQuestion;
        if (FrmGenie.Show(question, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        // Blocks that call this flowchart lose it too.
        if (srcFlowchart.HasMirrors() && FrmGenie.Show(MessageStrings.SourceControl_DeleteMirrorsQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        Project.SaveStateForUndo();
        WhileNotDrawn(this, true, () =>
        {
            var tabPage = srcFlowchart.Parent as TabPage;
            srcFlowchart.Delete();
            srcFlowchart.DeletePost();
            if (tabPage != null)
            {
                TabFlowcharts.TabPages.Remove(tabPage);
                tabPage.Dispose();
            }
        });

        UpdateToolStrip();
        Project.SetEditing();
    }

    private void StpBtnEditFlowchartFriendlyName_Click(object sender, EventArgs e)
    {
        StartFriendlyNameEdit();
    }

    /// <summary>
    /// The name is typed in a box laid over the flowchart's tab.
    /// </summary>
    private void StartFriendlyNameEdit()
    {
        var srcFlowchart = CurrentFlowchart;
        if (srcFlowchart == null || SrcFlowchart.IsRunning || !Project.IsReadyToInteract)
            return;

        var tabRectangle = TabFlowcharts.GetTabRect(TabFlowcharts.SelectedIndex);
        TxtFlowchartFriendlyName.Text = srcFlowchart.FriendlyName;
        TxtFlowchartFriendlyName.Location = new Point(TabFlowcharts.Left + tabRectangle.Left, TabFlowcharts.Top + tabRectangle.Top);
        TxtFlowchartFriendlyName.Width = Math.Max(tabRectangle.Width, 140);
        TxtFlowchartFriendlyName.Visible = true;
        TxtFlowchartFriendlyName.BringToFront();
        TxtFlowchartFriendlyName.Focus();
        TxtFlowchartFriendlyName.SelectAll();
    }

    private void TxtFlowchartFriendlyName_KeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Enter:
                e.SuppressKeyPress = true;
                CommitFriendlyName();
                break;
            case Keys.Escape:
                e.SuppressKeyPress = true;
                TxtFlowchartFriendlyName.Visible = false;
                break;
        }
    }

    private void TxtFlowchartFriendlyName_Leave(object sender, EventArgs e)
    {
        CommitFriendlyName();
    }

    /// <summary>
    /// Keeps the typed name when it is valid and no other flowchart has it; otherwise says why and
    /// keeps the old one.
    /// </summary>
    private void CommitFriendlyName()
    {
        if (!TxtFlowchartFriendlyName.Visible)
            return;

        TxtFlowchartFriendlyName.Visible = false;

        var srcFlowchart = CurrentFlowchart;
        string newName = TxtFlowchartFriendlyName.Text.Trim();
        if (srcFlowchart == null || newName == srcFlowchart.FriendlyName)
            return;

        string problem = null;
        if (!newName.IsValidString())
            problem = MessageStrings.Flowchart_FriendlyName_Invalid;
        else if (SrcFlowchart.SrcFlowcharts.Exists(x => x != srcFlowchart && x.FriendlyName == newName))
            problem = MessageStrings.Flowchart_FriendlyName_Duplicate;

        if (problem != null)
        {
            GeneralHelper.AlertMessage(problem);
            return;
        }

        Project.SaveStateForUndo();
        srcFlowchart.FriendlyName = newName;
        UpdateToolStrip();
        Project.SetEditing();
    }

    private void StpBtnMainSelect_Click(object sender, EventArgs e)
    {
        var srcFlowchart = CurrentFlowchart;
        if (srcFlowchart == null || srcFlowchart.IsMain)
            return;

        if (FrmGenie.Show(MessageStrings.SrcFlowchart_SetMainQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        Project.SaveStateForUndo();
        foreach (var other in SrcFlowchart.SrcFlowcharts.Where(x => x.IsMain).ToList())
            other.IsMain = false;
        srcFlowchart.IsMain = true;
        Project.SetEditing();
    }

    private void StpBtnMainCheck_Click(object sender, EventArgs e)
    {
        var main = GetMainOrAlert();
        if (main != null)
            SelectFlowchart(main);
    }

    private void StpBtnMLAddContext_Click(object sender, EventArgs e)
    {
        // The dialog checks the name; the context is made and kept on disk once it is accepted.
        using var frmMLAddContext = new FrmMLAddContext();
        if (frmMLAddContext.ShowDialog() == DialogResult.OK)
            ML.LearningObjectContext.Create(frmMLAddContext.NewFriendlyName);
    }

    #endregion

    /// <summary>
    /// Makes a change while drawing of the control it changes is suspended, so it is drawn once,
    /// changed; with showWait the wait cursor is on meanwhile.
    /// </summary>
    private void WhileNotDrawn(Control changed, bool showWait, Action change)
    {
        if (showWait)
            CursorsHelper.SetWait(true, this);
        var form = LayoutHelper.SuspendDrawing(changed);

        change();

        if (form != null)
            LayoutHelper.ResumeDrawing(changed);
        if (showWait)
            CursorsHelper.SetWait(false, this);
    }

    #region Zoom and layout

    private void StpBtnZoomLevel_Click(object sender, EventArgs e)
    {
        var srcFlowchart = CurrentFlowchart;
        if (srcFlowchart == null || ((ToolStripItem)sender).Tag is not float zoomLevel)
            return;

        // The flowchart's zoom scales its canvas, and the canvas every block on it.
        WhileNotDrawn(srcFlowchart, true, () => srcFlowchart.ScaleFactor = zoomLevel);

        srcFlowchart.PnlControls.Invalidate();
        UpdateToolStrip();
    }

    /// <summary>
    /// The list of flowcharts that selected blocks can move to is made when the menu opens.
    /// </summary>
    private void StpBtnFlowchartEdits_DropDownOpening(object sender, EventArgs e)
    {
        foreach (ToolStripItem item in StpBtnTransportFlowControls.DropDownItems)
            item.Click -= StpBtnTransportTarget_Click;
        StpBtnTransportFlowControls.DropDownItems.Clear();

        foreach (var target in GetFlowcharts().Where(x => x != CurrentFlowchart))
        {
            var item = new ToolStripMenuItem(target.FriendlyName, target.IsMain ? SmallIcons.Main : SmallIcons.Flowchart) { Tag = target };
            item.Click += StpBtnTransportTarget_Click;
            StpBtnTransportFlowControls.DropDownItems.Add(item);
        }

        StpBtnTransportFlowControls.Enabled = StpBtnTransportFlowControls.DropDownItems.Count > 0;
    }

    private void StpBtnAlignFlowchartLeft_Click(object sender, EventArgs e)
    {
        AlignFlowchart(SrcFlowchart.FlowchartAlignments.Left);
    }

    private void StpBtnAlignFlowchartCenter_Click(object sender, EventArgs e)
    {
        AlignFlowchart(SrcFlowchart.FlowchartAlignments.Center);
    }

    private void AlignFlowchart(SrcFlowchart.FlowchartAlignments alignment)
    {
        var srcFlowchart = CurrentFlowchart;
        if (srcFlowchart == null || !srcFlowchart.PnlControls.Controls.OfType<ProgControl>().Any())
            return;

        Project.SaveStateForUndo();
        srcFlowchart.PnlControls.AlignControls(alignment);
        srcFlowchart.PnlControls.Invalidate();
        Project.SetEditing();
    }

    private void StpBtnAutoAlignFlowControls_Click(object sender, EventArgs e)
    {
        var srcFlowchart = CurrentFlowchart;
        var seqStart = srcFlowchart?.GetSeqStart();
        if (seqStart == null)
            return;

        if (FrmGenie.Show(MessageStrings.ContainerSrcFlowcharts_AutoAlignFlowchartQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        Project.SaveStateForUndo();
        WhileNotDrawn(srcFlowchart, false, () => srcFlowchart.PnlControls.PerformAutoAlignFlowControls(seqStart));
        srcFlowchart.PnlControls.Invalidate();
        Project.SetEditing();
    }

    private void StpBtnCollapseFlowControls_Click(object sender, EventArgs e)
    {
        CollapseOrExpand(true);
    }

    private void StpBtnExpandFlowControls_Click(object sender, EventArgs e)
    {
        CollapseOrExpand(false);
    }

    private void CollapseOrExpand(bool collapse)
    {
        var srcFlowchart = CurrentFlowchart;
        if (srcFlowchart == null || !srcFlowchart.PnlControls.Controls.OfType<FlowControl>().Any())
            return;

        string question = collapse ? MessageStrings.SrcFlowchart_CollapseFlowControlsQuestion : MessageStrings.SrcFlowchart_ExpandFlowControlsQuestion;
        if (FrmGenie.Show(question, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        Project.SaveStateForUndo();
        WhileNotDrawn(srcFlowchart, true, () =>
        {
            if (collapse)
                srcFlowchart.PnlControls.CollapseFlowControls();
            else
                srcFlowchart.PnlControls.ExpandFlowControls();
            srcFlowchart.PnlControls.Maximize();
        });

        srcFlowchart.PnlControls.Invalidate();
        Project.SetEditing();
    }

    #endregion

    #region Transport

    private void StpBtnTransportTarget_Click(object sender, EventArgs e)
    {
        if (((ToolStripItem)sender).Tag is SrcFlowchart target)
            TransportSelectedFlowControls(CurrentFlowchart, target);
    }

    /// <summary>
    /// Moves the selected blocks (with their inputs) to another flowchart. Links between the moved
    /// blocks stay; links between a moved block and one that stays are cut. Start and End blocks
    /// never move.
    /// </summary>
    private void TransportSelectedFlowControls(SrcFlowchart source, SrcFlowchart target)
    {
        if (source == null || target == null || source == target)
            return;

        var selected = source.PnlControls.Controls.OfType<ProgControl>().Where(x => x.IsSelected).ToList();
        bool hasTerminators = selected.Exists(x => x is SeqStart or SeqEnd);
        var moving = selected.Where(x => x is not (SeqStart or SeqEnd)).ToList();

        if (moving.Count == 0)
        {
            GeneralHelper.AlertMessage(hasTerminators ? MessageStrings.SrcFlowchart_TransportStartEndTerminatorsNotAllowed : MessageStrings.SrcFlowchart_NoSelectedControls);
            return;
        }

        Project.SaveStateForUndo();
        CursorsHelper.SetWait(true, this);

        var movingFlowControls = moving.OfType<FlowControl>().ToList();
        foreach (var flowControl in source.PnlControls.Controls.OfType<FlowControl>().ToList())
        {
            bool isMoving = movingFlowControls.Contains(flowControl);
            foreach (var linked in GetLinkTargets(flowControl))
            {
                if (movingFlowControls.Contains(linked) != isMoving)
                    CutLink(flowControl, linked);
            }
        }

        foreach (var progControl in moving)
        {
            progControl.IsSelected = false;
            progControl.Parent = target.PnlControls;
            if (Math.Abs(progControl.ScaleFactor - target.ScaleFactor) > 0.001f)
            {
                progControl.ScaleFactor = target.ScaleFactor;
                progControl.DoResize();
            }
            progControl.BringToFront();
        }

        foreach (var flowControl in source.PnlControls.Controls.OfType<FlowControl>().Concat(target.PnlControls.Controls.OfType<FlowControl>()))
        {
            flowControl.RebuildSourceFlowControls();
            flowControl.IsConnected = flowControl.CheckIsConnected();
        }

        source.PnlControls.Maximize();
        target.PnlControls.Maximize();
        source.PnlControls.Invalidate();
        target.PnlControls.Invalidate();
        CursorsHelper.SetWait(false, this);

        Project.SetEditing();

        if (hasTerminators)
            GeneralHelper.AlertMessage(MessageStrings.SrcFlowchart_TransportStartEndTerminatorsNotAllowed);
    }

    private static List<FlowControl> GetLinkTargets(FlowControl flowControl)
    {
        var targets = new List<FlowControl>();
        switch (flowControl)
        {
            case SeqLogicRepeat seqLogicRepeat:
                targets.Add(seqLogicRepeat.NextFlowControl);
                targets.Add(seqLogicRepeat.RepeatFlowControl);
                break;
            case FlwSequential flwSequential:
                targets.Add(flwSequential.NextFlowControl);
                break;
            case FlwDecide flwDecide:
                targets.Add(flwDecide.TrueFlowControl);
                targets.Add(flwDecide.FalseFlowControl);
                break;
        }

        targets.RemoveAll(x => x == null);
        return targets;
    }

    private static void CutLink(FlowControl source, FlowControl target)
    {
        if (source is FlwSequential flwSequential && flwSequential.NextFlowControl == target)
            flwSequential.NextFlowControl = null;
        if (source is SeqLogicRepeat seqLogicRepeat && seqLogicRepeat.RepeatFlowControl == target)
            seqLogicRepeat.RepeatFlowControl = null;
        if (source is FlwDecide flwDecide)
        {
            if (flwDecide.TrueFlowControl == target)
                flwDecide.TrueFlowControl = null;
            if (flwDecide.FalseFlowControl == target)
                flwDecide.FalseFlowControl = null;
        }

        target.RemoveSourceFlowControl(source);
    }

    #endregion
}
