using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws the segment from (X1, Y1) to (X2, Y2), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryLineSegment : SeqGeometry
{
    #region Properties

    protected GPanelOperand PnlX1;
    protected GPanelOperand PnlY1;
    protected GPanelOperand PnlX2;
    protected GPanelOperand PnlY2;

    public static new SeqGeometryLineSegment Placeholder { get; set; } = new SeqGeometryLineSegment();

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

    protected override void InitializeInputs()
    {
        base.InitializeInputs();

        PnlX1 = FlowControlLayout.CreateOperandPanel("PnlX1");
        PnlY1 = FlowControlLayout.CreateOperandPanel("PnlY1");
        PnlX2 = FlowControlLayout.CreateOperandPanel("PnlX2");
        PnlY2 = FlowControlLayout.CreateOperandPanel("PnlY2");

        AddInputs(PnlX1, PnlY1, PnlX2, PnlY2);
    }

    #endregion

    #region Json

    public static SeqGeometryLineSegment FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryLineSegment>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    protected override Control[][] GetFigureRows()
    {
        return [[PnlX1, PnlY1], [PnlX2, PnlY2]];
    }

    #endregion

    #region Execution

    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        var point1 = new PointF((float)PnlX1.GetNumber(), (float)PnlY1.GetNumber());
        var point2 = new PointF((float)PnlX2.GetNumber(), (float)PnlY2.GetNumber());

        return new DrwLine(pen, Stage.CartesianToWorld(point1), Stage.CartesianToWorld(point2));
    }

    #endregion
}
