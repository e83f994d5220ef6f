/*
 * Builds an ellipse figure for the geometry block. The base class makes one operand panel for each
 * name in NumberNames. When the block runs, CreateFigure reads those panels by index, passes the
 * centre through Stage.CartesianToWorld and hands it with the radii to DrwEllipse, which the base
 * draws with the pencil's pen.
 */
using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws an ellipse centred at (X, Y) with radii R1 (across) and R2 (up), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryEllipse : SeqGeometry
{
    #region Properties

    public static new SeqGeometryEllipse Placeholder { get; set; } = new SeqGeometryEllipse();

    /// <summary>
    /// The order sets the indices CreateFigure reads: 0 and 1 are the centre, 2 and 3 the radii.
    /// </summary>
    protected override string[] NumberNames => ["PnlX", "PnlY", "PnlR1", "PnlR2"];

    #endregion

    #region Constructors

    public SeqGeometryEllipse()
    {
    }

    public SeqGeometryEllipse(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqGeometryEllipse(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqGeometryEllipse FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryEllipse>(jsonString);

    /// <summary>
    /// Any legacy version's JSON is returned unchanged.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Execution

    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        var centre = new PointF(GetNumber(0), GetNumber(1));
        // A negative radius counts by its size, so R1 = -3 gives 3.
        var radii = new SizeF(Math.Abs(GetNumber(2)), Math.Abs(GetNumber(3)));

        // Only the centre goes through CartesianToWorld; the radii are passed as they are.
        return new DrwEllipse(pen, Stage.CartesianToWorld(centre), radii);
    }

    #endregion
}
