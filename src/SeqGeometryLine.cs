using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws the line y = a·x + b across the stage, in world coordinates, with a pencil.
/// </summary>
public class SeqGeometryLine : SeqGeometry
{
    #region Properties

    protected GLabel LblLinearFunction;
    protected GPanelOperand PnlA;
    protected GLabel LblXPlus;
    protected GPanelOperand PnlB;

    public static new SeqGeometryLine Placeholder { get; set; } = new SeqGeometryLine();

    #endregion

    #region Constructors

    public SeqGeometryLine()
    {
    }

    public SeqGeometryLine(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqGeometryLine(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    protected override void InitializeInputs()
    {
        base.InitializeInputs();

        LblLinearFunction = FlowControlLayout.CreateLabel("LblLinearFunction");
        PnlA = FlowControlLayout.CreateOperandPanel("PnlA");
        LblXPlus = FlowControlLayout.CreateLabel("LblXPlus");
        PnlB = FlowControlLayout.CreateOperandPanel("PnlB");

        // Mathematical notation, the same in every language.
        LblXPlus.Text = "x +";

        AddInputs(LblLinearFunction, PnlA, LblXPlus, PnlB);
    }

    #endregion

    #region Json

    public static SeqGeometryLine FromJson(string jsonString) => FlowControlJson.Deserialize<SeqGeometryLine>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Visuals

    protected override Control[][] GetFigureRows()
    {
        return [[LblLinearFunction], [PnlA, LblXPlus, PnlB]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// The line across the visible part of the stage's plane.
    /// </summary>
    protected override DrwGeometry CreateFigure(Pen pen, Stage stage)
    {
        double a = PnlA.GetNumber();
        double b = PnlB.GetNumber();

        // From the left edge of the visible plane to its right edge.
        var bounds = stage.CartesianBounds;
        var point1 = new PointF(bounds.Left, ClampOrdinate(a * bounds.Left + b));
        var point2 = new PointF(bounds.Right, ClampOrdinate(a * bounds.Right + b));

        return new DrwLine(pen, Stage.CartesianToWorld(point1), Stage.CartesianToWorld(point2));
    }

    /// <summary>
    /// A steep line leaves the plane far above or below it; GDI+ cannot draw to any distance.
    /// </summary>
    private static float ClampOrdinate(double y)
    {
        const double limit = 1e6;

        return (float)Math.Max(-limit, Math.Min(limit, y));
    }

    #endregion
}
