/*
 * Marks where the part repeated by a loop block ends and links back to that loop. The loop is held
 * either as a reference or, after loading from JSON, as a name that is looked up on first use. The
 * name is written out again on save. In the editor the block hides its run and expand buttons. Its
 * picture is redrawn with the localized label whenever visuals or language change.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The end of the part a SeqLogicRepeat repeats: its next link leads back to that loop (drawn
/// dotted). It has no inputs and nothing to run.
/// </summary>
public class SeqLogicRepeatEnd : FlwSequential
{
    /// <summary>
    /// Backing field for SeqLogicRepeat; it stays null until the setter runs or a lookup by name
    /// succeeds.
    /// </summary>
    private SeqLogicRepeat _seqLogicRepeat;

    public static new SeqLogicRepeatEnd Placeholder { get; set; } = new SeqLogicRepeatEnd();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string SeqLogicRepeatName { get; set; }

    /// <summary>
    /// The loop this block closes; after loading, found by name when first asked for.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SeqLogicRepeat SeqLogicRepeat
    {
        // If Find returns null or a block of another type, null is stored, so the next get tries
        // the lookup again.
        get => _seqLogicRepeat ??= SeqLogicRepeatName == null ? null : FlwSequential.Find(SeqLogicRepeatName) as SeqLogicRepeat;
        // Keeps the name in step with the reference so ToJson can write it even when no lookup has
        // happened.
        set { _seqLogicRepeat = value; SeqLogicRepeatName = value?.Name; }
    }

    public SeqLogicRepeatEnd()
    {
    }

    public SeqLogicRepeatEnd(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, SeqLogicRepeat seqLogicRepeat)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, seqLogicRepeat)
    {
        SeqLogicRepeat = seqLogicRepeat;
        // Registers this block as a source of the loop so the loop knows about the link back to
        // it.
        seqLogicRepeat?.AddSourceFlowControl(this);
    }

    [JsonConstructor]
    public SeqLogicRepeatEnd(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, string seqLogicRepeatName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        // Only the name is set here, because the loop may not be loaded yet; the SeqLogicRepeat
        // getter resolves it later.
        SeqLogicRepeatName = seqLogicRepeatName;
    }

    public override string ToJson()
    {
        // Uses the live loop's name when it resolves and falls back to the loaded name otherwise.
        return FlowControlJson.Serialize(this, ("SeqLogicRepeatName", SeqLogicRepeat?.Name ?? SeqLogicRepeatName));
    }

    public static SeqLogicRepeatEnd FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqLogicRepeatEnd>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        BtnRun.Visible = false;
        BtnExpandCollapse.Visible = false;
    }

    public override void DoVisuals(bool silent = false)
    {
        SetPicControlImage();

        base.DoVisuals(silent);
    }

    /// <summary>
    /// No inputs: the next button stays in the first row below the picture.
    /// </summary>
    public override void PlaceDirectionButton()
    {
        // Passes 0 as the inputs bottom because this block has no input rows.
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, 0);
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        SetPicControlImage();
    }

    private void SetPicControlImage()
    {
        FlowControlLayout.ReplaceBackgroundImage(PicControl, GetLocalizedPicControlImage(LabelStrings.SeqLogicRepeatEnd_PicControlLabel));
    }
}
