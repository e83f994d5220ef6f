/*
 * Plays, pauses or stops a music during a run without waiting for it. The block has two rows: a
 * label with a panel that takes only audio mirrors, and a group of three radio buttons. The chosen
 * action lives only in those radio buttons, through the AudioControl property. Constructors set
 * that property once the base constructor has built the buttons, and ToJson writes it next to the
 * common values. Because the group holds radio buttons, the base follows it: it scales and enables
 * the group, and a user's choice counts as an edit of the project.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Plays, pauses or stops a music (an audio mirror dropped into PnlAudio), which goes on playing while the run goes on.
/// </summary>
public class SeqMusic : SeqWithInputs
{
    #region Properties

    protected GLabel LblAudio;
    protected GPanelOperand PnlAudio;
    protected RadioButton RdbAudioPlay;
    protected RadioButton RdbAudioPause;
    protected RadioButton RdbAudioStop;
    protected Panel GrpAudioControl;

    public static new SeqMusic Placeholder { get; set; } = new SeqMusic();

    // The radio buttons stand in the order of the values (FlowControlLayout.GetChoice).
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SrcMedAudio.AudioControls AudioControl
    {
        // There is no backing field. Reading or writing goes through the buttons, so this works
        // only after InitializeInputs has created them. The Hidden attribute keeps the designer
        // from writing it out.
        get => (SrcMedAudio.AudioControls)FlowControlLayout.GetChoice(RdbAudioPlay, RdbAudioPause, RdbAudioStop);
        set => FlowControlLayout.SetChoice((int)value, RdbAudioPlay, RdbAudioPause, RdbAudioStop);
    }

    #endregion

    #region Constructors

    public SeqMusic()
    {
    }

    public SeqMusic(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, SrcMedAudio.AudioControls audioControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        // This is safe here because the base constructor has already run InitializeInputs.
        AudioControl = audioControl;
    }

    [JsonConstructor]
    public SeqMusic(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, SrcMedAudio.AudioControls audioControl)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        AudioControl = audioControl;
    }

    protected override void InitializeInputs()
    {
        LblAudio = FlowControlLayout.CreateLabel("LblAudio");
        PnlAudio = FlowControlLayout.CreateOperandPanel("PnlAudio");
        RdbAudioPlay = FlowControlLayout.CreateRadio("RdbAudioPlay");
        RdbAudioPause = FlowControlLayout.CreateRadio("RdbAudioPause");
        RdbAudioStop = FlowControlLayout.CreateRadio("RdbAudioStop");
        // Grouping the three radio buttons lets AddInputs find them and attach the choice handler
        // to each.
        GrpAudioControl = FlowControlLayout.CreateGroup("GrpAudioControl", RdbAudioPlay, RdbAudioPause, RdbAudioStop);

        PnlAudio.AcceptedTypes = [typeof(MirMedAudio)];

        AddInputs(LblAudio, PnlAudio, GrpAudioControl);
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        // The extra value is named to match the audioControl parameter of the JSON constructor, so
        // it is read back on load.
        return FlowControlJson.Serialize(this, ("AudioControl", AudioControl));
    }

    public static SeqMusic FromJson(string jsonString) => FlowControlJson.Deserialize<SeqMusic>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAudio, MessageStrings.Audio_Missing));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        // The group takes a row of its own below the audio row.
        return [[LblAudio, PnlAudio], [GrpAudioControl]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// Plays, pauses or stops the music; the run goes on while it plays.
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        // No task is awaited, so the run moves to the next block as soon as the action is given.
        PnlAudio.GetSource<SrcMedAudio>().DoAudioControl(AudioControl);
        return Task.FromResult(true);
    }

    #endregion
}
