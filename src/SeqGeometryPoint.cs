using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a point at (X, Y), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryPoint : SeqGeometry
{
    #region Properties

    protected GPanelOperand PnlX;
    protected GPanelOperand PnlY;

    public static new SeqGeometryPoint Placeholder { get; set; } = new SeqGeometryPoint();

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

    protected override void InitializeInputs()
    {
        base.InitializeInputs();

        PnlX = FlowControlLayout.CreateOperandPanel("PnlX");
        PnlY = FlowControlLayout.CreateOperandPanel("PnlY");

        AddInputs(PnlX, PnlY);
    }

    #endregion

    #region Json

    public static SeqGeometryPoint FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryPoint>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    protected override Control[][] GetFigureRows()
    {
        return [[PnlX, PnlY]];
    }

    #endregion

    #region Execution

    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        var point = new PointF((float)PnlX.GetNumber(), (float)PnlY.GetNumber());

        return new DrwPoint(pen, Stage.CartesianToWorld(point));
    }

    #endregion
}
