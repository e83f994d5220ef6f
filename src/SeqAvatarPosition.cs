using System.Text.Json.Serialization;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Puts an avatar (a mirror in PnlActor) at (X, Y) on the stage, turned to the rotation angle, leaving a trace with its pencil.
/// </summary>
public class SeqAvatarPosition : SeqActorPosition
{
    public static new SeqAvatarPosition Placeholder { get; set; } = new SeqAvatarPosition();

    protected override Type ActorMirrorType => typeof(MirActAvatar);

    protected override string ActorMissingMessage => MessageStrings.Avatar_Missing;

    #region Constructors

    public SeqAvatarPosition()
    {
    }

    public SeqAvatarPosition(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqAvatarPosition(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqAvatarPosition FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarPosition>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Execution

    /// <summary>
    /// The trace goes from where the avatar was to where it goes, with its pencil if it has one.
    /// </summary>
    protected override void DrawTrace(Stage stage, SrcActor actor, GPoint position)
    {
        var avatar = (SrcActAvatar)actor;
        if (avatar.Pencil == null)
            return;

        var from = avatar.StgPosition;
        using var pen = avatar.Pencil.GetPen();
        stage.DrawGeometry(new DrwLine(pen, Stage.CartesianToWorld(new PointF(from.X, from.Y)), Stage.CartesianToWorld(new PointF(position.X, position.Y))));
    }

    #endregion
}
