/*
 * Moves an avatar a signed number of steps along the direction it faces, without drawing. The
 * direction radio pair maps to the Directions enum by position, and the avatar and step count come
 * from operand panels. Running turns the avatar's rotation angle into a unit vector and adds that
 * vector, scaled by the steps, to the avatar's position.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Moves an avatar a number of steps forward or backward along the way it faces, without leaving a trace.
/// </summary>
public class SeqAvatarMove : SeqWithInputs
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblSteps;
    protected GPanelOperand PnlSteps;
    protected GLabel LblWay;
    protected RadioButton RdbForward;
    protected RadioButton RdbBackward;
    protected Panel GrpWay;

    public static new SeqAvatarMove Placeholder { get; set; } = new SeqAvatarMove();

    // In the order of the radio buttons (FlowControlLayout.GetChoice).
    public enum Directions { Forward, Backward }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Directions Direction
    {
        // The cast relies on the enum order matching the order of the buttons passed here.
        get => (Directions)FlowControlLayout.GetChoice(RdbForward, RdbBackward);
        set => FlowControlLayout.SetChoice((int)value, RdbForward, RdbBackward);
    }

    #endregion

    #region Constructors

    public SeqAvatarMove()
    {
    }

    public SeqAvatarMove(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, Directions direction)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        Direction = direction;
    }

    [JsonConstructor]
    public SeqAvatarMove(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, Directions direction)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        Direction = direction;
    }

    protected override void InitializeInputs()
    {
        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        LblSteps = FlowControlLayout.CreateLabel("LblSteps");
        PnlSteps = FlowControlLayout.CreateOperandPanel("PnlSteps");
        LblWay = FlowControlLayout.CreateLabel("LblWay");
        RdbForward = FlowControlLayout.CreateRadio("RdbForward");
        RdbBackward = FlowControlLayout.CreateRadio("RdbBackward");
        GrpWay = FlowControlLayout.CreateGroup("GrpWay", RdbForward, RdbBackward);

        // Only avatar mirrors fit PnlAvatar, although RunChecked reads it as a general SrcActor.
        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];

        AddInputs(LblAvatar, PnlAvatar, LblSteps, PnlSteps, LblWay, GrpWay);
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        // Only the direction is added to what the base serializes.
        return FlowControlJson.Serialize(this, ("Direction", Direction));
    }

    public static SeqAvatarMove FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarMove>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // A null message lets an empty step count use the input's generic message.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAvatar, MessageStrings.Avatar_Missing),
            (PnlSteps, null));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblAvatar, PnlAvatar], [LblSteps, PnlSteps], [LblWay, GrpWay]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// Moves the avatar along the way it faces (its rotation angle) by the steps, in units of the
    /// stage's plane.
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        var avatar = PnlAvatar.GetSource<SrcActor>();
        // Steps may be fractional or negative; the double from GetNumber is used as it is.
        double steps = PnlSteps.GetNumber();
        // Backward is the same move with negated steps, so a negative count with Backward moves
        // forward.
        if (Direction == Directions.Backward)
            steps = -steps;

        // The avatar faces along its rotation angle, in degrees anticlockwise from the X axis.
        double radians = avatar.StgRotationAngle * Math.PI / 180d;
        var position = avatar.StgPosition;
        // Example: at (10, 20) facing 90° with 5 steps forward, cos is about 0 and sin is 1,
        // giving about (10, 25). Facing 0° and Backward gives (5, 20). The result is narrowed to
        // float, and unlike SeqAvatarPosition no DrawTrace is called.
        avatar.StgPosition = new GPoint((float)(position.X + steps * Math.Cos(radians)), (float)(position.Y + steps * Math.Sin(radians)));
        return Task.FromResult(true);
    }

    #endregion
}
