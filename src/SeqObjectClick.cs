/*
 * Makes a click-triggered block for objects. Inputs, checks and running all come from
 * SeqActorClick. This class only sets MirActObject as the actor mirror type and adds its own
 * Placeholder and JSON entry points. Every constructor passes its arguments straight to the base.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Runs a flowchart (a flowchart mirror in PnlFlowchart) each time an object (a mirror in PnlActor) is clicked on the stage.
/// </summary>
public class SeqObjectClick : SeqActorClick
{
    public static new SeqObjectClick Placeholder { get; set; } = new SeqObjectClick();

    /// <summary>
    /// The base class reads this to know which kind of actor mirror the block works with.
    /// </summary>
    protected override Type ActorMirrorType => typeof(MirActObject);

    #region Constructors

    public SeqObjectClick()
    {
    }

    public SeqObjectClick(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    /// <summary>
    /// Loading from JSON matches these parameter names to the saved properties. The parent and the
    /// next block are given by name.
    /// </summary>
    [JsonConstructor]
    public SeqObjectClick(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqObjectClick FromJson(string jsonString) => FlowControlJson.Deserialize<SeqObjectClick>(jsonString);

    /// <summary>
    /// Saved JSON is returned unchanged for every major version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion
}
