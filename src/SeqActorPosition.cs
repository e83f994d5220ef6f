using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Puts an actor (a mirror in PnlActor) at (X, Y) on the stage, turned to the rotation angle: the
/// avatar and object Position blocks.
/// </summary>
public abstract class SeqActorPosition : SeqWithInputs
{
    #region Properties

    protected GLabel LblActor;
    protected GPanelOperand PnlActor;
    protected GPanelOperand PnlPositionX;
    protected GPanelOperand PnlPositionY;
    protected GLabel LblRotationAngle;
    protected GPanelOperand PnlRotationAngle;

    /// <summary>
    /// The mirror type PnlActor takes.
    /// </summary>
    protected abstract Type ActorMirrorType { get; }

    /// <summary>
    /// The message for an empty PnlActor; null: the input's own, generic one.
    /// </summary>
    protected virtual string ActorMissingMessage => null;

    #endregion

    #region Constructors

    protected SeqActorPosition()
    {
    }

    protected SeqActorPosition(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    protected SeqActorPosition(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    protected override void InitializeInputs()
    {
        LblActor = FlowControlLayout.CreateLabel("LblActor");
        PnlActor = FlowControlLayout.CreateOperandPanel("PnlActor");
        PnlPositionX = FlowControlLayout.CreateOperandPanel("PnlPositionX");
        PnlPositionY = FlowControlLayout.CreateOperandPanel("PnlPositionY");
        LblRotationAngle = FlowControlLayout.CreateLabel("LblRotationAngle");
        PnlRotationAngle = FlowControlLayout.CreateOperandPanel("PnlRotationAngle");

        PnlActor.AcceptedTypes = [ActorMirrorType];

        AddInputs(LblActor, PnlActor, PnlPositionX, PnlPositionY, LblRotationAngle, PnlRotationAngle);
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlActor, ActorMissingMessage),
            (PnlPositionX, null),
            (PnlPositionY, null),
            (PnlRotationAngle, null));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblActor, PnlActor], [PnlPositionX, PnlPositionY], [LblRotationAngle, PnlRotationAngle]];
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
    /// Puts the actor at the position, turned to the angle (degrees, anticlockwise).
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        var actor = PnlActor.GetSource<SrcActor>();
        var position = new GPoint((float)PnlPositionX.GetNumber(), (float)PnlPositionY.GetNumber());
        float angle = (float)PnlRotationAngle.GetNumber();

        DrawTrace(stage, actor, position);

        actor.StgPosition = position;
        actor.StgRotationAngle = angle;
        return Task.FromResult(true);
    }

    /// <summary>
    /// Draws the way from where the actor stands to the position, before it goes there; an
    /// object leaves no trace.
    /// </summary>
    protected virtual void DrawTrace(Stage stage, SrcActor actor, GPoint position)
    {
    }

    #endregion
}
