/*
 * Configures a dialog block that asks for an answer. Both constructors pass the dialog settings to
 * SetDialogValues, and the JSON constructor also restores FontSize. InitializeInputs adds the font
 * and answer inputs on top of the base inputs and lays everything out in rows. Those rows include
 * the Yes answer group and the variable panel that receives the answer.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Asks the user for an answer (typed text or Yes/No) in a balloon in the middle of the stage;
/// the answer goes to a variable.
/// </summary>
public class SeqLogicInput : SeqDialog
{
    public static new SeqLogicInput Placeholder { get; set; } = new SeqLogicInput();

    #region Constructors

    public SeqLogicInput()
    {
    }

    public SeqLogicInput(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        // No font size is passed here. Only the JSON constructor sets FontSize.
        SetDialogValues(dialogType, balloonPosition, textToSpeech, hasAnswer, answerType, noAnswerType, holdRun);
    }

    [JsonConstructor]
    public SeqLogicInput(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun, float fontSize)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        // The same call as in the designer constructor, so a block loaded from JSON gets its
        // dialog settings the same way as one made in the editor.
        SetDialogValues(dialogType, balloonPosition, textToSpeech, hasAnswer, answerType, noAnswerType, holdRun);
        FontSize = fontSize;
    }

    #endregion

    #region Json

    public static SeqLogicInput FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicInput>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        // The JSON is returned unchanged, whatever the legacy version.
        return strJson;
    }

    #endregion

    #region Designer

    protected override void InitializeInputs()
    {
        // The base call and both Create calls come before AddRows, since every control named in
        // the rows must be made before it can be placed.
        base.InitializeInputs();

        CreateFontInputs();
        CreateAnswerInputs();
        // Each array is one row, top to bottom: message, font with its size box, dialog type, the
        // Yes answer group, the variable that takes the answer, then hold-run and text-to-speech.
        AddRows([LblMessage, PnlMessage], [LblFont, PnlFont, TxtFontSize], [LblDialogType, GrpDialogType], [LblAnswer, GrpAnswerYes], [LblVariable, PnlVariable], [ChkHoldRun, BtnTextToSpeech]);
    }

    #endregion
}
