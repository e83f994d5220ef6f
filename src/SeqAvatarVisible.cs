/*
 * Makes the actor show-or-hide block work on avatars. SeqActorVisible does the work: this class
 * only names the mirror type its input accepts and the message shown when that input is empty. The
 * visible flag passes unchanged through both constructors.
 */
using System.Text.Json.Serialization;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Shows or hides an avatar (a mirror in PnlActor) on the stage.
/// </summary>
public class SeqAvatarVisible : SeqActorVisible
{
    public static new SeqAvatarVisible Placeholder { get; set; } = new SeqAvatarVisible();

    /// <summary>
    /// Tells the base class which mirror type the actor input accepts.
    /// </summary>
    protected override Type ActorMirrorType => typeof(MirActAvatar);

    protected override string ActorMissingMessage => MessageStrings.Avatar_Missing;

    #region Constructors

    public SeqAvatarVisible()
    {
    }

    public SeqAvatarVisible(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, bool visible)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl, visible)
    {
    }

    [JsonConstructor]
    public SeqAvatarVisible(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, bool stgVisible)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName, stgVisible)
    {
    }

    #endregion

    #region Json

    public static SeqAvatarVisible FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarVisible>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion
}
