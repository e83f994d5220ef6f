using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a rectangle with its lower-left corner at (X, Y), base B and height H, in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryRectangle : SeqGeometry
{
    #region Properties

    protected GPanelOperand PnlX;
    protected GPanelOperand PnlY;
    protected GPanelOperand PnlB;
    protected GPanelOperand PnlH;

    public static new SeqGeometryRectangle Placeholder { get; set; } = new SeqGeometryRectangle();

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

    protected override void InitializeInputs()
    {
        base.InitializeInputs();

        PnlX = FlowControlLayout.CreateOperandPanel("PnlX");
        PnlY = FlowControlLayout.CreateOperandPanel("PnlY");
        PnlB = FlowControlLayout.CreateOperandPanel("PnlB");
        PnlH = FlowControlLayout.CreateOperandPanel("PnlH");

        AddInputs(PnlX, PnlY, PnlB, PnlH);
    }

    #endregion

    #region Json

    public static SeqGeometryRectangle FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryRectangle>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    protected override Control[][] GetFigureRows()
    {
        return [[PnlX, PnlY], [PnlB, PnlH]];
    }

    #endregion

    #region Execution

    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        float x = (float)PnlX.GetNumber();
        float y = (float)PnlY.GetNumber();
        float width = (float)PnlB.GetNumber();
        float height = (float)PnlH.GetNumber();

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
