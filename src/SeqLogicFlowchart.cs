using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs another flowchart (a flowchart mirror dropped into PnlFlowchart) and goes on when it ends.
/// </summary>
public class SeqLogicFlowchart : FlwSequential
{
    #region Properties

    protected GLabel LblFlowchart;
    protected GPanelOperand PnlFlowchart;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqLogicFlowchart Placeholder { get; set; } = new SeqLogicFlowchart();

    #endregion

    #region Constructors

    public SeqLogicFlowchart()
    {
        InitializeComponent();
    }

    public SeqLogicFlowchart(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqLogicFlowchart(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqLogicFlowchart FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicFlowchart>(jsonString);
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
            (PnlFlowchart, MessageStrings.FrmFlowchartSelector_FlowchartNotSelected));
    }

    /// <summary>
    /// The operands in the block's inputs go with it.
    /// </summary>
    public override int Delete()
    {
        return GPanelOperand.DeleteOperandsIn(this) + base.Delete();
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblFlowchart, PnlFlowchart]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Runs the other flowchart within the current run (same mode, same stop); true once it has
    /// reached its End block.
    /// </summary>
    public override async Task<bool> Run(Stage stage)
    {
        try
        {
            if (CheckHasErrors(true))
            {
                HasErrors = true;
                return false;
            }

            return await PnlFlowchart.GetSource<SrcFlowchart>().RunFlow(stage);
        }
        catch (OperationCanceledException)
        {
            // The run was stopped: not an error of the block.
            return false;
        }
        catch (Exception ex)
        {
            HasErrors = true;
            GeneralHelper.AlertMessage(ex.Message);
            return false;
        }
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblFlowchart = FlowControlLayout.CreateLabel("LblFlowchart");
        PnlFlowchart = FlowControlLayout.CreateOperandPanel("PnlFlowchart");
        SuspendLayout();

        PnlFlowchart.AcceptedTypes = [typeof(MirFlowchart)];
        PnlFlowchart.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlFlowchart.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblFlowchart);
        Controls.Add(PnlFlowchart);
        ResumeLayout(false);
    }

    #endregion
}
