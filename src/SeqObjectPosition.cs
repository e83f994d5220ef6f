using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Puts an object (a mirror in PnlActor) at (X, Y) on the stage, turned to the rotation angle.
/// </summary>
public class SeqObjectPosition : FlwSequential
{
    #region Properties

    protected GLabel LblActor;
    protected GPanelOperand PnlActor;
    protected GPanelOperand PnlPositionX;
    protected GPanelOperand PnlPositionY;
    protected GLabel LblRotationAngle;
    protected GPanelOperand PnlRotationAngle;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqObjectPosition Placeholder { get; set; } = new SeqObjectPosition();

    #endregion

    #region Constructors

    public SeqObjectPosition()
    {
        InitializeComponent();
    }

    public SeqObjectPosition(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqObjectPosition(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqObjectPosition FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqObjectPosition>(jsonString);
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
            (PnlPositionX, null),
            (PnlPositionY, null),
            (PnlRotationAngle, null));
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

        LblActor.Setup(_scaleFactor);
        LblRotationAngle.Setup(_scaleFactor);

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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblActor, PnlActor], [PnlPositionX, PnlPositionY], [LblRotationAngle, PnlRotationAngle]);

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
        LocalizationHelper.Localize("SeqActorPosition", this);

        base.Localize(bypassDerivedClass);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Puts the object at the position, turned to the angle (degrees, anticlockwise).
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

            var actor = PnlActor.GetSource<SrcActor>();
            var position = new GPoint((float)PnlPositionX.GetNumber(), (float)PnlPositionY.GetNumber());
            float angle = (float)PnlRotationAngle.GetNumber();

            actor.StgPosition = position;
            actor.StgRotationAngle = angle;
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
        LblActor = FlowControlLayout.CreateLabel("LblActor");
        PnlActor = FlowControlLayout.CreateOperandPanel("PnlActor");
        PnlPositionX = FlowControlLayout.CreateOperandPanel("PnlPositionX");
        PnlPositionY = FlowControlLayout.CreateOperandPanel("PnlPositionY");
        LblRotationAngle = FlowControlLayout.CreateLabel("LblRotationAngle");
        PnlRotationAngle = FlowControlLayout.CreateOperandPanel("PnlRotationAngle");
        SuspendLayout();

        PnlActor.AcceptedTypes = [typeof(MirActObject)];
        PnlActor.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlActor.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlPositionX.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPositionX.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlPositionY.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPositionY.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlRotationAngle.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlRotationAngle.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblActor);
        Controls.Add(PnlActor);
        Controls.Add(PnlPositionX);
        Controls.Add(PnlPositionY);
        Controls.Add(LblRotationAngle);
        Controls.Add(PnlRotationAngle);
        ResumeLayout(false);
    }

    #endregion
}
