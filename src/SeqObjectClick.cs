using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs a flowchart (a flowchart mirror in PnlFlowchart) each time an object (a mirror in PnlActor) is clicked on the stage.
/// </summary>
public class SeqObjectClick : FlwSequential
{
    #region Properties

    protected GLabel LblActor;
    protected GPanelOperand PnlActor;
    protected GLabel LblFlowchart;
    protected GPanelOperand PnlFlowchart;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqObjectClick Placeholder { get; set; } = new SeqObjectClick();

    #endregion

    #region Constructors

    public SeqObjectClick()
    {
        InitializeComponent();
    }

    public SeqObjectClick(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqObjectClick(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this);
    }

    public static SeqObjectClick FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqObjectClick>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Events

    private void PnlOperand_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (!_isReadyToUse)
            return;

        HasErrors = CheckHasErrors();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlActor, null),
            (PnlFlowchart, MessageStrings.FrmFlowchartSelector_FlowchartNotSelected));
    }

    /// <summary>
    /// The operands in the block's inputs go with it.
    /// </summary>
    public override int Delete()
    {
        Disarm();

        return GPanelOperand.DeleteOperandsIn(this) + base.Delete();
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblActor.Setup(_scaleFactor);
        LblFlowchart.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;


        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblActor, PnlActor], [LblFlowchart, PnlFlowchart]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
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
    public override Task<bool> Run(Stage stage)
    {
        try
        {
            if (CheckHasErrors(true))
            {
                HasErrors = true;
                return Task.FromResult(false);
            }

            // The flowchart and the actor are checked now, while the block is run.
            PnlActor.GetSource<SrcActor>();
            PnlFlowchart.GetSource<SrcFlowchart>();

            Arm(stage);
            return Task.FromResult(true);
        }
        catch (OperationCanceledException)
        {
            // The run was stopped: not an error of the block.
            return Task.FromResult(false);
        }
        catch (Exception ex)
        {
            HasErrors = true;
            GeneralHelper.AlertMessage(ex.Message);
            return Task.FromResult(false);
        }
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

    #region Designer

    private void InitializeComponent()
    {
        LblActor = FlowControlLayout.CreateLabel("LblActor");
        PnlActor = FlowControlLayout.CreateOperandPanel("PnlActor");
        LblFlowchart = FlowControlLayout.CreateLabel("LblFlowchart");
        PnlFlowchart = FlowControlLayout.CreateOperandPanel("PnlFlowchart");
        SuspendLayout();

        PnlActor.AcceptedTypes = [typeof(MirActObject)];
        PnlActor.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlActor.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlFlowchart.AcceptedTypes = [typeof(MirFlowchart)];
        PnlFlowchart.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlFlowchart.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblActor);
        Controls.Add(PnlActor);
        Controls.Add(LblFlowchart);
        Controls.Add(PnlFlowchart);
        ResumeLayout(false);
    }

    #endregion
}
