/*
 * Makes a show-or-hide block for objects. Every input, check and run step comes from
 * SeqActorVisible. This class only chooses MirActObject as the actor mirror type and supplies its
 * own Placeholder and JSON entry points. The constructors hand every argument to the base,
 * including whether to show or hide.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Shows or hides an object (a mirror in PnlActor) on the stage.
/// </summary>
public class SeqObjectVisible : SeqActorVisible
{
    public static new SeqObjectVisible Placeholder { get; set; } = new SeqObjectVisible();

    /// <summary>
    /// The base class reads this to know which kind of actor mirror the block works with.
    /// </summary>
    protected override Type ActorMirrorType => typeof(MirActObject);

    #region Constructors

    public SeqObjectVisible()
    {
    }

    public SeqObjectVisible(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, bool visible)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl, visible)
    {
    }

    /// <summary>
    /// The show-or-hide value is read from JSON under the name stgVisible, not visible, so the
    /// saved property must keep that name.
    /// </summary>
    [JsonConstructor]
    public SeqObjectVisible(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, bool stgVisible)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName, stgVisible)
    {
    }

    #endregion

    #region Json

    public static SeqObjectVisible FromJson(string jsonString) => FlowControlJson.Deserialize<SeqObjectVisible>(jsonString);

    /// <summary>
    /// Saved JSON is returned unchanged for every major version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion
}
