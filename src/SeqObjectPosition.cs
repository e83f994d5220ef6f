/*
 * Makes a positioning block for objects. Every input, check and run step comes from
 * SeqActorPosition. This class only chooses MirActObject as the actor mirror type and supplies its
 * own Placeholder and JSON entry points. The constructors hand all their arguments to the base
 * unchanged.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Puts an object (a mirror in PnlActor) at (X, Y) on the stage, turned to the rotation angle.
/// </summary>
public class SeqObjectPosition : SeqActorPosition
{
    public static new SeqObjectPosition Placeholder { get; set; } = new SeqObjectPosition();

    /// <summary>
    /// The base class reads this to know which kind of actor mirror the block works with.
    /// </summary>
    protected override Type ActorMirrorType => typeof(MirActObject);

    #region Constructors

    public SeqObjectPosition()
    {
    }

    public SeqObjectPosition(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    /// <summary>
    /// Loading from JSON matches these parameter names to the saved properties. The parent and the
    /// next block are given by name.
    /// </summary>
    [JsonConstructor]
    public SeqObjectPosition(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqObjectPosition FromJson(string jsonString) => FlowControlJson.Deserialize<SeqObjectPosition>(jsonString);

    /// <summary>
    /// Saved JSON is returned unchanged for every major version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion
}
