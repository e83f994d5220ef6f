using System.Text.Json.Serialization;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// The last block of a flowchart: a run ends here. It has no next block, is made with the
/// flowchart, always stays expanded and cannot be deleted.
/// </summary>
public class SeqEnd : FlwSequential
{
    public static new SeqEnd Placeholder { get; set; } = new SeqEnd();

    public SeqEnd()
    {
    }

    public SeqEnd(string name, float scaleFactor, Point location, Control parent, EditModes editMode)
        : base(name, scaleFactor, location, parent, editMode, false, true, null, null)
    {
    }

    [JsonConstructor]
    public SeqEnd(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode,
        bool expanded, string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, true, destinationMark, null)
    {
    }

    public override void DoVisuals(bool silent = false)
    {
        SetPicControlImage();

        base.DoVisuals(silent);
    }

    /// <summary>
    /// Neither run, delete, collapse nor a next link apply to the end.
    /// </summary>
    public override void DoEditMode()
    {
        base.DoEditMode();

        BtnRun.Visible = false;
        BtnDelete.Visible = false;
        BtnExpandCollapse.Visible = false;
        BtnNextFlow.Visible = false;
    }

    /// <summary>
    /// The end never links anywhere, so its (hidden) next button is never turned on.
    /// </summary>
    public override void EnableDirectionButton(FlowDirections flowDirection, bool enable)
    {
        base.EnableDirectionButton(flowDirection, false);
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

    private void SetPicControlImage()
    {
        FlowControlLayout.ReplaceBackgroundImage(PicControl, GetLocalizedPicControlImage(LabelStrings.SeqEnd_PicControlLabel));
    }

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this);
    }

    public static SeqEnd FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqEnd>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }
}
