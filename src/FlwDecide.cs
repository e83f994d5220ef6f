using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The decision block: its condition (an operand dropped into PnlExpression) picks the True or
/// the False flow. Its two direction buttons work like FlwSequential's Next button.
/// </summary>
public class FlwDecide : FlowControl
{
    #region Properties

    private static readonly Font _pictureLabelFont = new("Arial Narrow", 12f, FontStyle.Bold);

    private FlowControl _trueFlowControl;
    private FlowControl _falseFlowControl;

    protected GButtonSmall BtnTrueFlow;
    protected GButtonSmall BtnFalseFlow;
    protected GLabel TrueFlowLabel;
    protected GLabel FalseFlowLabel;
    protected GLabel LblExpression;
    protected GPanelOperand PnlExpression;

    /// <summary>
    /// Built with the parameterless constructor, so it never joins the lists.
    /// </summary>
    public static FlwDecide Placeholder { get; set; } = new FlwDecide();

    public static List<FlwDecide> FlwDecides { get; } = [];

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string TrueFlowControlName { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string FalseFlowControlName { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FlowControl TrueFlowControl
    {
        get => _trueFlowControl;
        set { _trueFlowControl = value; TrueFlowControlName = value?.Name; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FlowControl FalseFlowControl
    {
        get => _falseFlowControl;
        set { _falseFlowControl = value; FalseFlowControlName = value?.Name; }
    }

    #endregion

    #region Constructors

    public FlwDecide()
    {
        InitializeComponent();
    }

    public FlwDecide(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl trueFlowControl, FlowControl falseFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark)
    {
        InitializeComponent();

        Name = name;

        TrueFlowControl = trueFlowControl;
        FalseFlowControl = falseFlowControl;

        DoComplement();
    }

    /// <summary>
    /// Only the target names are read here; RebuildAllTargetFlowControls finds the blocks once
    /// every block is loaded.
    /// </summary>
    [JsonConstructor]
    public FlwDecide(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string trueFlowControlName, string falseFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark)
    {
        InitializeComponent();

        Name = name;

        TrueFlowControlName = trueFlowControlName;
        FalseFlowControlName = falseFlowControlName;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !FlwDecides.Contains(this))
            FlwDecides.Add(this);
    }

    /// <summary>
    /// A new decision from the toolbox: auto name, full edit mode, expanded, with no links yet.
    /// </summary>
    public static FlwDecide CreateInstance(Point location, Panel parent)
    {
        var flwDecide = new FlwDecide(GetNewAutoName(), GetParentScaleFactor(parent), location, parent, EditModes.Full, false, true, null, null, null);

        flwDecide.DoVisuals(false);
        flwDecide.DoVisualsPost(false);

        return flwDecide;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        var values = FlowControlJson.GetCommonValues(this);
        values["TrueFlowControlName"] = TrueFlowControl?.Name ?? TrueFlowControlName;
        values["FalseFlowControlName"] = FalseFlowControl?.Name ?? FalseFlowControlName;

        return FlowControlJson.Serialize(values);
    }

    public static FlwDecide FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<FlwDecide>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Events

    private void PnlExpression_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (_isReadyToUse)
            HasErrors = CheckHasErrors();
    }

    #endregion

    #region Flow methods

    /// <summary>
    /// With duplicate names, the first block added wins.
    /// </summary>
    public static new FlwDecide Find(string name)
    {
        return FlwDecides.Find(x => x.Name == name);
    }

    /// <summary>
    /// A decision needs somewhere to go either way, as well as a block that leads to it.
    /// </summary>
    public override bool CheckIsConnected()
    {
        if (!base.CheckIsConnected())
            return false;

        return TrueFlowControl != null && FalseFlowControl != null;
    }

    /// <summary>
    /// The condition must be there.
    /// </summary>
    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage, (PnlExpression, null));
    }

    /// <summary>
    /// When bypassFlowControl leaves the chain, a True or False link that points at it moves to
    /// its bypass target; a target that is the block itself leaves the link empty.
    /// </summary>
    public override void Bypass(FlowControl bypassFlowControl)
    {
        var bypassTarget = bypassFlowControl.GetBypassTarget();

        if (bypassTarget == bypassFlowControl)
            bypassTarget = null;

        if (TrueFlowControl == bypassFlowControl)
        {
            TrueFlowControl = bypassTarget;
            bypassTarget?.AddSourceFlowControl(this);
        }

        if (FalseFlowControl == bypassFlowControl)
        {
            FalseFlowControl = bypassTarget;
            bypassTarget?.AddSourceFlowControl(this);
        }

        IsConnected = CheckIsConnected();
    }

    /// <summary>
    /// The condition's operands go with the block. While the project closes, links are left alone.
    /// </summary>
    public override int Delete()
    {
        if (!Project.IsClosing)
            RemoveSourceAndTargetReferences();

        int count = GPanelOperand.DeleteOperandsIn(this);

        FlwDecides.Remove(this);

        return count + base.Delete();
    }

    /// <summary>
    /// Incoming links are bypassed, and this block leaves its targets' source lists.
    /// </summary>
    public override void RemoveSourceAndTargetReferences()
    {
        base.RemoveSourceAndTargetReferences();

        var trueTarget = TrueFlowControl;
        var falseTarget = FalseFlowControl;
        TrueFlowControl = null;
        FalseFlowControl = null;

        trueTarget?.RemoveSourceFlowControl(this);
        falseTarget?.RemoveSourceFlowControl(this);
        if (trueTarget != null)
            trueTarget.IsConnected = trueTarget.CheckIsConnected();
        if (falseTarget != null && falseTarget != trueTarget)
            falseTarget.IsConnected = falseTarget.CheckIsConnected();
    }

    public override void EnableDirectionButton(FlowDirections flowDirection, bool enable)
    {
        if (flowDirection == FlowDirections.True)
            BtnTrueFlow.Enabled = enable;
        else if (flowDirection == FlowDirections.False)
            BtnFalseFlow.Enabled = enable;
    }

    public override Point GetDirectionButtonLocation(FlowDirections flowDirection)
    {
        return flowDirection == FlowDirections.False ? BtnFalseFlow.Location : BtnTrueFlow.Location;
    }

    /// <summary>
    /// False stands at the left and True at the right, like the arrows that leave the block, in
    /// the row of the expand button or below the condition when it reaches lower.
    /// The edge is taken from the condition itself, not from _controlsEdge, which also holds the
    /// buttons' and their labels' previous places.
    /// </summary>
    public override void PlaceDirectionButton()
    {
        int contentBottom = Math.Max(LblExpression.Bottom, PnlExpression.Bottom);
        int contentRight = Math.Max(LblExpression.Right, PnlExpression.Right);

        // Below the condition, since the captions beside the buttons reach under it.
        int top = BtnExpandCollapse.Top;
        if (Expanded && contentBottom + Spc / 2 > top)
            top = contentBottom + Spc / 2;

        BtnFalseFlow.Location = new Point(PicControl.Left, top);

        var falseSize = FlowControlLayout.GetLayoutSize(FalseFlowLabel);
        var trueSize = FlowControlLayout.GetLayoutSize(TrueFlowLabel);
        FlowControlLayout.PlaceLabel(FalseFlowLabel, new Point(BtnFalseFlow.Right + Spc / 2, top + (BtnFalseFlow.Height - falseSize.Height) / 2));

        // The True button goes to the right edge; when expanded, far enough for both captions.
        int right = Expanded ? Math.Max(PicControl.Right, contentRight) : PicControl.Right;
        int left = right - BtnTrueFlow.Width;
        if (Expanded)
            left = Math.Max(left, FalseFlowLabel.Left + falseSize.Width + Spc + trueSize.Width + Spc / 2);
        BtnTrueFlow.Location = new Point(left, top);

        FlowControlLayout.PlaceLabel(TrueFlowLabel, new Point(BtnTrueFlow.Left - Spc / 2 - trueSize.Width, top + (BtnTrueFlow.Height - trueSize.Height) / 2));
    }

    public override void SetDirectionButtonAppearance(FlowDirections flowDirection, bool linkEditing)
    {
        if (flowDirection == FlowDirections.True)
            FlowControlLayout.SetFlowButtonImage(BtnTrueFlow, SmallIcons.TrueFlow, linkEditing, ScaleFactor);
        else if (flowDirection == FlowDirections.False)
            FlowControlLayout.SetFlowButtonImage(BtnFalseFlow, SmallIcons.FalseFlow, linkEditing, ScaleFactor);
    }

    /// <summary>
    /// Same progress reporting as FlwSequential's: showProgressRate must be positive.
    /// </summary>
    public static void RebuildAllTargetFlowControls(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var flwDecide in FlwDecides)
        {
            if ((item % showProgressRate) == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_LinkingObjects);

            flwDecide.TrueFlowControl = FlowControl.Find(flwDecide.TrueFlowControlName);
            flwDecide.FalseFlowControl = FlowControl.Find(flwDecide.FalseFlowControlName);

            item++;
        }
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        SetPicControlImage();

        base.DoVisuals(silent);

        BtnTrueFlow.Setup(_scaleFactor, SmallIcons.TrueFlow);
        BtnFalseFlow.Setup(_scaleFactor, SmallIcons.FalseFlow);
        FlowControlLayout.SetupInputs(this, _scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The condition stands right of the picture; the flow buttons go below both.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        BtnTrueFlow.Enabled = BtnFalseFlow.Enabled = _editMode >= EditModes.FlowChange;

        FlowControlLayout.PlaceRows(FlowControlLayout.GetInputsOrigin(Spc, BtnMark, PicControl), Spc, [LblExpression], [PnlExpression]);

        base.DoResize();
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.CreateTooltip(typeof(FlwDecide).Name, BtnTrueFlow);
        TooltipHelper.CreateTooltip(typeof(FlwDecide).Name, BtnFalseFlow);

        SetPicControlImage();
    }

    protected override Size GetCollapsedMaximumSize()
    {
        int width = Math.Max(PicControl.Right, BtnTrueFlow.Right) + Spc + (int)(ControlsSizeSmall.Width * _scaleFactor) + Spc;
        int height = Math.Max(BtnTrueFlow.Bottom, BtnFalseFlow.Bottom) + (int)(5 * _scaleFactor);

        return new Size(width, height);
    }

    protected override void Minimize()
    {
        base.Minimize();

        PositionDeleteAlertButtons();
    }

    protected override void Maximize()
    {
        base.Maximize();

        PositionDeleteAlertButtons();
    }

    private void SetPicControlImage()
    {
        FlowControlLayout.ReplaceBackgroundImage(PicControl, GetLocalizedPicControlImage(), LargeIcons.FlwDecide);
    }

    /// <summary>
    /// The decision's picture with its word in the current language ("If", "Se") written on its
    /// centre. The caller owns the image.
    /// </summary>
    public static Image GetLocalizedPicControlImage()
    {
        return FlowControlLayout.CreateCaptionedImage(LargeIcons.FlwDecide, LabelStrings.FlwDecide_PicControlLabel, _pictureLabelFont);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Works out the condition: true or false for the flow to follow, null when it cannot be
    /// worked out (the block then has errors and its message was shown).
    /// </summary>
    public virtual Task<bool?> Decide(Stage stage)
    {
        return Task.FromResult(FlowControlLayout.RunChecked<bool?>(this, () => OperandValues.GetBoolean(PnlExpression), null));
    }

    /// <summary>
    /// The run of a flowchart calls this: true for the True flow, false for the False one. When
    /// the condition cannot be worked out the block has errors (HasErrors), which stops the run.
    /// </summary>
    public async Task<bool> Run(Stage stage)
    {
        return await Decide(stage) ?? false;
    }

    /// <summary>
    /// The block the flow goes to for a decision, or null.
    /// </summary>
    public FlowControl GetFlowControl(bool decision)
    {
        return decision ? TrueFlowControl : FalseFlowControl;
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        BtnTrueFlow = FlowControlLayout.CreateFlowButton("BtnTrueFlow", this, FlowDirections.True);
        BtnFalseFlow = FlowControlLayout.CreateFlowButton("BtnFalseFlow", this, FlowDirections.False);
        TrueFlowLabel = FlowControlLayout.CreateLabel("TrueFlowLabel");
        FalseFlowLabel = FlowControlLayout.CreateLabel("FalseFlowLabel");
        LblExpression = FlowControlLayout.CreateLabel("LblExpression");
        PnlExpression = FlowControlLayout.CreateOperandPanel("PnlExpression");
        SuspendLayout();

        PnlExpression.ControlAdded += PnlExpression_ControlAddedOrRemoved;
        PnlExpression.ControlRemoved += PnlExpression_ControlAddedOrRemoved;

        Controls.Add(BtnTrueFlow);
        Controls.Add(BtnFalseFlow);
        Controls.Add(TrueFlowLabel);
        Controls.Add(FalseFlowLabel);
        Controls.Add(LblExpression);
        Controls.Add(PnlExpression);
        Name = "FlwDecide";
        ResumeLayout(false);
    }

    #endregion
}
