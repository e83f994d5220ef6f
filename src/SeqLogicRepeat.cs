using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs a part of the flowchart a number of times. The Repeat link leads to the first block of
/// that part, whose last block (a SeqLogicRepeatEnd when made from the toolbox) leads back here;
/// the Next link leads on once every round has run.
/// </summary>
public class SeqLogicRepeat : FlwSequential, SrcFlowchart.IFlowRouter
{
    #region Properties

    private static readonly Font _pictureLabelFont = new("Arial Narrow", 10f, FontStyle.Bold);

    private FlowControl _repeatFlowControl;
    private int _times;

    /// <summary>
    /// The run the rounds were counted in: a new run starts counting again.
    /// </summary>
    private CancellationToken _runToken;

    protected GButtonSmall BtnRepeatFlow;
    protected GLabel LblRepeatFlow;
    protected GLabel LblTimes;
    protected GPanelOperand PnlTimes;

    public static new SeqLogicRepeat Placeholder { get; set; } = new SeqLogicRepeat();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string RepeatFlowControlName { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FlowControl RepeatFlowControl
    {
        get => _repeatFlowControl;
        set
        {
            _repeatFlowControl = value;
            RepeatFlowControlName = value?.Name;
            // The repeated part's first block is led to from here (the flowchart links a new
            // loop's end block this way).
            value?.AddSourceFlowControl(this);
        }
    }

    /// <summary>
    /// The rounds already started in the current run of the loop; 0 when the loop is not running.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int Iteration { get; private set; }

    /// <summary>
    /// Set by Run: true when the repeated part runs (again), false when the loop is over.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool RepeatsAgain { get; private set; }

    #endregion

    #region Constructors

    public SeqLogicRepeat()
    {
        InitializeComponent();
    }

    public SeqLogicRepeat(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, FlowControl repeatFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();

        RepeatFlowControl = repeatFlowControl;
    }

    [JsonConstructor]
    public SeqLogicRepeat(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, string repeatFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();

        RepeatFlowControlName = repeatFlowControlName;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("RepeatFlowControlName", RepeatFlowControl?.Name ?? RepeatFlowControlName));
    }

    public static SeqLogicRepeat FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicRepeat>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Events

    private void PnlTimes_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (_isReadyToUse)
            HasErrors = CheckHasErrors();
    }

    #endregion

    #region Flow methods

    /// <summary>
    /// Besides what every block needs, a loop needs the part it repeats.
    /// </summary>
    public override bool CheckIsConnected()
    {
        return base.CheckIsConnected() && RepeatFlowControl != null;
    }

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (FlowControlLayout.CheckInputsHaveErrors(showMessage, (PnlTimes, null)))
            return true;

        if (RepeatFlowControl == null)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.SeqLogicRepeat_RepeatFlowControl_Missing);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The end block made for this loop goes with it.
    /// </summary>
    public override int Delete()
    {
        var repeatEnds = FlwSequentials.OfType<SeqLogicRepeatEnd>().Where(x => x.SeqLogicRepeat == this).ToList();

        int count = GPanelOperand.DeleteOperandsIn(this) + base.Delete();

        foreach (var repeatEnd in repeatEnds)
        {
            count += repeatEnd.Delete();
            repeatEnd.DeletePost();
        }

        return count;
    }

    public override void EnableDirectionButton(FlowDirections flowDirection, bool enable)
    {
        if (flowDirection == FlowDirections.Repeat)
            BtnRepeatFlow.Enabled = enable;
        else
            base.EnableDirectionButton(flowDirection, enable);
    }

    public override Point GetDirectionButtonLocation(FlowDirections flowDirection)
    {
        return flowDirection == FlowDirections.Repeat ? BtnRepeatFlow.Location : base.GetDirectionButtonLocation(flowDirection);
    }

    /// <summary>
    /// Next under the picture as in every block, Repeat to its right with its label. Their row is
    /// the expand button's, or level with the bottom of the times input when that is lower (the
    /// edge is taken from the input, since _controlsEdge also holds these buttons' old places).
    /// </summary>
    public override void PlaceDirectionButton()
    {
        int top = BtnExpandCollapse.Top;
        int contentBottom = Math.Max(LblTimes.Bottom, PnlTimes.Bottom);
        if (Expanded && contentBottom > top + BtnNextFlow.Height)
            top = contentBottom - BtnNextFlow.Height;

        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, top, 0);
        BtnRepeatFlow.Location = new Point(Math.Max(PicControl.Right - BtnRepeatFlow.Width, BtnNextFlow.Right + Spc), top);
        var labelSize = FlowControlLayout.GetLayoutSize(LblRepeatFlow);
        FlowControlLayout.PlaceLabel(LblRepeatFlow, new Point(BtnRepeatFlow.Right + Spc / 2, top + (BtnRepeatFlow.Height - labelSize.Height) / 2));
    }

    public override void SetDirectionButtonAppearance(FlowDirections flowDirection, bool linkEditing)
    {
        if (flowDirection == FlowDirections.Repeat)
            FlowControlLayout.SetFlowButtonImage(BtnRepeatFlow, SmallIcons.RepeatFlow, linkEditing, ScaleFactor);
        else
            base.SetDirectionButtonAppearance(flowDirection, linkEditing);
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        SetPicControlImage();

        base.DoVisuals(silent);

        BtnRepeatFlow.Setup(_scaleFactor, SmallIcons.RepeatFlow);
        FlowControlLayout.SetupInputs(this, _scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        BtnRepeatFlow.Enabled = _editMode >= EditModes.FlowChange;

        FlowControlLayout.PlaceRows(FlowControlLayout.GetInputsOrigin(Spc, BtnMark, PicControl), Spc, [LblTimes, PnlTimes]);

        base.DoResize();
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.CreateTooltip(typeof(SeqLogicRepeat).Name, BtnRepeatFlow);

        SetPicControlImage();
    }

    protected override Size GetCollapsedMaximumSize()
    {
        var size = base.GetCollapsedMaximumSize();

        return new Size(Math.Max(size.Width, BtnRepeatFlow.Right + Spc + (int)(ControlsSizeSmall.Width * _scaleFactor) + Spc), size.Height);
    }

    private void SetPicControlImage()
    {
        FlowControlLayout.ReplaceBackgroundImage(PicControl, GetLocalizedPicControlImage(), LargeIcons.SeqLogicRepeat);
    }

    /// <summary>
    /// The loop's picture with its word in the current language written along its top. The caller
    /// owns the image.
    /// </summary>
    public static Image GetLocalizedPicControlImage()
    {
        return FlowControlLayout.CreateCaptionedImage(LargeIcons.SeqLogicRepeat, LabelStrings.SeqLogicRepeat_PicControlLabel, _pictureLabelFont, top: 4);
    }

    #endregion

    #region Execution

    /// <summary>
    /// One pass through the loop block. The number of times is read when the loop starts; each
    /// pass then either starts one more round (RepeatsAgain: go to RepeatFlowControl) or ends the
    /// loop (go to NextFlowControl) and makes it ready to start again. A new run of a flowchart
    /// starts counting afresh, even after a run stopped half way through the loop.
    /// </summary>
    public override Task<bool> Run(Stage stage)
    {
        return Task.FromResult(FlowControlLayout.RunChecked(this, () =>
        {
            var runToken = SrcFlowchart.RunCancellationToken;
            if (runToken != _runToken)
            {
                ResetIterations();
                _runToken = runToken;
            }

            if (Iteration == 0)
                _times = OperandValues.GetInteger(PnlTimes);

            if (Iteration < _times)
            {
                Iteration++;
                RepeatsAgain = true;
            }
            else
            {
                ResetIterations();
            }

            return true;
        }, false));
    }

    /// <summary>
    /// The block a run goes to after Run: the repeated part or the one after the loop.
    /// </summary>
    public FlowControl GetFlowControlAfterRun()
    {
        return RepeatsAgain ? RepeatFlowControl : NextFlowControl;
    }

    /// <summary>
    /// For the run of a flowchart: where Run sent the flow, or nowhere when it failed.
    /// </summary>
    public FlowControl GetNextFlowControl(bool runResult)
    {
        return runResult ? GetFlowControlAfterRun() : null;
    }

    /// <summary>
    /// Forgets a loop left half way (a stopped run, a Goto out of it).
    /// </summary>
    public void ResetIterations()
    {
        Iteration = 0;
        RepeatsAgain = false;
    }

    public static void ResetAllIterations()
    {
        foreach (var repeat in FlwSequentials.OfType<SeqLogicRepeat>())
            repeat.ResetIterations();
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        BtnRepeatFlow = FlowControlLayout.CreateFlowButton("BtnRepeatFlow", this, FlowDirections.Repeat);
        LblRepeatFlow = FlowControlLayout.CreateLabel("LblRepeatFlow");
        LblTimes = FlowControlLayout.CreateLabel("LblTimes");
        PnlTimes = FlowControlLayout.CreateOperandPanel("PnlTimes");
        SuspendLayout();

        PnlTimes.ControlAdded += PnlTimes_ControlAddedOrRemoved;
        PnlTimes.ControlRemoved += PnlTimes_ControlAddedOrRemoved;

        Controls.Add(BtnRepeatFlow);
        Controls.Add(LblRepeatFlow);
        Controls.Add(LblTimes);
        Controls.Add(PnlTimes);
        ResumeLayout(false);
    }

    #endregion
}
