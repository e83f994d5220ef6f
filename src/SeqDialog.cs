using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A block that shows a message in a balloon on the stage: SeqLogicOutput, SeqLogicInput and
/// SeqAvatarInteract. In its InitializeInputs, each one builds the inputs it has with the Create*
/// methods and gives their rows to AddRows; the inputs it lacks stay null and are skipped here.
/// Without the answer inputs (CreateAnswerInputs) a block never asks for an answer, without the
/// ones of a message that asks nothing (CreateNoAnswerInputs) it always asks, and without the font
/// inputs (CreateFontInputs) its balloon has DialogBoxIn's own font.
/// </summary>
public abstract class SeqDialog : SeqWithInputs
{
    #region Properties

    protected GLabel LblMessage;
    protected GPanelOperand PnlMessage;
    protected GLabel LblDialogType;
    protected RadioButton RdbDialogTypeSpeak;
    protected RadioButton RdbDialogTypeThink;
    protected Panel GrpDialogType;
    protected GLabel LblAnswer;
    protected GCheckBox ChkHoldRun;
    protected GButtonSmall BtnTextToSpeech;

    protected GLabel LblFont;
    protected GPanelOperand PnlFont;
    protected TextBox TxtFontSize;

    protected RadioButton RdbAnswerYesFree;
    protected RadioButton RdbAnswerYesBoolean;
    protected Panel GrpAnswerYes;
    protected GLabel LblVariable;
    protected GPanelOperand PnlVariable;

    protected RadioButton RdbAnswerNoConfirmation;
    protected RadioButton RdbAnswerNoSeconds;
    protected Panel GrpAnswerNo;
    protected GPanelOperand PnlSeconds;

    /// <summary>
    /// The inputs in the rows they stand in, top to bottom.
    /// </summary>
    private Control[][] _rows = [];

    /// <summary>
    /// The size, in points, a new block shows its text at.
    /// </summary>
    private const float DEFAULT_FONT_SIZE = 12f;

    /// <summary>
    /// The font of the text when PnlFont is left empty.
    /// </summary>
    private const string DEFAULT_FONT_NAME = "Segoe UI";

    private bool _textToSpeech;
    private DialogBoxIn.AnswerTypes _answerType;
    private DialogBoxIn.AnswerTypes _noAnswerType;

    /// <summary>
    /// Speak or think balloon.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBox.DialogTypes DialogType
    {
        get => RdbDialogTypeThink.Checked ? DialogBox.DialogTypes.Think : DialogBox.DialogTypes.Speak;
        set => CheckPair(RdbDialogTypeSpeak, RdbDialogTypeThink, value != DialogBox.DialogTypes.Think);
    }

    /// <summary>
    /// No avatar says the message, so the balloon stands on none of its sides (None).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual DialogBox.BalloonPositions BalloonPosition { get; set; }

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
    /// Whether the user is asked for an answer. A block that offers no choice asks when it has the
    /// inputs for an answer (an input always, an output never); the value set is only kept in the
    /// project file.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool HasAnswer
    {
        get => GrpAnswerYes != null;
        set { }
    }

    /// <summary>
    /// The answer asked for: typed text (Free) or the Yes/No buttons (Confirmation), which give a
    /// boolean. It goes to the variable in PnlVariable. Only kept for the project file by a block
    /// that asks nothing.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBoxIn.AnswerTypes AnswerType
    {
        get => GrpAnswerYes == null ? _answerType
            : RdbAnswerYesBoolean.Checked ? DialogBoxIn.AnswerTypes.Confirmation : DialogBoxIn.AnswerTypes.Free;
        set
        {
            _answerType = value;
            if (GrpAnswerYes != null)
                CheckPair(RdbAnswerYesFree, RdbAnswerYesBoolean, value != DialogBoxIn.AnswerTypes.Confirmation);
        }
    }

    /// <summary>
    /// How a message that asks nothing goes away: once the user confirms it (Confirmation), or by
    /// itself after the seconds in PnlSeconds (Free: no confirmation is waited for). Only kept for
    /// the project file by a block that always asks.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBoxIn.AnswerTypes NoAnswerType
    {
        get => GrpAnswerNo == null ? _noAnswerType
            : RdbAnswerNoSeconds.Checked ? DialogBoxIn.AnswerTypes.Free : DialogBoxIn.AnswerTypes.Confirmation;
        set
        {
            _noAnswerType = value;
            if (GrpAnswerNo == null)
                return;

            CheckPair(RdbAnswerNoConfirmation, RdbAnswerNoSeconds, value == DialogBoxIn.AnswerTypes.Confirmation);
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

    /// <summary>
    /// The size in points of the text; 0 while TxtFontSize holds no valid size or the block has
    /// no font inputs.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float FontSize
    {
        get => TxtFontSize != null && float.TryParse(TxtFontSize.Text, System.Globalization.NumberStyles.Float, Operand.ValuesCulture, out float size) && size > 0 ? size : 0;
        set
        {
            if (TxtFontSize != null)
                TxtFontSize.Text = value > 0 ? value.ToString(Operand.ValuesCulture) : string.Empty;
        }
    }

    /// <summary>
    /// The balloon's tip: none, as no avatar says the message.
    /// </summary>
    protected virtual DialogBox.BalloonTipPositions BalloonTipPosition => DialogBox.BalloonTipPositions.None;

    /// <summary>
    /// The voice the text is spoken with: the Genie's, as no avatar says the message.
    /// </summary>
    protected virtual SpeechHelper.Voices Voice => SpeechHelper.Voices.Genie;

    #endregion

    #region Constructors

    protected SeqDialog()
    {
    }

    protected SeqDialog(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    protected SeqDialog(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    /// <summary>
    /// The values of the blocks' constructors, set once the block's own inputs exist.
    /// </summary>
    protected void SetDialogValues(DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
    {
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

    /// <summary>
    /// The keys are the parameters of the blocks' JSON constructors; FontSize is written only by a
    /// block with the font inputs.
    /// </summary>
    public override string ToJson()
    {
        (string Key, object Value)[] values = [("DialogType", DialogType), ("BalloonPosition", BalloonPosition), ("TextToSpeech", TextToSpeech), ("HasAnswer", HasAnswer), ("AnswerType", AnswerType), ("NoAnswerType", NoAnswerType), ("HoldRun", HoldRun)];

        return FlowControlJson.Serialize(this, TxtFontSize == null ? values : [.. values, ("FontSize", FontSize)]);
    }

    #endregion

    #region Events

    /// <summary>
    /// A choice of the way of answering enables the inputs of that way.
    /// </summary>
    protected override void OnOptionChosen()
    {
        UpdateEnabledInputs();
    }

    /// <summary>
    /// The button switches speaking the text on and off.
    /// </summary>
    private void BtnTextToSpeech_MouseClick(object sender, MouseEventArgs e)
    {
        TextToSpeech = !TextToSpeech;
        Project.SetEditing();
    }

    private void TxtFontSize_TextChanged(object sender, EventArgs e)
    {
        if (!_isReadyToUse)
            return;

        HasErrors = CheckHasErrors();
        Project.SetEditing();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlMessage, null),
            (HasAnswer ? PnlVariable : null, MessageStrings.Variable_Missing),
            (!HasAnswer && NoAnswerType != DialogBoxIn.AnswerTypes.Confirmation ? PnlSeconds : null, null)))
            return true;

        if (TxtFontSize != null && FontSize <= 0)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.SeqInteract_TxtFontSize_Missing);
            return true;
        }

        return false;
    }

    #endregion

    #region Visuals

    public override void DoEditMode()
    {
        base.DoEditMode();

        UpdateEnabledInputs();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        BtnTextToSpeech.Setup(_scaleFactor, TextToSpeech ? SmallIcons.AudioEnabled : SmallIcons.AudioDisabled);
    }

    protected override Control[][] GetInputRows()
    {
        return _rows;
    }

    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        if (TxtFontSize != null)
            FlowControlLayout.ScaleTextBox(TxtFontSize, _scaleFactor, 40);
        // A button is not hidden with the other inputs when the block collapses.
        BtnTextToSpeech.Visible = Expanded;

        base.DoResize();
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
    protected virtual void UpdateEnabledInputs()
    {
        if (PnlVariable != null)
            PnlVariable.Enabled = IsEditable && HasAnswer;
        if (PnlSeconds != null)
            PnlSeconds.Enabled = IsEditable && !HasAnswer && NoAnswerType != DialogBoxIn.AnswerTypes.Confirmation;
    }

    #endregion

    #region Execution

    /// <summary>
    /// Shows the message in a balloon. With an answer, the run waits for it and the variable takes
    /// it (a typed number becomes a number, Yes/No a boolean); without one, the balloon stays until
    /// confirmed or for the seconds, and the run waits for that only when it is held. Stopping the
    /// run takes the balloon away. An error is shown while the balloon is still on the stage.
    /// </summary>
    protected override async Task<bool> RunChecked(Stage stage)
    {
        DialogBoxIn balloon = null;
        try
        {
            string message = PnlMessage.GetText();
            var variable = HasAnswer ? PnlVariable.GetSource<SrcVariable>() : null;
            double seconds = !HasAnswer && NoAnswerType != DialogBoxIn.AnswerTypes.Confirmation ? GetSeconds() : 0;
            var font = TxtFontSize == null ? null : new Font(PnlFont.IsEmpty ? DEFAULT_FONT_NAME : PnlFont.GetText(), FontSize);
            balloon = new DialogBoxIn(DialogType, BalloonTipPosition, font) { Parent = stage.DrawingSurface };

            var runToken = SrcFlowchart.RunCancellationToken;
            using var registration = runToken.Register(balloon.Terminate);
            if (TextToSpeech && SettingsHelper.General_TextToSpeech)
                SpeechHelper.Speak(message, Voice);

            if (HasAnswer)
            {
                var answerTask = balloon.AskAsync(message, AnswerType);
                PlaceBalloon(stage, balloon);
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
            PlaceBalloon(stage, balloon);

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
        // Shown here, while the balloon is still up (Run would show it once finally has taken the
        // balloon away); a stopped run is left to Run.
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            FlowControlLayout.ShowRunError(this, ex);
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
    /// Where GetBalloonLocation says, but always inside the stage.
    /// </summary>
    private void PlaceBalloon(Stage stage, DialogBoxIn balloon)
    {
        var surface = stage.DrawingSurface.ClientSize;
        var location = GetBalloonLocation(stage, balloon);

        balloon.Location = new Point(Math.Max(0, Math.Min(location.X, surface.Width - balloon.Width)), Math.Max(0, Math.Min(location.Y, surface.Height - balloon.Height)));
        balloon.BringToFront();
    }

    /// <summary>
    /// In the middle of the stage.
    /// </summary>
    protected virtual Point GetBalloonLocation(Stage stage, DialogBoxIn balloon)
    {
        var surface = stage.DrawingSurface.ClientSize;

        return new Point((surface.Width - balloon.Width) / 2, (surface.Height - balloon.Height) / 2);
    }

    #endregion

    #region Designer

    /// <summary>
    /// The inputs every balloon block has; each block, in its own InitializeInputs, adds them with
    /// the ones it creates (AddRows).
    /// </summary>
    protected override void InitializeInputs()
    {
        LblMessage = FlowControlLayout.CreateLabel("LblMessage");
        PnlMessage = FlowControlLayout.CreateOperandPanel("PnlMessage");
        LblDialogType = FlowControlLayout.CreateLabel("LblDialogType");
        RdbDialogTypeSpeak = FlowControlLayout.CreateRadio("RdbDialogTypeSpeak");
        RdbDialogTypeThink = FlowControlLayout.CreateRadio("RdbDialogTypeThink");
        GrpDialogType = FlowControlLayout.CreateGroup("GrpDialogType", RdbDialogTypeSpeak, RdbDialogTypeThink);
        LblAnswer = FlowControlLayout.CreateLabel("LblAnswer");
        ChkHoldRun = new GCheckBox { Name = "ChkHoldRun" };
        BtnTextToSpeech = new GButtonSmall { Name = "BtnTextToSpeech" };
        BtnTextToSpeech.MouseClick += BtnTextToSpeech_MouseClick;
    }

    /// <summary>
    /// The font of the text (optional: DEFAULT_FONT_NAME) and its size.
    /// </summary>
    protected void CreateFontInputs()
    {
        LblFont = FlowControlLayout.CreateLabel("LblFont");
        PnlFont = FlowControlLayout.CreateOperandPanel("PnlFont");
        PnlFont.IsOptional = true;
        TxtFontSize = new TextBox { Name = "TxtFontSize" };
        TxtFontSize.TextChanged += TxtFontSize_TextChanged;
        FontSize = DEFAULT_FONT_SIZE;
    }

    /// <summary>
    /// The kind of answer and the variable it goes to.
    /// </summary>
    protected void CreateAnswerInputs()
    {
        RdbAnswerYesFree = FlowControlLayout.CreateRadio("RdbAnswerYesFree");
        RdbAnswerYesBoolean = FlowControlLayout.CreateRadio("RdbAnswerYesBoolean");
        GrpAnswerYes = FlowControlLayout.CreateGroup("GrpAnswerYes", RdbAnswerYesFree, RdbAnswerYesBoolean);
        LblVariable = FlowControlLayout.CreateLabel("LblVariable");
        PnlVariable = FlowControlLayout.CreateOperandPanel("PnlVariable");
        PnlVariable.AcceptedTypes = [typeof(MirVariable)];
    }

    /// <summary>
    /// How a message that asks nothing goes away, and its seconds.
    /// </summary>
    protected void CreateNoAnswerInputs()
    {
        RdbAnswerNoConfirmation = FlowControlLayout.CreateRadio("RdbAnswerNoConfirmation");
        RdbAnswerNoSeconds = FlowControlLayout.CreateRadio("RdbAnswerNoSeconds");
        GrpAnswerNo = FlowControlLayout.CreateGroup("GrpAnswerNo", RdbAnswerNoConfirmation, RdbAnswerNoSeconds);
        PnlSeconds = FlowControlLayout.CreateOperandPanel("PnlSeconds");
    }

    protected static void CheckPair(RadioButton first, RadioButton second, bool firstChecked)
    {
        first.Checked = firstChecked;
        second.Checked = !firstChecked;
    }

    /// <summary>
    /// Adds the block's inputs, row by row, and keeps the rows for the layout.
    /// </summary>
    protected void AddRows(params Control[][] rows)
    {
        _rows = rows;
        AddInputs(rows.SelectMany(row => row).ToArray());
    }

    #endregion
}
