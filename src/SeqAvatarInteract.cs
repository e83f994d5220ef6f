using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An avatar says or thinks a message in a balloon beside it on the stage; it may ask the user
/// for an answer, which goes to a variable.
/// </summary>
public class SeqAvatarInteract : FlwSequential
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblMessage;
    protected GPanelOperand PnlMessage;
    protected GLabel LblDialogType;
    protected RadioButton RdbDialogTypeSpeak;
    protected RadioButton RdbDialogTypeThink;
    protected Panel GrpDialogType;
    protected GLabel LblBalloonPosition;
    protected RadioButton RdbBalloonPositionLeft;
    protected RadioButton RdbBalloonPositionRight;
    protected Panel GrpBalloonPosition;
    protected GLabel LblAnswer;
    protected RadioButton RdbAnswerYes;
    protected RadioButton RdbAnswerNo;
    protected Panel GrpAnswer;
    protected RadioButton RdbAnswerYesFree;
    protected RadioButton RdbAnswerYesBoolean;
    protected Panel GrpAnswerYes;
    protected GLabel LblVariable;
    protected GPanelOperand PnlVariable;
    protected RadioButton RdbAnswerNoConfirmation;
    protected RadioButton RdbAnswerNoSeconds;
    protected Panel GrpAnswerNo;
    protected GPanelOperand PnlSeconds;
    protected GCheckBox ChkHoldRun;
    protected GButtonSmall BtnTextToSpeech;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqAvatarInteract Placeholder { get; set; } = new SeqAvatarInteract();

    private bool _textToSpeech;

    /// <summary>
    /// Speak or think balloon.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBox.DialogTypes DialogType
    {
        get => RdbDialogTypeThink.Checked ? DialogBox.DialogTypes.Think : DialogBox.DialogTypes.Speak;
        set
        {
            RdbDialogTypeSpeak.Checked = value != DialogBox.DialogTypes.Think;
            RdbDialogTypeThink.Checked = value == DialogBox.DialogTypes.Think;
        }
    }

    /// <summary>
    /// The side of the avatar the balloon stands on.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBox.BalloonPositions BalloonPosition
    {
        get => RdbBalloonPositionLeft.Checked ? DialogBox.BalloonPositions.Left : DialogBox.BalloonPositions.Right;
        set
        {
            RdbBalloonPositionLeft.Checked = value == DialogBox.BalloonPositions.Left;
            RdbBalloonPositionRight.Checked = value != DialogBox.BalloonPositions.Left;
        }
    }

    /// <summary>
    /// Whether the text is also spoken (when text to speech is on in the settings).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool TextToSpeech
    {
        get => _textToSpeech;
        set
        {
            _textToSpeech = value;
            BtnTextToSpeech.UnscaledBackgroundImage = value ? SmallIcons.AudioEnabled : SmallIcons.AudioDisabled;
        }
    }

    /// <summary>
    /// Whether the user is asked for an answer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasAnswer
    {
        get => RdbAnswerYes.Checked;
        set
        {
            RdbAnswerYes.Checked = value;
            RdbAnswerNo.Checked = !value;
            UpdateEnabledInputs();
        }
    }

    /// <summary>
    /// The answer asked for: typed text (Free) or the Yes/No buttons (Confirmation), which give a
    /// boolean. It goes to the variable in PnlVariable.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBoxIn.AnswerTypes AnswerType
    {
        get => RdbAnswerYesBoolean.Checked ? DialogBoxIn.AnswerTypes.Confirmation : DialogBoxIn.AnswerTypes.Free;
        set
        {
            RdbAnswerYesFree.Checked = value != DialogBoxIn.AnswerTypes.Confirmation;
            RdbAnswerYesBoolean.Checked = value == DialogBoxIn.AnswerTypes.Confirmation;
        }
    }

    /// <summary>
    /// How a message that asks nothing goes away: once the user confirms it (Confirmation), or by
    /// itself after the seconds in PnlSeconds (Free: no confirmation is waited for).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBoxIn.AnswerTypes NoAnswerType
    {
        get => RdbAnswerNoSeconds.Checked ? DialogBoxIn.AnswerTypes.Free : DialogBoxIn.AnswerTypes.Confirmation;
        set
        {
            RdbAnswerNoConfirmation.Checked = value == DialogBoxIn.AnswerTypes.Confirmation;
            RdbAnswerNoSeconds.Checked = value != DialogBoxIn.AnswerTypes.Confirmation;
            UpdateEnabledInputs();
        }
    }

    /// <summary>
    /// Whether the run waits while the message is shown.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HoldRun
    {
        get => ChkHoldRun.Checked;
        set => ChkHoldRun.Checked = value;
    }

    #endregion

    #region Constructors

    public SeqAvatarInteract()
    {
        InitializeComponent();
    }

    public SeqAvatarInteract(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        DialogType = dialogType;
        BalloonPosition = balloonPosition;
        TextToSpeech = textToSpeech;
        HasAnswer = hasAnswer;
        AnswerType = answerType;
        NoAnswerType = noAnswerType;
        HoldRun = holdRun;
    }

    [JsonConstructor]
    public SeqAvatarInteract(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        DialogType = dialogType;
        BalloonPosition = balloonPosition;
        TextToSpeech = textToSpeech;
        HasAnswer = hasAnswer;
        AnswerType = answerType;
        NoAnswerType = noAnswerType;
        HoldRun = holdRun;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("DialogType", DialogType), ("BalloonPosition", BalloonPosition), ("TextToSpeech", TextToSpeech), ("HasAnswer", HasAnswer), ("AnswerType", AnswerType), ("NoAnswerType", NoAnswerType), ("HoldRun", HoldRun));
    }

    public static SeqAvatarInteract FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarInteract>(jsonString);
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

        UpdateEnabledInputs();
        Project.SetEditing();
    }

    /// <summary>
    /// The button switches speaking the text on and off.
    /// </summary>
    private void BtnTextToSpeech_MouseClick(object sender, MouseEventArgs e)
    {
        TextToSpeech = !TextToSpeech;
        Project.SetEditing();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAvatar, MessageStrings.Avatar_Missing),
            (PnlMessage, null),
            (HasAnswer ? PnlVariable : null, MessageStrings.Variable_Missing),
            (!HasAnswer && NoAnswerType != DialogBoxIn.AnswerTypes.Confirmation ? PnlSeconds : null, null)))
            return true;

        return false;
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

        FlowControlLayout.EnableGroups(_editMode, GrpDialogType, GrpBalloonPosition, GrpAnswer, GrpAnswerYes, GrpAnswerNo);
        UpdateEnabledInputs();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblAvatar.Setup(_scaleFactor);
        LblMessage.Setup(_scaleFactor);
        LblDialogType.Setup(_scaleFactor);
        LblBalloonPosition.Setup(_scaleFactor);
        LblAnswer.Setup(_scaleFactor);
        LblVariable.Setup(_scaleFactor);
        ChkHoldRun.Setup(_scaleFactor);
        BtnTextToSpeech.Setup(_scaleFactor, TextToSpeech ? SmallIcons.AudioEnabled : SmallIcons.AudioDisabled);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        FlowControlLayout.ArrangeGroup(GrpDialogType, _scaleFactor, Spc);
        FlowControlLayout.ArrangeGroup(GrpBalloonPosition, _scaleFactor, Spc);
        FlowControlLayout.ArrangeGroup(GrpAnswer, _scaleFactor, Spc);
        FlowControlLayout.ArrangeGroup(GrpAnswerYes, _scaleFactor, Spc);
        FlowControlLayout.ArrangeGroup(GrpAnswerNo, _scaleFactor, Spc);
        // A button is not hidden with the other inputs when the block collapses.
        BtnTextToSpeech.Visible = Expanded;

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAvatar, PnlAvatar], [LblMessage, PnlMessage], [LblDialogType, GrpDialogType], [LblBalloonPosition, GrpBalloonPosition], [LblAnswer, GrpAnswer], [GrpAnswerYes, LblVariable, PnlVariable], [GrpAnswerNo, PnlSeconds], [ChkHoldRun, BtnTextToSpeech]);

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
        LocalizationHelper.Localize("SeqInteract", this);

        base.Localize(bypassDerivedClass);
    }

    /// <summary>
    /// Only the inputs of the chosen way of answering can be filled.
    /// </summary>
    private void UpdateEnabledInputs()
    {
        GrpAnswerYes.Enabled = LblVariable.Enabled = PnlVariable.Enabled = IsEditable && HasAnswer;
        GrpAnswerNo.Enabled = IsEditable && !HasAnswer;
        PnlSeconds.Enabled = IsEditable && !HasAnswer && NoAnswerType != DialogBoxIn.AnswerTypes.Confirmation;
    }

    #endregion

    #region Execution

    /// <summary>
    /// The avatar says or thinks the message in a balloon beside it. With an answer, the run waits
    /// for it and the variable takes it (a typed number becomes a number, Yes/No a boolean); without
    /// one, the balloon stays until confirmed or for the seconds, and the run waits for that only when
    /// it is held. Stopping the run takes the balloon away.
    /// </summary>
    public override async Task<bool> Run(Stage stage)
    {
        DialogBoxIn balloon = null;
        try
        {
            if (CheckHasErrors(true))
            {
                HasErrors = true;
                return false;
            }

            string message = PnlMessage.GetText();
            var avatar = PnlAvatar.GetSource<SrcActor>();
            var variable = HasAnswer ? PnlVariable.GetSource<SrcVariable>() : null;
            double seconds = !HasAnswer && NoAnswerType != DialogBoxIn.AnswerTypes.Confirmation ? GetSeconds() : 0;
            var tipPosition = BalloonPosition == DialogBox.BalloonPositions.Left ? DialogBox.BalloonTipPositions.RightBottom : DialogBox.BalloonTipPositions.LeftBottom;
            balloon = new DialogBoxIn(DialogType, tipPosition) { Parent = stage.DrawingSurface };

            var runToken = SrcFlowchart.RunCancellationToken;
            using var registration = runToken.Register(balloon.Terminate);
            Speak(message);

            if (HasAnswer)
            {
                var answerTask = balloon.AskAsync(message, AnswerType);
                PlaceBalloon(stage, balloon, avatar);
                object answer = await answerTask;

                variable.Value = answer is string text ? SrcVariable.ParseValue(text) : answer;
                variable.UpdateMirrorsVisuals();
                return true;
            }

            Task closing;
            if (NoAnswerType == DialogBoxIn.AnswerTypes.Confirmation)
            {
                closing = balloon.AskAsync(message, DialogBoxIn.AnswerTypes.Confirmation);
            }
            else
            {
                balloon.ShowMessage(message);
                closing = Task.Delay(TimeSpan.FromSeconds(seconds), runToken);
            }
            PlaceBalloon(stage, balloon, avatar);

            if (HoldRun)
            {
                await closing;
                return true;
            }

            // The run goes on; the balloon goes away by itself.
            _ = CloseWhenDoneAsync(balloon, closing, runToken);
            balloon = null;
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
        finally
        {
            balloon?.Dispose();
        }
    }

    private double GetSeconds()
    {
        double seconds = PnlSeconds.GetNumber();
        if (seconds < 0 || seconds > int.MaxValue / 1000.0)
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, PnlSeconds.Operand);

        return seconds;
    }

    /// <summary>
    /// A balloon the run did not wait for goes once confirmed, once its time is over or when the
    /// run is stopped.
    /// </summary>
    private static async Task CloseWhenDoneAsync(DialogBoxIn balloon, Task closing, CancellationToken runToken)
    {
        using (runToken.Register(balloon.Terminate))
        {
            try
            {
                await closing;
            }
            catch (OperationCanceledException)
            {
            }
        }

        balloon.Dispose();
    }

    /// <summary>
    /// The text is spoken too when the block asks for it and text to speech is on.
    /// </summary>
    private void Speak(string message)
    {
        if (TextToSpeech && SettingsHelper.General_TextToSpeech)
            SpeechHelper.Speak(message, SpeechHelper.Voices.Avatar);
    }

    /// <summary>
    /// Beside the avatar, on the chosen side, its bottom level with the avatar's middle; in the
    /// middle of the stage when the avatar is not shown. Always inside the stage.
    /// </summary>
    private void PlaceBalloon(Stage stage, DialogBoxIn balloon, SrcActor avatar)
    {
        var surface = stage.DrawingSurface.ClientSize;
        var bounds = stage.GetActorControlBounds(avatar);

        Point location;
        if (bounds.IsEmpty)
            location = new Point((surface.Width - balloon.Width) / 2, (surface.Height - balloon.Height) / 2);
        else if (BalloonPosition == DialogBox.BalloonPositions.Left)
            location = new Point(bounds.Left - balloon.Width, bounds.Top + bounds.Height / 2 - balloon.Height);
        else
            location = new Point(bounds.Right, bounds.Top + bounds.Height / 2 - balloon.Height);

        balloon.Location = new Point(Math.Max(0, Math.Min(location.X, surface.Width - balloon.Width)), Math.Max(0, Math.Min(location.Y, surface.Height - balloon.Height)));
        balloon.BringToFront();
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        LblMessage = FlowControlLayout.CreateLabel("LblMessage");
        PnlMessage = FlowControlLayout.CreateOperandPanel("PnlMessage");
        LblDialogType = FlowControlLayout.CreateLabel("LblDialogType");
        RdbDialogTypeSpeak = FlowControlLayout.CreateRadio("RdbDialogTypeSpeak");
        RdbDialogTypeThink = FlowControlLayout.CreateRadio("RdbDialogTypeThink");
        GrpDialogType = FlowControlLayout.CreateGroup("GrpDialogType", RdbDialogTypeSpeak, RdbDialogTypeThink);
        LblBalloonPosition = FlowControlLayout.CreateLabel("LblBalloonPosition");
        RdbBalloonPositionLeft = FlowControlLayout.CreateRadio("RdbBalloonPositionLeft");
        RdbBalloonPositionRight = FlowControlLayout.CreateRadio("RdbBalloonPositionRight");
        GrpBalloonPosition = FlowControlLayout.CreateGroup("GrpBalloonPosition", RdbBalloonPositionLeft, RdbBalloonPositionRight);
        LblAnswer = FlowControlLayout.CreateLabel("LblAnswer");
        RdbAnswerYes = FlowControlLayout.CreateRadio("RdbAnswerYes");
        RdbAnswerNo = FlowControlLayout.CreateRadio("RdbAnswerNo");
        GrpAnswer = FlowControlLayout.CreateGroup("GrpAnswer", RdbAnswerYes, RdbAnswerNo);
        RdbAnswerYesFree = FlowControlLayout.CreateRadio("RdbAnswerYesFree");
        RdbAnswerYesBoolean = FlowControlLayout.CreateRadio("RdbAnswerYesBoolean");
        GrpAnswerYes = FlowControlLayout.CreateGroup("GrpAnswerYes", RdbAnswerYesFree, RdbAnswerYesBoolean);
        LblVariable = FlowControlLayout.CreateLabel("LblVariable");
        PnlVariable = FlowControlLayout.CreateOperandPanel("PnlVariable");
        RdbAnswerNoConfirmation = FlowControlLayout.CreateRadio("RdbAnswerNoConfirmation");
        RdbAnswerNoSeconds = FlowControlLayout.CreateRadio("RdbAnswerNoSeconds");
        GrpAnswerNo = FlowControlLayout.CreateGroup("GrpAnswerNo", RdbAnswerNoConfirmation, RdbAnswerNoSeconds);
        PnlSeconds = FlowControlLayout.CreateOperandPanel("PnlSeconds");
        ChkHoldRun = new GCheckBox { Name = "ChkHoldRun" };
        BtnTextToSpeech = new GButtonSmall { Name = "BtnTextToSpeech" };
        SuspendLayout();

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        PnlAvatar.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAvatar.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlMessage.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlMessage.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbDialogTypeSpeak.CheckedChanged += Option_CheckedChanged;
        RdbDialogTypeThink.CheckedChanged += Option_CheckedChanged;
        RdbBalloonPositionLeft.CheckedChanged += Option_CheckedChanged;
        RdbBalloonPositionRight.CheckedChanged += Option_CheckedChanged;
        RdbAnswerYes.CheckedChanged += Option_CheckedChanged;
        RdbAnswerNo.CheckedChanged += Option_CheckedChanged;
        RdbAnswerYesFree.CheckedChanged += Option_CheckedChanged;
        RdbAnswerYesBoolean.CheckedChanged += Option_CheckedChanged;
        PnlVariable.AcceptedTypes = [typeof(MirVariable)];
        PnlVariable.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlVariable.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbAnswerNoConfirmation.CheckedChanged += Option_CheckedChanged;
        RdbAnswerNoSeconds.CheckedChanged += Option_CheckedChanged;
        PnlSeconds.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlSeconds.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        ChkHoldRun.CheckedChanged += Option_CheckedChanged;
        BtnTextToSpeech.MouseClick += BtnTextToSpeech_MouseClick;

        Controls.Add(LblAvatar);
        Controls.Add(PnlAvatar);
        Controls.Add(LblMessage);
        Controls.Add(PnlMessage);
        Controls.Add(LblDialogType);
        Controls.Add(GrpDialogType);
        Controls.Add(LblBalloonPosition);
        Controls.Add(GrpBalloonPosition);
        Controls.Add(LblAnswer);
        Controls.Add(GrpAnswer);
        Controls.Add(GrpAnswerYes);
        Controls.Add(LblVariable);
        Controls.Add(PnlVariable);
        Controls.Add(GrpAnswerNo);
        Controls.Add(PnlSeconds);
        Controls.Add(ChkHoldRun);
        Controls.Add(BtnTextToSpeech);
        ResumeLayout(false);
    }

    #endregion
}
