using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A block of a flowchart: it has a picture, can be expanded to show its inputs or collapsed, can
/// carry a destination mark for Goto and a stop for step-by-step runs, and knows the blocks that
/// link to it (SourceFlowControls). Its own links are kept by FlwSequential and FlwDecide.
/// </summary>
public class FlowControl : ProgControl
{
    public enum FlowDirections { None, Next, Repeat, RepeatBack, True, False }

    protected GButtonSmall BtnStop;
    protected GButtonSmall BtnMark;
    protected GButtonSmall BtnExpandCollapse;

    private bool _hasStop;

    public static List<FlowControl> FlowControls { get; } = [];

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Expanded { get; set; } = true;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DestinationMark { get; set; }

    /// <summary>
    /// A step-by-step run pauses before a block that has a stop.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasStop
    {
        get => _hasStop;
        set
        {
            _hasStop = value;
            BtnStop.Setup(_scaleFactor, value ? SmallIcons.StopEnabled : SmallIcons.StopDisabled);
            BtnStop.DoScale(_scaleFactor);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<FlowControl> SourceFlowControls { get; } = [];

    public bool IsRebuildingSourceFlow { get; private set; }

    /// <summary>
    /// The flowchart whose panel holds this block, or null.
    /// </summary>
    public SrcFlowchart Flowchart => (Parent as GPanelFlowchart)?.Flowchart;

    public SizeF CurrentMinimumSize => Expanded ? GetExpandedMaximumSize() : GetCollapsedMaximumSize();

    #region Constructors

    public FlowControl()
    {
        InitializeComponent();
    }

    public FlowControl(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, string destinationMark)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Expanded = expanded;
        DestinationMark = destinationMark;
    }

    public FlowControl(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded, string destinationMark)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Expanded = expanded;
        DestinationMark = destinationMark;
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !FlowControls.Contains(this))
            FlowControls.Add(this);

        BtnExpandCollapse.MouseClick += BtnExpandCollapse_MouseClick;
        BtnStop.MouseClick += BtnStop_MouseClick;
        BtnMark.MouseClick += BtnMark_MouseClick;
    }

    #endregion

    #region Find and lists

    public static FlowControl Find(string name)
    {
        return name == null ? null : FlowControls.Find(x => x.Name == name);
    }

    /// <summary>
    /// Whether a Goto block of this flowchart goes to this block's mark.
    /// </summary>
    public bool HasMarkReferences => DestinationMark != null && FlowControls.Exists(x => x is SeqLogicGoto seqLogicGoto && seqLogicGoto.DestinationFlowControl == this);

    public override int Delete()
    {
        FlowControls.Remove(this);

        return base.Delete();
    }

    #endregion

    #region Links

    /// <summary>
    /// The blocks this one links to.
    /// </summary>
    private List<FlowControl> GetTargetFlowControls()
    {
        var targets = new List<FlowControl>();
        if (this is FlwSequential flwSequential)
        {
            targets.Add(flwSequential.NextFlowControl);
            if (flwSequential is SeqLogicRepeat repeat)
                targets.Add(repeat.RepeatFlowControl);
        }
        else if (this is FlwDecide flwDecide)
        {
            targets.Add(flwDecide.TrueFlowControl);
            targets.Add(flwDecide.FalseFlowControl);
        }

        targets.RemoveAll(x => x == null);
        return targets;
    }

    public void AddSourceFlowControl(FlowControl sourceFlowControl)
    {
        if (sourceFlowControl != null && !SourceFlowControls.Contains(sourceFlowControl))
            SourceFlowControls.Add(sourceFlowControl);
    }

    public void RemoveSourceFlowControl(FlowControl sourceFlowControl)
    {
        SourceFlowControls.Remove(sourceFlowControl);
    }

    /// <summary>
    /// Every block that links here, found again from the links themselves.
    /// </summary>
    public void RebuildSourceFlowControls()
    {
        IsRebuildingSourceFlow = true;
        SourceFlowControls.Clear();
        foreach (var flowControl in FlowControls)
        {
            if (flowControl.GetTargetFlowControls().Contains(this))
                AddSourceFlowControl(flowControl);
        }

        IsRebuildingSourceFlow = false;
    }

    public static void RebuildAllSourceFlowControls(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var flowControl in FlowControls)
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_LinkingObjects);
            flowControl.RebuildSourceFlowControls();
            item++;
        }
    }

    /// <summary>
    /// A block with neither incoming nor outgoing links.
    /// </summary>
    public bool IsOrphan()
    {
        return SourceFlowControls.Count == 0 && GetTargetFlowControls().Count == 0;
    }

    /// <summary>
    /// Where a link that points here goes when this block leaves the chain: its first target, or
    /// the block itself when it has none.
    /// </summary>
    public FlowControl GetBypassTarget()
    {
        return GetTargetFlowControls().FirstOrDefault() ?? this;
    }

    /// <summary>
    /// Every block that links here is relinked past this one.
    /// </summary>
    public void UnlinkFromFlow()
    {
        foreach (var source in SourceFlowControls.ToList())
            source.Bypass(this);
    }

    /// <summary>
    /// A start block is connected by itself; any other needs a block that links to it.
    /// </summary>
    public override bool CheckIsConnected()
    {
        return this is SeqStart || SourceFlowControls.Count > 0;
    }

    /// <summary>
    /// Starts drawing a link from this block's direction button, or cancels the one being drawn.
    /// </summary>
    public void LinkToTarget(FlowDirections flowDirection)
    {
        if (Parent is not GPanelFlowchart flowchartPanel)
            return;

        if (flowchartPanel.IsEditingLink)
        {
            flowchartPanel.CancelLinkEditing();
            return;
        }

        FlowControl previousTarget = flowDirection switch
        {
            FlowDirections.Next => (this as FlwSequential)?.NextFlowControl,
            FlowDirections.Repeat => (this as SeqLogicRepeat)?.RepeatFlowControl,
            FlowDirections.True => (this as FlwDecide)?.TrueFlowControl,
            FlowDirections.False => (this as FlwDecide)?.FalseFlowControl,
            _ => null
        };

        flowchartPanel.StartLinking(flowDirection, this, previousTarget);
        EnableAllFlowControlsButtonsAndPanels(false);
        EnableDirectionButton(flowDirection, true);
        SetDirectionButtonAppearance(flowDirection, true);
        PicControl.Enabled = false;
    }

    /// <summary>
    /// While a link is drawn, every block's direction buttons are off, so only a picture can be
    /// clicked as the target.
    /// </summary>
    public static void EnableAllFlowControlsButtonsAndPanels(bool enable)
    {
        foreach (var flowControl in FlowControls)
        {
            foreach (var direction in new[] { FlowDirections.Next, FlowDirections.Repeat, FlowDirections.True, FlowDirections.False })
                flowControl.EnableDirectionButton(direction, enable && flowControl._editMode >= EditModes.FlowChange);
        }
    }

    public virtual void Bypass(FlowControl bypassFlowControl) { }

    public virtual void EnableDirectionButton(FlowDirections flowDirection, bool enable) { }

    public virtual Point GetDirectionButtonLocation(FlowDirections flowDirection) => new(PicControl.Left, PicControl.Bottom);

    public virtual void PlaceDirectionButton() { }

    public virtual void RemoveSourceAndTargetReferences()
    {
        UnlinkFromFlow();
        SourceFlowControls.Clear();
    }

    public virtual void SetDirectionButtonAppearance(FlowDirections flowDirection, bool linkEditing) { }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        if (PicControl.BackgroundImage == null && LargeIcons.ResourceManager.GetObject(GetType().Name, LargeIcons.Culture) is Image image)
            PicControl.BackgroundImage = image;

        BtnExpandCollapse.Setup(_scaleFactor, Expanded ? SmallIcons.Collapse : SmallIcons.Expand);
        BtnMark.Setup(_scaleFactor, DestinationMark == null ? SmallIcons.MarkDisabled : SmallIcons.MarkEnabled);
        BtnStop.Setup(_scaleFactor, HasStop ? SmallIcons.StopEnabled : SmallIcons.StopDisabled);
        BackColor = UnselectedFlowControlBackColor;
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.CreateTooltip(typeof(FlowControl).Name, BtnStop);
        TooltipHelper.CreateTooltip(typeof(FlowControl).Name, BtnMark);
        TooltipHelper.CreateTooltip(typeof(FlowControl).Name, BtnExpandCollapse);
    }

    /// <summary>
    /// The mark, stop and expand buttons stand in a column left of the picture; the inputs of an
    /// expanded block stand right of it.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        BtnMark.Location = new Point(Spc, Spc);
        BtnStop.Location = new Point(Spc, BtnMark.Bottom + Spc / 2);
        PicControl.Location = new Point(BtnMark.Right + Spc, Spc);
        BtnExpandCollapse.Location = new Point(Spc, Math.Max(PicControl.Bottom, BtnStop.Bottom + (int)(ControlsSizeSmall.Height * _scaleFactor) + Spc) + Spc / 2);

        foreach (Control control in Controls)
        {
            if (IsContent(control))
                control.Visible = Expanded;
        }

        _controlsEdge = Point.Empty;
        foreach (Control control in Controls)
        {
            if (GeneralHelper.IsSetVisible(control) && control != BtnDelete && control != BtnAlert)
            {
                _controlsEdge.X = Math.Max(_controlsEdge.X, control.Right);
                _controlsEdge.Y = Math.Max(_controlsEdge.Y, control.Bottom);
            }
        }

        PlaceDirectionButton();
        PositionDeleteAlertButtons();

        if (Expanded)
            Maximize();
        else
            Minimize();
    }

    /// <summary>
    /// Inputs and labels of an expanded block: everything but the buttons and the picture.
    /// </summary>
    private bool IsContent(Control control)
    {
        return control is not GButton && control != PicControl;
    }

    protected virtual Size GetCollapsedMaximumSize()
    {
        return new Size(BtnDelete.Right + Spc, BtnExpandCollapse.Bottom + Spc);
    }

    protected override void Minimize()
    {
        ClientSize = GetCollapsedMaximumSize();
    }

    public void Collapse()
    {
        Expanded = false;
        BtnExpandCollapse.UnscaledBackgroundImage = SmallIcons.Expand;
        DoResize();
        Parent?.Invalidate();
    }

    public void Expand()
    {
        Expanded = true;
        BtnExpandCollapse.UnscaledBackgroundImage = SmallIcons.Collapse;
        DoResize();
        Parent?.Invalidate();
    }

    public static void DoAllVisuals(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var flowControl in FlowControls.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_DoingVisuals);
            flowControl.DoVisuals(true);
            flowControl.DoVisualsPost(true);
            item++;
        }
    }

    #endregion

    #region Buttons

    private void BtnExpandCollapse_MouseClick(object sender, MouseEventArgs e)
    {
        if (Expanded)
            Collapse();
        else
            Expand();
    }

    private void BtnStop_MouseClick(object sender, MouseEventArgs e)
    {
        HasStop = !HasStop;
        Project.SetEditing();
    }

    /// <summary>
    /// A mark is a name other blocks can go to; the button turns it on with the block's own name,
    /// or off.
    /// </summary>
    private void BtnMark_MouseClick(object sender, MouseEventArgs e)
    {
        if (HasMarkReferences && FrmGenie.Show(MessageStrings.FlowControl_RemoveMark_ExistReferencesQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        DestinationMark = DestinationMark == null ? Name : null;
        BtnMark.UnscaledBackgroundImage = DestinationMark == null ? SmallIcons.MarkDisabled : SmallIcons.MarkEnabled;
        Project.SetEditing();
    }

    #endregion

    private void InitializeComponent()
    {
        BtnStop = new GButtonSmall();
        BtnMark = new GButtonSmall();
        BtnExpandCollapse = new GButtonSmall();
        SuspendLayout();
        BtnStop.Name = "BtnStop";
        BtnMark.Name = "BtnMark";
        BtnExpandCollapse.Name = "BtnExpandCollapse";
        Controls.Add(BtnStop);
        Controls.Add(BtnMark);
        Controls.Add(BtnExpandCollapse);
        ResumeLayout(false);
    }
}
