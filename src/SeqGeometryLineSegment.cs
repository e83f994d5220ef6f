/*
 * Makes the figure for a line-segment block. CreateFigure reads four numbers by index. Indices 0
 * and 1 form the first end and 2 and 3 the second, matching the order of NumberNames. It converts
 * each end from Cartesian to world coordinates with the static Stage.CartesianToWorld and returns
 * them with the pen as a DrwLine.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws the segment from (X1, Y1) to (X2, Y2), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryLineSegment : SeqGeometry
{
    #region Properties

    public static new SeqGeometryLineSegment Placeholder { get; set; } = new SeqGeometryLineSegment();

    /// <summary>
    /// The order here is the index order CreateFigure uses. Reordering these names would swap or
    /// mix the ends' coordinates.
    /// </summary>
    protected override string[] NumberNames => ["PnlX1", "PnlY1", "PnlX2", "PnlY2"];

    #endregion

    #region Constructors

    public SeqGeometryLineSegment()
    {
    }

    public SeqGeometryLineSegment(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqGeometryLineSegment(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqGeometryLineSegment FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryLineSegment>(jsonString);

    /// <summary>
    /// Returns the JSON unchanged, whatever the legacy version.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Execution

    /// <summary>
    /// The ends are used exactly as entered, with no clamping or reordering. A segment whose two
    /// ends are equal still becomes a DrwLine. The stage argument is not read, since the conversion
    /// is static.
    /// </summary>
    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        var point1 = new PointF(GetNumber(0), GetNumber(1));
        var point2 = new PointF(GetNumber(2), GetNumber(3));

        return new DrwLine(pen, Stage.CartesianToWorld(point1), Stage.CartesianToWorld(point2));
    }

    #endregion
}
