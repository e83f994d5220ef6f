/*
 * Narrows the shared click block to avatars: the actor input takes avatar mirrors, and an empty
 * one reports the avatar's own message. Running the chosen flowchart on each click is left to
 * SeqActorClick.
 */
using System.Text.Json.Serialization;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs a flowchart (a flowchart mirror in PnlFlowchart) each time an avatar (a mirror in PnlActor) is clicked on the stage.
/// </summary>
public class SeqAvatarClick : SeqActorClick
{
    /// <summary>
    /// Hides the base's Placeholder with a ready-made instance of this block type.
    /// </summary>
    public static new SeqAvatarClick Placeholder { get; set; } = new SeqAvatarClick();

    protected override Type ActorMirrorType => typeof(MirActAvatar);

    protected override string ActorMissingMessage => MessageStrings.Avatar_Missing;

    #region Constructors

    public SeqAvatarClick()
    {
    }

    public SeqAvatarClick(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    /// <summary>
    /// Used when a saved block is read back from JSON.
    /// </summary>
    [JsonConstructor]
    public SeqAvatarClick(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqAvatarClick FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarClick>(jsonString);

    /// <summary>
    /// No stored format change to apply: the JSON passes through unchanged for any legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion
}
