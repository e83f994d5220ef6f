using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs a flowchart (a flowchart mirror in PnlFlowchart) each time an actor (a mirror in PnlActor)
/// is clicked on the stage: the avatar and object Click blocks.
/// </summary>
public abstract class SeqActorClick : SeqWithInputs
{
    #region Properties

    protected GLabel LblActor;
    protected GPanelOperand PnlActor;
    protected GLabel LblFlowchart;
    protected GPanelOperand PnlFlowchart;

    /// <summary>
    /// The mirror type PnlActor takes.
    /// </summary>
    protected abstract Type ActorMirrorType { get; }

    /// <summary>
    /// The message for an empty PnlActor; null: the input's own, generic one.
    /// </summary>
    protected virtual string ActorMissingMessage => null;

    #endregion

    #region Constructors

    protected SeqActorClick()
    {
    }

    protected SeqActorClick(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    protected SeqActorClick(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    protected override void InitializeInputs()
    {
        LblActor = FlowControlLayout.CreateLabel("LblActor");
        PnlActor = FlowControlLayout.CreateOperandPanel("PnlActor");
        LblFlowchart = FlowControlLayout.CreateLabel("LblFlowchart");
        PnlFlowchart = FlowControlLayout.CreateOperandPanel("PnlFlowchart");

        PnlActor.AcceptedTypes = [ActorMirrorType];
        PnlFlowchart.AcceptedTypes = [typeof(MirFlowchart)];

        AddInputs(LblActor, PnlActor, LblFlowchart, PnlFlowchart);
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlActor, ActorMissingMessage),
            (PnlFlowchart, MessageStrings.FrmFlowchartSelector_FlowchartNotSelected));
    }

    /// <summary>
    /// A deleted block no longer listens to the stage's clicks.
    /// </summary>
    public override int Delete()
    {
        Disarm();

        return base.Delete();
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblActor, PnlActor], [LblFlowchart, PnlFlowchart]];
    }

    /// <summary>
    /// Texts shared with similar blocks first, then this block's own ones.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        LocalizationHelper.Localize("SeqActorClick", this);

        base.Localize(bypassDerivedClass);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Arms the block: while this run goes on, each click on the actor on the stage runs the
    /// flowchart (within the run, alongside the flow that goes on from here).
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        // The flowchart and the actor are checked now, while the block is run.
        PnlActor.GetSource<SrcActor>();
        PnlFlowchart.GetSource<SrcFlowchart>();

        Arm(stage);
        return Task.FromResult(true);
    }

    /// <summary>
    /// The run in which Run last armed the block; clicks count only while that run goes on.
    /// </summary>
    private CancellationToken _armedRunToken;
    private bool _isListening;
    private Stage _armedStage;

    /// <summary>
    /// From now until the run ends, a click on the actor runs the flowchart.
    /// </summary>
    private void Arm(Stage stage)
    {
        _armedRunToken = SrcFlowchart.RunCancellationToken;
        _armedStage = stage;
        if (_isListening)
            return;

        Stage.ActorClicked += Stage_ActorClicked;
        _isListening = true;
    }

    private void Disarm()
    {
        if (!_isListening)
            return;

        Stage.ActorClicked -= Stage_ActorClicked;
        _isListening = false;
    }

    private async void Stage_ActorClicked(SrcActor srcActor)
    {
        if (!SrcFlowchart.IsRunning || SrcFlowchart.RunCancellationToken != _armedRunToken || _armedRunToken.IsCancellationRequested)
            return;

        if (FlowControlLayout.GetSource<SrcActor>(PnlActor) != srcActor)
            return;

        var flowchart = FlowControlLayout.GetSource<SrcFlowchart>(PnlFlowchart);
        if (flowchart == null)
            return;

        try
        {
            await flowchart.RunFlow(_armedStage);
        }
        catch (Exception ex)
        {
            GeneralHelper.AlertMessage(ex.Message);
        }
    }

    #endregion
}
