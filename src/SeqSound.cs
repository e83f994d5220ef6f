/*
 * Plays a sound while a flowchart runs and holds the run until the sound ends. The only inputs are
 * one label and one panel that takes audio mirrors. Taking an operand out of the panel, or
 * dropping one in, runs CheckHasErrors again. Run calls RunChecked only when the panel holds an
 * operand, and RunChecked awaits playback with the flowchart's run token.
 */
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Plays a sound (an audio mirror dropped into PnlAudio) once.
/// </summary>
public class SeqSound : SeqWithInputs
{
    #region Properties

    protected GLabel LblAudio;
    protected GPanelOperand PnlAudio;

    public static new SeqSound Placeholder { get; set; } = new SeqSound();

    #endregion

    #region Constructors

    public SeqSound()
    {
    }

    public SeqSound(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqSound(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    /// <summary>
    /// Runs from the base constructor, before this class's constructor body.
    /// </summary>
    protected override void InitializeInputs()
    {
        LblAudio = FlowControlLayout.CreateLabel("LblAudio");
        PnlAudio = FlowControlLayout.CreateOperandPanel("PnlAudio");

        // Only audio mirrors are accepted here, and RunChecked relies on that when it asks the
        // panel for a SrcMedAudio source.
        PnlAudio.AcceptedTypes = [typeof(MirMedAudio)];

        AddInputs(LblAudio, PnlAudio);
    }

    #endregion

    #region Json

    public static SeqSound FromJson(string jsonString) => FlowControlJson.Deserialize<SeqSound>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // A missing audio stops the run before playback with the same message that SeqMusic uses.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAudio, MessageStrings.Audio_Missing));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblAudio, PnlAudio]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// Plays the sound to its end before the run goes on; stopping the run stops the sound.
    /// </summary>
    protected override async Task<bool> RunChecked(Stage stage)
    {
        // Awaiting playback keeps the next block from starting until the sound ends. If playback
        // ends by throwing OperationCanceledException, Run returns false without showing an error.
        await PnlAudio.GetSource<SrcMedAudio>().PlayToEndAsync(SrcFlowchart.RunCancellationToken);
        return true;
    }

    #endregion
}
