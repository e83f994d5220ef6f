using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Pauses the run for the number of seconds in its input.
/// </summary>
public class SeqLogicWait : FlwSequential
{
    #region Properties

    protected GLabel LblSeconds;
    protected GPanelOperand PnlSeconds;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqLogicWait Placeholder { get; set; } = new SeqLogicWait();

    #endregion

    #region Constructors

    public SeqLogicWait()
    {
        InitializeComponent();
    }

    public SeqLogicWait(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqLogicWait(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqLogicWait FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicWait>(jsonString);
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
            (PnlSeconds, MessageStrings.SeqLogicWait_PnlSeconds));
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

        LblSeconds.Setup(_scaleFactor);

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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblSeconds, PnlSeconds]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Waits the seconds in its input; fractions of a second count too. A value that is not a
    /// number of seconds (or is negative) is an error. Stopping the run ends the wait.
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

            object value = OperandValues.GetValue(PnlSeconds);
            if (!Operand.TryToNumber(value, out double seconds) || double.IsNaN(seconds) || seconds < 0 || seconds > int.MaxValue / 1000.0)
                throw new InvalidOperationException(MessageStrings.SeqLogicWait_PnlSeconds);

            await Task.Delay(TimeSpan.FromSeconds(seconds), SrcFlowchart.RunCancellationToken);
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
        LblSeconds = FlowControlLayout.CreateLabel("LblSeconds");
        PnlSeconds = FlowControlLayout.CreateOperandPanel("PnlSeconds");
        SuspendLayout();

        PnlSeconds.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlSeconds.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblSeconds);
        Controls.Add(PnlSeconds);
        ResumeLayout(false);
    }

    #endregion
}
