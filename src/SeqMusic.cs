using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Plays, pauses or stops a music (an audio mirror dropped into PnlAudio), which goes on playing while the run goes on.
/// </summary>
public class SeqMusic : FlwSequential
{
    #region Properties

    protected GLabel LblAudio;
    protected GPanelOperand PnlAudio;
    protected RadioButton RdbAudioPlay;
    protected RadioButton RdbAudioPause;
    protected RadioButton RdbAudioStop;
    protected Panel GrpAudioControl;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqMusic Placeholder { get; set; } = new SeqMusic();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SrcMedAudio.AudioControls AudioControl
    {
        get => RdbAudioStop.Checked ? SrcMedAudio.AudioControls.Stop : RdbAudioPause.Checked ? SrcMedAudio.AudioControls.Pause : SrcMedAudio.AudioControls.Play;
        set
        {
            RdbAudioPlay.Checked = value == SrcMedAudio.AudioControls.Play;
            RdbAudioPause.Checked = value == SrcMedAudio.AudioControls.Pause;
            RdbAudioStop.Checked = value == SrcMedAudio.AudioControls.Stop;
        }
    }

    #endregion

    #region Constructors

    public SeqMusic()
    {
        InitializeComponent();
    }

    public SeqMusic(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, SrcMedAudio.AudioControls audioControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        AudioControl = audioControl;
    }

    [JsonConstructor]
    public SeqMusic(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, SrcMedAudio.AudioControls audioControl)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        AudioControl = audioControl;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("AudioControl", AudioControl));
    }

    public static SeqMusic FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqMusic>(jsonString);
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

    /// <summary>
    /// A choice made by the user is an edit of the project.
    /// </summary>
    private void Option_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isReadyToUse || (sender is RadioButton radioButton && !radioButton.Checked))
            return;

        Project.SetEditing();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAudio, MessageStrings.Audio_Missing));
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

    public override void DoEditMode()
    {
        base.DoEditMode();

        FlowControlLayout.EnableGroups(_editMode, GrpAudioControl);
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblAudio.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        FlowControlLayout.ArrangeGroup(GrpAudioControl, _scaleFactor, Spc);

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAudio, PnlAudio], [GrpAudioControl]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Plays, pauses or stops the music; the run goes on while it plays.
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

            PnlAudio.GetSource<SrcMedAudio>().DoAudioControl(AudioControl);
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

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblAudio = FlowControlLayout.CreateLabel("LblAudio");
        PnlAudio = FlowControlLayout.CreateOperandPanel("PnlAudio");
        RdbAudioPlay = FlowControlLayout.CreateRadio("RdbAudioPlay");
        RdbAudioPause = FlowControlLayout.CreateRadio("RdbAudioPause");
        RdbAudioStop = FlowControlLayout.CreateRadio("RdbAudioStop");
        GrpAudioControl = FlowControlLayout.CreateGroup("GrpAudioControl", RdbAudioPlay, RdbAudioPause, RdbAudioStop);
        SuspendLayout();

        PnlAudio.AcceptedTypes = [typeof(MirMedAudio)];
        PnlAudio.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAudio.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbAudioPlay.CheckedChanged += Option_CheckedChanged;
        RdbAudioPause.CheckedChanged += Option_CheckedChanged;
        RdbAudioStop.CheckedChanged += Option_CheckedChanged;

        Controls.Add(LblAudio);
        Controls.Add(PnlAudio);
        Controls.Add(GrpAudioControl);
        ResumeLayout(false);
    }

    #endregion
}
