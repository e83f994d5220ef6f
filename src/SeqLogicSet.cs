using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Gives a variable (a mirror dropped into PnlVariable) the value of the operand in PnlValue.
/// </summary>
public class SeqLogicSet : FlwSequential
{
    #region Properties

    protected GLabel LblVariable;
    protected GPanelOperand PnlVariable;
    protected GLabel LblValue;
    protected GPanelOperand PnlValue;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqLogicSet Placeholder { get; set; } = new SeqLogicSet();

    #endregion

    #region Constructors

    public SeqLogicSet()
    {
        InitializeComponent();
    }

    public SeqLogicSet(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqLogicSet(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqLogicSet FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicSet>(jsonString);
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
            (PnlVariable, MessageStrings.Variable_Missing),
            (PnlValue, null));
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

        LblVariable.Setup(_scaleFactor);
        LblValue.Setup(_scaleFactor);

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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblVariable, PnlVariable], [LblValue, PnlValue]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// The variable takes the value of the operand (a number, a text, a boolean, a colour...).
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

            var variable = PnlVariable.GetSource<SrcVariable>();
            variable.Value = PnlValue.GetValue();
            variable.UpdateMirrorsVisuals();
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
        LblVariable = FlowControlLayout.CreateLabel("LblVariable");
        PnlVariable = FlowControlLayout.CreateOperandPanel("PnlVariable");
        LblValue = FlowControlLayout.CreateLabel("LblValue");
        PnlValue = FlowControlLayout.CreateOperandPanel("PnlValue");
        SuspendLayout();

        PnlVariable.AcceptedTypes = [typeof(MirVariable)];
        PnlVariable.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlVariable.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlValue.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlValue.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblVariable);
        Controls.Add(PnlVariable);
        Controls.Add(LblValue);
        Controls.Add(PnlValue);
        ResumeLayout(false);
    }

    #endregion
}
