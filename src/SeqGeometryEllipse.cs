using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws an ellipse centred at (X, Y) with radii R1 (across) and R2 (up), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryEllipse : SeqGeometry
{
    #region Properties

    protected GPanelOperand PnlX;
    protected GPanelOperand PnlY;
    protected GPanelOperand PnlR1;
    protected GPanelOperand PnlR2;

    public static new SeqGeometryEllipse Placeholder { get; set; } = new SeqGeometryEllipse();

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

    protected override void InitializeInputs()
    {
        base.InitializeInputs();

        PnlX = FlowControlLayout.CreateOperandPanel("PnlX");
        PnlY = FlowControlLayout.CreateOperandPanel("PnlY");
        PnlR1 = FlowControlLayout.CreateOperandPanel("PnlR1");
        PnlR2 = FlowControlLayout.CreateOperandPanel("PnlR2");

        AddInputs(PnlX, PnlY, PnlR1, PnlR2);
    }

    #endregion

    #region Json

    public static SeqGeometryEllipse FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryEllipse>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    protected override Control[][] GetFigureRows()
    {
        return [[PnlX, PnlY], [PnlR1, PnlR2]];
    }

    #endregion

    #region Execution

    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        var centre = new PointF((float)PnlX.GetNumber(), (float)PnlY.GetNumber());
        var radii = new SizeF(Math.Abs((float)PnlR1.GetNumber()), Math.Abs((float)PnlR2.GetNumber()));

        return new DrwEllipse(pen, Stage.CartesianToWorld(centre), radii);
    }

    #endregion
}
