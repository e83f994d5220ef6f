using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Puts an avatar (a mirror in PnlActor) at (X, Y) on the stage, turned to the rotation angle, leaving a trace with its pencil.
/// </summary>
public class SeqAvatarPosition : FlwSequential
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

    public static new SeqAvatarPosition Placeholder { get; set; } = new SeqAvatarPosition();

    #endregion

    #region Constructors

    public SeqAvatarPosition()
    {
        InitializeComponent();
    }

    public SeqAvatarPosition(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqAvatarPosition(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqAvatarPosition FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarPosition>(jsonString);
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
            (PnlActor, MessageStrings.Avatar_Missing),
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
    /// Puts the avatar at the position, turned to the angle (degrees, anticlockwise), drawing the
    /// trace of the way with the avatar's pencil.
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

            var avatar = PnlActor.GetSource<SrcActAvatar>();
            var from = avatar.StgPosition;
            var to = new GPoint((float)PnlPositionX.GetNumber(), (float)PnlPositionY.GetNumber());
            float angle = (float)PnlRotationAngle.GetNumber();

            // The trace goes from where the avatar was to where it goes, with its pencil if it has one.
            if (avatar.Pencil != null)
            {
                using var pen = avatar.Pencil.GetPen();
                stage.DrawGeometry(new DrwLine(pen, Stage.CartesianToWorld(new PointF(from.X, from.Y)), Stage.CartesianToWorld(new PointF(to.X, to.Y))));
            }

            avatar.StgPosition = to;
            avatar.StgRotationAngle = angle;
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

        PnlActor.AcceptedTypes = [typeof(MirActAvatar)];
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
