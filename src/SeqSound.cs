using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Plays a sound (an audio mirror dropped into PnlAudio) once.
/// </summary>
public class SeqSound : FlwSequential
{
    #region Properties

    protected GLabel LblAudio;
    protected GPanelOperand PnlAudio;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqSound Placeholder { get; set; } = new SeqSound();

    #endregion

    #region Constructors

    public SeqSound()
    {
        InitializeComponent();
    }

    public SeqSound(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqSound(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqSound FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqSound>(jsonString);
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


        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAudio, PnlAudio]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Plays the sound to its end before the run goes on; stopping the run stops the sound.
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

            await PnlAudio.GetSource<SrcMedAudio>().PlayToEndAsync(SrcFlowchart.RunCancellationToken);
            return true;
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
        LblAudio = FlowControlLayout.CreateLabel("LblAudio");
        PnlAudio = FlowControlLayout.CreateOperandPanel("PnlAudio");
        SuspendLayout();

        PnlAudio.AcceptedTypes = [typeof(MirMedAudio)];
        PnlAudio.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAudio.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblAudio);
        Controls.Add(PnlAudio);
        ResumeLayout(false);
    }

    #endregion
}
