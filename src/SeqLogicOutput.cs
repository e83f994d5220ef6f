/*
 * Configures a dialog block that only shows a message. Its constructors and JSON entry points
 * match the input block's, with SetDialogValues taking the dialog settings. InitializeInputs
 * differs in calling CreateNoAnswerInputs. It lays out the No answer group beside a seconds panel,
 * with no variable row.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Shows a message in a balloon in the middle of the stage, until the user confirms it or for
/// some seconds.
/// </summary>
public class SeqLogicOutput : SeqDialog
{
    public static new SeqLogicOutput Placeholder { get; set; } = new SeqLogicOutput();

    #region Constructors

    public SeqLogicOutput()
    {
    }

    public SeqLogicOutput(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        // No font size is passed here. Only the JSON constructor sets FontSize.
        SetDialogValues(dialogType, balloonPosition, textToSpeech, hasAnswer, answerType, noAnswerType, holdRun);
    }

    [JsonConstructor]
    public SeqLogicOutput(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, DialogBox.DialogTypes dialogType, DialogBox.BalloonPositions balloonPosition, bool textToSpeech, bool hasAnswer, DialogBoxIn.AnswerTypes answerType, DialogBoxIn.AnswerTypes noAnswerType, bool holdRun, float fontSize)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        // The same call as in the designer constructor, so a loaded block gets its dialog settings
        // the same way as a new one.
        SetDialogValues(dialogType, balloonPosition, textToSpeech, hasAnswer, answerType, noAnswerType, holdRun);
        FontSize = fontSize;
    }

    #endregion

    #region Json

    public static SeqLogicOutput FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicOutput>(jsonString);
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
        base.InitializeInputs();

        CreateFontInputs();
        // This call must come before AddRows, which places the GrpAnswerNo and PnlSeconds it works
        // with.
        CreateNoAnswerInputs();
        // Rows top to bottom: message, font with size box, dialog type, the No answer group with
        // its seconds panel, then hold-run and text-to-speech.
        AddRows([LblMessage, PnlMessage], [LblFont, PnlFont, TxtFontSize], [LblDialogType, GrpDialogType], [LblAnswer, GrpAnswerNo, PnlSeconds], [ChkHoldRun, BtnTextToSpeech]);
    }

    #endregion
}
