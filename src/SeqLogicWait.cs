/*
 * Pauses a flowchart run for a number of seconds taken from one operand panel. The inputs are a
 * single row with one label and one panel. Run calls RunChecked only when CheckHasErrors finds the
 * panel in order. RunChecked checks the value again at run time, throws on a bad one, and
 * otherwise awaits a delay that the flowchart's run token can cancel. Run catches that
 * cancellation and returns false without showing an error.
 */
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Pauses the run for the number of seconds in its input.
/// </summary>
public class SeqLogicWait : SeqWithInputs
{
    #region Properties

    protected GLabel LblSeconds;
    protected GPanelOperand PnlSeconds;

    public static new SeqLogicWait Placeholder { get; set; } = new SeqLogicWait();

    #endregion

    #region Constructors

    public SeqLogicWait()
    {
    }

    public SeqLogicWait(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqLogicWait(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    /// <summary>
    /// Runs from the base constructor. It creates the only two inputs this block has.
    /// </summary>
    protected override void InitializeInputs()
    {
        LblSeconds = FlowControlLayout.CreateLabel("LblSeconds");
        PnlSeconds = FlowControlLayout.CreateOperandPanel("PnlSeconds");

        AddInputs(LblSeconds, PnlSeconds);
    }

    #endregion

    #region Json

    public static SeqLogicWait FromJson(string jsonString) => FlowControlJson.Deserialize<SeqLogicWait>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // The same message is used for the run-time error in RunChecked, so the user sees one text
        // for a missing value and for a bad one.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlSeconds, MessageStrings.SeqLogicWait_PnlSeconds));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblSeconds, PnlSeconds]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// Waits the seconds in its input; fractions of a second count too. A value that is not a
    /// number of seconds (or is negative) is an error. Stopping the run ends the wait.
    /// </summary>
    protected override async Task<bool> RunChecked(Stage stage)
    {
        // CheckHasErrors passing does not mean the value is a number. It is read here and tested
        // below.
        object value = OperandValues.GetValue(PnlSeconds);
        // NaN needs its own test because every comparison with NaN is false. The upper bound keeps
        // the wait within int.MaxValue milliseconds: 2147483.647 seconds is the most allowed. For
        // example, 1.5 waits 1500 ms, while -1 or infinity throws.
        if (!Operand.TryToNumber(value, out double seconds) || double.IsNaN(seconds) || seconds < 0 || seconds > int.MaxValue / 1000.0)
            throw new InvalidOperationException(MessageStrings.SeqLogicWait_PnlSeconds);

        // When the run is stopped, Task.Delay throws an OperationCanceledException, and Run turns
        // that into false.
        await Task.Delay(TimeSpan.FromSeconds(seconds), SrcFlowchart.RunCancellationToken);
        return true;
    }

    #endregion
}
