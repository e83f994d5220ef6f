/*
 * Shows a message in a balloon next to an avatar on the stage, and may ask the user for an answer.
 * It adds an avatar input, a left/right balloon side and a yes/no answer choice to the dialog
 * inputs of SeqDialog. It also supplies the balloon side, tip corner, voice and location that the
 * base asks for. The chosen side decides both where the balloon sits and which lower corner its
 * tip uses, and the answer choice switches between the answer inputs and the no-answer inputs.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An avatar says or thinks a message in a balloon beside it on the stage; it may ask the user
/// for an answer, which goes to a variable.
/// </summary>
public class SeqAvatarInteract : SeqDialog
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblBalloonPosition;
    protected RadioButton RdbBalloonPositionLeft;
    protected RadioButton RdbBalloonPositionRight;
    protected Panel GrpBalloonPosition;
    protected RadioButton RdbAnswerYes;
    protected RadioButton RdbAnswerNo;
    protected Panel GrpAnswer;

    public static new SeqAvatarInteract Placeholder { get; set; } = new SeqAvatarInteract();

    /// <summary>
    /// The side of the avatar the balloon stands on.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override DialogBox.BalloonPositions BalloonPosition
    {
        get => RdbBalloonPositionLeft.Checked ? DialogBox.BalloonPositions.Left : DialogBox.BalloonPositions.Right;
        set => CheckPair(RdbBalloonPositionLeft, RdbBalloonPositionRight, value == DialogBox.BalloonPositions.Left);
    }

    /// <summary>
    /// Whether the user is asked for an answer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool HasAnswer
    {
        get => RdbAnswerYes.Checked;
        set
        {
            CheckPair(RdbAnswerYes, RdbAnswerNo, value);
            // The answer and no-answer inputs swap their enabled state with this choice.
            UpdateEnabledInputs();
        }
    }

    /// <summary>
    /// The tip points at the avatar, so it is on the side of the balloon facing it.
    /// </summary>
    protected override DialogBox.BalloonTipPositions BalloonTipPosition =>
        BalloonPosition == DialogBox.BalloonPositions.Left ? DialogBox.BalloonTipPositions.RightBottom : DialogBox.BalloonTipPositions.LeftBottom;

    /// <summary>
    /// Text-to-speech for this block uses the avatar voice.
    /// </summary>
    protected override SpeechHelper.Voices Voice => SpeechHelper.Voices.Avatar;

    #endregion

    #region Constructors

    public SeqAvatarInteract()
    {
    }

    public SeqAvatarInteract(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        // Both constructors pass the dialog settings on through the same SetDialogValues call.
        SetDialogValues(dialogType, balloonPosition, textToSpeech, hasAnswer, answerType, noAnswerType, holdRun);
    }

    [JsonConstructor]
    public SeqAvatarInteract(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        SetDialogValues(dialogType, balloonPosition, textToSpeech, hasAnswer, answerType, noAnswerType, holdRun);
    }

    #endregion

    #region Json

    public static SeqAvatarInteract FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarInteract>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // The avatar check comes first, and || stops there: when the avatar is missing, the
        // dialog's own checks do not run and their messages are not shown.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage, (PnlAvatar, MessageStrings.Avatar_Missing))
            || base.CheckHasErrors(showMessage);
    }

    #endregion

    #region Visuals

    /// <summary>
    /// Only the inputs of the chosen way of answering can be filled.
    /// </summary>
    protected override void UpdateEnabledInputs()
    {
        base.UpdateEnabledInputs();

        // LblVariable follows the answer inputs, so the variable label greys out with them when no
        // answer is asked.
        GrpAnswerYes.Enabled = LblVariable.Enabled = IsEditable && HasAnswer;
        GrpAnswerNo.Enabled = IsEditable && !HasAnswer;
    }

    #endregion

    #region Execution

    /// <summary>
    /// Beside the avatar, on the chosen side, its bottom level with the avatar's middle; in the
    /// middle of the stage when the avatar is not shown.
    /// </summary>
    protected override Point GetBalloonLocation(Stage stage, DialogBoxIn balloon)
    {
        var bounds = stage.GetActorControlBounds(PnlAvatar.GetSource<SrcActor>());

        // Empty bounds fall back to the base location rather than placing the balloon against a
        // zero rectangle.
        if (bounds.IsEmpty)
            return base.GetBalloonLocation(stage, balloon);
        // Example: bounds at Left 100, Top 50, 40 wide and 60 high, with a 120 by 80 balloon. Left
        // gives (-20, 0) and right gives (140, 0), so the balloon's bottom sits at 80, the
        // avatar's middle. Height / 2 is integer division.
        if (BalloonPosition == DialogBox.BalloonPositions.Left)
            return new Point(bounds.Left - balloon.Width, bounds.Top + bounds.Height / 2 - balloon.Height);
        return new Point(bounds.Right, bounds.Top + bounds.Height / 2 - balloon.Height);
    }

    #endregion

    #region Designer

    protected override void InitializeInputs()
    {
        // The rows below place inputs this method does not create, such as LblMessage, LblAnswer
        // and LblVariable, so the base's inputs come first.
        base.InitializeInputs();

        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        // Only avatar mirrors fit the avatar input.
        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        LblBalloonPosition = FlowControlLayout.CreateLabel("LblBalloonPosition");
        RdbBalloonPositionLeft = FlowControlLayout.CreateRadio("RdbBalloonPositionLeft");
        RdbBalloonPositionRight = FlowControlLayout.CreateRadio("RdbBalloonPositionRight");
        GrpBalloonPosition = FlowControlLayout.CreateGroup("GrpBalloonPosition", RdbBalloonPositionLeft, RdbBalloonPositionRight);
        RdbAnswerYes = FlowControlLayout.CreateRadio("RdbAnswerYes");
        RdbAnswerNo = FlowControlLayout.CreateRadio("RdbAnswerNo");
        GrpAnswer = FlowControlLayout.CreateGroup("GrpAnswer", RdbAnswerYes, RdbAnswerNo);
        CreateAnswerInputs();
        CreateNoAnswerInputs();
        // The layout is given here row by row: avatar, message, dialog type, balloon side and
        // answer choice, then the answer inputs, the no-answer inputs and the hold and speech row.
        AddRows([LblAvatar, PnlAvatar], [LblMessage, PnlMessage], [LblDialogType, GrpDialogType], [LblBalloonPosition, GrpBalloonPosition], [LblAnswer, GrpAnswer], [GrpAnswerYes, LblVariable, PnlVariable], [GrpAnswerNo, PnlSeconds], [ChkHoldRun, BtnTextToSpeech]);
    }

    #endregion
}
