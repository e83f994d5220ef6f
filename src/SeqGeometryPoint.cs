/*
 * Makes the figure for a point block. CreateFigure reads index 0 as X and index 1 as Y, in the
 * order of NumberNames. It converts that Cartesian point to world coordinates with the static
 * Stage.CartesianToWorld and wraps it with the pen in a DrwPoint.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a point at (X, Y), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryPoint : SeqGeometry
{
    #region Properties

    public static new SeqGeometryPoint Placeholder { get; set; } = new SeqGeometryPoint();

    /// <summary>
    /// CreateFigure reads these by position, so the first name is X and the second Y.
    /// </summary>
    protected override string[] NumberNames => ["PnlX", "PnlY"];

    #endregion

    #region Constructors

    public SeqGeometryPoint()
    {
    }

    public SeqGeometryPoint(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqGeometryPoint(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqGeometryPoint FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryPoint>(jsonString);

    /// <summary>
    /// Returns the JSON unchanged, whatever the legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Execution

    /// <summary>
    /// Only the pen and the two numbers shape the result. The stage argument is not read, because
    /// the coordinate conversion is static.
    /// </summary>
    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        var point = new PointF(GetNumber(0), GetNumber(1));

        return new DrwPoint(pen, Stage.CartesianToWorld(point));
    }

    #endregion
}
