using System.Text.Json.Serialization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a rectangle with its lower-left corner at (X, Y), base B and height H, in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryRectangle : SeqGeometry
{
    #region Properties

    public static new SeqGeometryRectangle Placeholder { get; set; } = new SeqGeometryRectangle();

    protected override string[] NumberNames => ["PnlX", "PnlY", "PnlB", "PnlH"];

    #endregion

    #region Constructors

    public SeqGeometryRectangle()
    {
    }

    public SeqGeometryRectangle(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqGeometryRectangle(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    #endregion

    #region Json

    public static SeqGeometryRectangle FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryRectangle>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Execution

    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        float x = GetNumber(0);
        float y = GetNumber(1);
        float width = GetNumber(2);
        float height = GetNumber(3);

        // A negative base or height stretches the rectangle left or down from (X, Y).
        if (width < 0)
        {
            x += width;
            width = -width;
        }
        if (height < 0)
        {
            y += height;
            height = -height;
        }

        return new DrwRectangle(pen, Stage.CartesianToWorld(new PointF(x, y)), new SizeF(width, height));
    }

    #endregion
}
