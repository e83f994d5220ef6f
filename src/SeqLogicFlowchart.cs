/*
 * Lets one flowchart run another as a single block. The only value input is an operand panel that
 * accepts just a MirFlowchart. CheckHasErrors reports when that panel is empty. RunChecked takes
 * the panel's source as a SrcFlowchart and runs it on the same stage. It returns that run's task,
 * so this block ends with the inner flowchart's result.
 */
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs another flowchart (a flowchart mirror dropped into PnlFlowchart) and goes on when it ends.
/// </summary>
public class SeqLogicFlowchart : SeqWithInputs
{
    #region Properties

    protected GLabel LblFlowchart;
    protected GPanelOperand PnlFlowchart;

    public static new SeqLogicFlowchart Placeholder { get; set; } = new SeqLogicFlowchart();

    #endregion

    #region Constructors

    public SeqLogicFlowchart()
    {
    }

    public SeqLogicFlowchart(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqLogicFlowchart(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    protected override void InitializeInputs()
    {
        LblFlowchart = FlowControlLayout.CreateLabel("LblFlowchart");
        PnlFlowchart = FlowControlLayout.CreateOperandPanel("PnlFlowchart");

        // RunChecked relies on this restriction when it reads the panel's source as a
        // SrcFlowchart.
        PnlFlowchart.AcceptedTypes = [typeof(MirFlowchart)];

        AddInputs(LblFlowchart, PnlFlowchart);
    }

    #endregion

    #region Json

    public static SeqLogicFlowchart FromJson(string jsonString) => FlowControlJson.Deserialize<SeqLogicFlowchart>(jsonString);

    /// <summary>
    /// Returns the JSON unchanged, whatever the legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // Only the flowchart panel is checked. When it is empty, the alert reuses the message
        // string of the flowchart selector.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlFlowchart, MessageStrings.FrmFlowchartSelector_FlowchartNotSelected));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        // A single row, with the label followed by the panel the mirror is dropped into.
        return [[LblFlowchart, PnlFlowchart]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// Runs the other flowchart within the current run (same mode, same stop); true once it has
    /// reached its End block.
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        // The inner run's task is handed back as it is, not awaited here. The caller waits on it
        // and gets its true or false as this block's result.
        return PnlFlowchart.GetSource<SrcFlowchart>().RunFlow(stage);
    }

    #endregion
}
