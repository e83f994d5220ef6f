using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Asks the user for an answer (typed text or Yes/No) in a balloon on the stage; the answer
/// goes to a variable.
/// </summary>
public class SeqLogicInput : FlwSequential
{
    #region Properties

    protected GLabel LblMessage;
    protected GPanelOperand PnlMessage;
    protected GLabel LblFont;
    protected GPanelOperand PnlFont;
    protected TextBox TxtFontSize;
    protected GLabel LblDialogType;
    protected RadioButton RdbDialogTypeSpeak;
    protected RadioButton RdbDialogTypeThink;
    protected Panel GrpDialogType;
    protected GLabel LblAnswer;
    protected RadioButton RdbAnswerYesFree;
    protected RadioButton RdbAnswerYesBoolean;
    protected Panel GrpAnswerYes;
    protected GLabel LblVariable;
    protected GPanelOperand PnlVariable;
    protected GCheckBox ChkHoldRun;
    protected GButtonSmall BtnTextToSpeech;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqLogicInput Placeholder { get; set; } = new SeqLogicInput();

    /// <summary>
    /// The size, in points, a new block shows its text at.
    /// </summary>
    private const float DEFAULT_FONT_SIZE = 12f;

    /// <summary>
    /// The font of the text when PnlFont is left empty.
    /// </summary>
    private const string DEFAULT_FONT_NAME = "Segoe UI";

    private bool _textToSpeech;
    private DialogBox.BalloonPositions _balloonPosition;
    private DialogBoxIn.AnswerTypes _noAnswerType;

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
    /// No avatar says the message, so the balloon stands on none of its sides (None).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBox.BalloonPositions BalloonPosition
    {
        get => _balloonPosition;
        set => _balloonPosition = value;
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
    /// An input always asks for an answer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasAnswer
    {
        get => true;
        set { }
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
    /// Kept for the project file; an input always waits for its answer.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DialogBoxIn.AnswerTypes NoAnswerType
    {
        get => _noAnswerType;
        set => _noAnswerType = value;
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
    /// The size in points of the text; 0 while TxtFontSize holds no valid size.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float FontSize
    {
        get => float.TryParse(TxtFontSize.Text, System.Globalization.NumberStyles.Float, Operand.ValuesCulture, out float size) && size > 0 ? size : 0;
        set => TxtFontSize.Text = value > 0 ? value.ToString(Operand.ValuesCulture) : string.Empty;
    }

    #endregion

    #region Constructors

    public SeqLogicInput()
    {
        InitializeComponent();
    }

    public SeqLogicInput(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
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
    public SeqLogicInput(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun, float fontSize)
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
        FontSize = fontSize;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("DialogType", DialogType), ("BalloonPosition", BalloonPosition), ("TextToSpeech", TextToSpeech), ("HasAnswer", HasAnswer), ("AnswerType", AnswerType), ("NoAnswerType", NoAnswerType), ("HoldRun", HoldRun), ("FontSize", FontSize));
    }

    public static SeqLogicInput FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicInput>(jsonString);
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
            (HasAnswer ? PnlVariable : null, MessageStrings.Variable_Missing)))
            return true;

        if (FontSize <= 0)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.SeqInteract_TxtFontSize_Missing);
            return true;
        }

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

        FlowControlLayout.EnableGroups(_editMode, GrpDialogType, GrpAnswerYes);
        UpdateEnabledInputs();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblMessage.Setup(_scaleFactor);
        LblFont.Setup(_scaleFactor);
        LblDialogType.Setup(_scaleFactor);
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
        FlowControlLayout.ArrangeGroup(GrpAnswerYes, _scaleFactor, Spc);
        FlowControlLayout.ScaleTextBox(TxtFontSize, _scaleFactor, 40);
        // A button is not hidden with the other inputs when the block collapses.
        BtnTextToSpeech.Visible = Expanded;

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblMessage, PnlMessage], [LblFont, PnlFont, TxtFontSize], [LblDialogType, GrpDialogType], [LblAnswer, GrpAnswerYes], [LblVariable, PnlVariable], [ChkHoldRun, BtnTextToSpeech]);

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
        PnlVariable.Enabled = IsEditable;
    }

    #endregion

    #region Execution

    /// <summary>
    /// Asks the message in a balloon in the middle of the stage, waits for the answer and puts it in
    /// the variable (a typed number becomes a number, Yes/No a boolean). Stopping the run takes the
    /// balloon away.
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
            var variable = PnlVariable.GetSource<SrcVariable>();
            string fontName = PnlFont.IsEmpty ? DEFAULT_FONT_NAME : PnlFont.GetText();
            balloon = new DialogBoxIn(DialogType, DialogBox.BalloonTipPositions.None, new Font(fontName, FontSize)) { Parent = stage.DrawingSurface };

            var runToken = SrcFlowchart.RunCancellationToken;
            using var registration = runToken.Register(balloon.Terminate);
            Speak(message);

            var answerTask = balloon.AskAsync(message, AnswerType);
            PlaceBalloon(stage, balloon);
            object answer = await answerTask;

            variable.Value = answer is string text ? SrcVariable.ParseValue(text) : answer;
            variable.UpdateMirrorsVisuals();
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

    /// <summary>
    /// The text is spoken too when the block asks for it and text to speech is on.
    /// </summary>
    private void Speak(string message)
    {
        if (TextToSpeech && SettingsHelper.General_TextToSpeech)
            SpeechHelper.Speak(message, SpeechHelper.Voices.Genie);
    }

    /// <summary>
    /// In the middle of the stage.
    /// </summary>
    private static void PlaceBalloon(Stage stage, DialogBoxIn balloon)
    {
        var surface = stage.DrawingSurface.ClientSize;
        balloon.Location = new Point(Math.Max(0, (surface.Width - balloon.Width) / 2), Math.Max(0, (surface.Height - balloon.Height) / 2));
        balloon.BringToFront();
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblMessage = FlowControlLayout.CreateLabel("LblMessage");
        PnlMessage = FlowControlLayout.CreateOperandPanel("PnlMessage");
        LblFont = FlowControlLayout.CreateLabel("LblFont");
        PnlFont = FlowControlLayout.CreateOperandPanel("PnlFont");
        TxtFontSize = new TextBox { Name = "TxtFontSize" };
        LblDialogType = FlowControlLayout.CreateLabel("LblDialogType");
        RdbDialogTypeSpeak = FlowControlLayout.CreateRadio("RdbDialogTypeSpeak");
        RdbDialogTypeThink = FlowControlLayout.CreateRadio("RdbDialogTypeThink");
        GrpDialogType = FlowControlLayout.CreateGroup("GrpDialogType", RdbDialogTypeSpeak, RdbDialogTypeThink);
        LblAnswer = FlowControlLayout.CreateLabel("LblAnswer");
        RdbAnswerYesFree = FlowControlLayout.CreateRadio("RdbAnswerYesFree");
        RdbAnswerYesBoolean = FlowControlLayout.CreateRadio("RdbAnswerYesBoolean");
        GrpAnswerYes = FlowControlLayout.CreateGroup("GrpAnswerYes", RdbAnswerYesFree, RdbAnswerYesBoolean);
        LblVariable = FlowControlLayout.CreateLabel("LblVariable");
        PnlVariable = FlowControlLayout.CreateOperandPanel("PnlVariable");
        ChkHoldRun = new GCheckBox { Name = "ChkHoldRun" };
        BtnTextToSpeech = new GButtonSmall { Name = "BtnTextToSpeech" };
        SuspendLayout();

        PnlMessage.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlMessage.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlFont.IsOptional = true;
        PnlFont.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlFont.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbDialogTypeSpeak.CheckedChanged += Option_CheckedChanged;
        RdbDialogTypeThink.CheckedChanged += Option_CheckedChanged;
        RdbAnswerYesFree.CheckedChanged += Option_CheckedChanged;
        RdbAnswerYesBoolean.CheckedChanged += Option_CheckedChanged;
        PnlVariable.AcceptedTypes = [typeof(MirVariable)];
        PnlVariable.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlVariable.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        ChkHoldRun.CheckedChanged += Option_CheckedChanged;
        BtnTextToSpeech.MouseClick += BtnTextToSpeech_MouseClick;
        TxtFontSize.TextChanged += TxtFontSize_TextChanged;
        FontSize = DEFAULT_FONT_SIZE;

        Controls.Add(LblMessage);
        Controls.Add(PnlMessage);
        Controls.Add(LblFont);
        Controls.Add(PnlFont);
        Controls.Add(TxtFontSize);
        Controls.Add(LblDialogType);
        Controls.Add(GrpDialogType);
        Controls.Add(LblAnswer);
        Controls.Add(GrpAnswerYes);
        Controls.Add(LblVariable);
        Controls.Add(PnlVariable);
        Controls.Add(ChkHoldRun);
        Controls.Add(BtnTextToSpeech);
        ResumeLayout(false);
    }

    #endregion
}
