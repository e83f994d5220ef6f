/*
 * Makes a flowchart block that turns an avatar on the stage by a number of degrees.
 * InitializeInputs builds the avatar input, the pair of direction radios and the angle input, and
 * GetInputRows lays them out as label and input rows. The direction is held only by the radio
 * buttons: ToJson writes it out, and the JSON constructor sets it back. Running adds the angle to
 * the avatar's current rotation or takes it away, then wraps the result into [0, 360).
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Turns an avatar left (anticlockwise) or right (clockwise) by an angle in degrees.
/// </summary>
public class SeqAvatarRotate : SeqWithInputs
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblDirection;
    protected RadioButton RdbLeft;
    protected RadioButton RdbRight;
    protected Panel GrpDirection;
    protected GLabel LblRotationAngle;
    protected GPanelOperand PnlRotationAngle;

    public static new SeqAvatarRotate Placeholder { get; set; } = new SeqAvatarRotate();

    // In the order of the radio buttons (FlowControlLayout.GetChoice).
    public enum Directions { Left, Right }

    /// <summary>
    /// Kept out of designer serialization; the radio buttons hold the value, and ToJson saves it.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Directions Direction
    {
        // The index of the checked radio is cast straight to the enum, so RdbLeft must stay first
        // in both calls to match Left = 0.
        get => (Directions)FlowControlLayout.GetChoice(RdbLeft, RdbRight);
        set => FlowControlLayout.SetChoice((int)value, RdbLeft, RdbRight);
    }

    #endregion

    #region Constructors

    public SeqAvatarRotate()
    {
    }

    public SeqAvatarRotate(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, Directions direction)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        Direction = direction;
    }

    [JsonConstructor]
    public SeqAvatarRotate(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, Directions direction)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        Direction = direction;
    }

    protected override void InitializeInputs()
    {
        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        LblDirection = FlowControlLayout.CreateLabel("LblDirection");
        RdbLeft = FlowControlLayout.CreateRadio("RdbLeft");
        RdbRight = FlowControlLayout.CreateRadio("RdbRight");
        GrpDirection = FlowControlLayout.CreateGroup("GrpDirection", RdbLeft, RdbRight);
        LblRotationAngle = FlowControlLayout.CreateLabel("LblRotationAngle");
        PnlRotationAngle = FlowControlLayout.CreateOperandPanel("PnlRotationAngle");

        // Only avatar mirrors can be dropped on this input, which RunChecked then reads as a
        // SrcActor.
        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];

        AddInputs(LblAvatar, PnlAvatar, LblDirection, GrpDirection, LblRotationAngle, PnlRotationAngle);
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        // The direction is added to the JSON by name, so that it comes back through the direction
        // parameter of the JSON constructor.
        return FlowControlJson.Serialize(this, ("Direction", Direction));
    }

    public static SeqAvatarRotate FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarRotate>(jsonString);

    /// <summary>
    /// No legacy version is converted: the string comes back as given.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAvatar, MessageStrings.Avatar_Missing),
            (PnlRotationAngle, null));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblAvatar, PnlAvatar], [LblDirection, GrpDirection], [LblRotationAngle, PnlRotationAngle]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// Turns the avatar: left adds the angle (anticlockwise), right takes it away.
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        var avatar = PnlAvatar.GetSource<SrcActor>();
        float angle = (float)PnlRotationAngle.GetNumber();
        // Example: at 350 degrees, turning left by 30 gives 380, which wraps to 20; at 10 degrees,
        // turning right by 30 gives -20, which the next steps turn into 340.
        float rotation = avatar.StgRotationAngle + (Direction == Directions.Left ? angle : -angle);

        // Kept within [0, 360).
        rotation %= 360f;
        // C#'s % keeps the sign of the dividend, so a negative sum stays negative after it; one
        // addition of 360 brings it back into range.
        if (rotation < 0)
            rotation += 360f;

        avatar.StgRotationAngle = rotation;
        // The turn takes effect at once, so the task is returned already complete.
        return Task.FromResult(true);
    }

    #endregion
}
