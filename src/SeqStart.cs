using System.Text.Json.Serialization;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The first block of a flowchart: a run starts here. It is made with the flowchart, always stays
/// expanded and cannot be deleted; it has no inputs, so it has nothing to run on its own.
/// </summary>
public class SeqStart : FlwSequential
{
    public static new SeqStart Placeholder { get; set; } = new SeqStart();

    public SeqStart()
    {
    }

    /// <summary>
    /// nextFlowControl is the block that follows the start, the flowchart's SeqEnd when it is new.
    /// </summary>
    public SeqStart(string name, float scaleFactor, Point location, Control parent, EditModes editMode, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, false, true, null, nextFlowControl)
    {
        nextFlowControl?.AddSourceFlowControl(this);
    }

    [JsonConstructor]
    public SeqStart(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode,
        bool expanded, string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, true, destinationMark, nextFlowControlName)
    {
    }

    public override void DoVisuals(bool silent = false)
    {
        SetPicControlImage();

        base.DoVisuals(silent);
    }

    /// <summary>
    /// Neither run, delete nor collapse apply to a terminator.
    /// </summary>
    public override void DoEditMode()
    {
        base.DoEditMode();

        BtnRun.Visible = false;
        BtnDelete.Visible = false;
        BtnExpandCollapse.Visible = false;
    }

    /// <summary>
    /// No inputs: the next button stays in the first row below the picture.
    /// </summary>
    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, 0);
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        SetPicControlImage();
    }

    /// <summary>
    /// The picture carries its word in the current language.
    /// </summary>
    private void SetPicControlImage()
    {
        FlowControlLayout.ReplaceBackgroundImage(PicControl, GetLocalizedPicControlImage(LabelStrings.SeqStart_PicControlLabel));
    }

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this);
    }

    public static SeqStart FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqStart>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }
}
