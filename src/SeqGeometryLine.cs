using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws the line y = a·x + b across the stage, in world coordinates, with a pencil.
/// </summary>
public class SeqGeometryLine : FlwSequential
{
    #region Properties

    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;
    protected GLabel LblLinearFunction;
    protected GPanelOperand PnlA;
    protected GLabel LblXPlus;
    protected GPanelOperand PnlB;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqGeometryLine Placeholder { get; set; } = new SeqGeometryLine();

    #endregion

    #region Constructors

    public SeqGeometryLine()
    {
        InitializeComponent();
    }

    public SeqGeometryLine(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqGeometryLine(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this);
    }

    public static SeqGeometryLine FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqGeometryLine>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Events

    private void PnlOperand_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (!_isReadyToUse)
            return;

        HasErrors = CheckHasErrors();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlPencil, MessageStrings.Pencil_Missing),
            (PnlA, null),
            (PnlB, null));
    }

    /// <summary>
    /// The operands in the block's inputs go with it.
    /// </summary>
    public override int Delete()
    {
        return GPanelOperand.DeleteOperandsIn(this) + base.Delete();
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblPencil.Setup(_scaleFactor);
        LblLinearFunction.Setup(_scaleFactor);
        LblXPlus.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;


        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblPencil, PnlPencil], [LblLinearFunction], [PnlA, LblXPlus, PnlB]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Draws the line across the visible part of the stage's plane.
    /// </summary>
    public override Task<bool> Run(Stage stage)
    {
        try
        {
            if (CheckHasErrors(true))
            {
                HasErrors = true;
                return Task.FromResult(false);
            }

            using var pen = PnlPencil.GetSource<SrcPencil>().GetPen();
            double a = PnlA.GetNumber();
            double b = PnlB.GetNumber();

            // From the left edge of the visible plane to its right edge.
            var bounds = stage.CartesianBounds;
            var point1 = new PointF(bounds.Left, ClampOrdinate(a * bounds.Left + b));
            var point2 = new PointF(bounds.Right, ClampOrdinate(a * bounds.Right + b));

            stage.DrawGeometry(new DrwLine(pen, Stage.CartesianToWorld(point1), Stage.CartesianToWorld(point2)));
            return Task.FromResult(true);
        }
        catch (OperationCanceledException)
        {
            // The run was stopped: not an error of the block.
            return Task.FromResult(false);
        }
        catch (Exception ex)
        {
            HasErrors = true;
            GeneralHelper.AlertMessage(ex.Message);
            return Task.FromResult(false);
        }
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

    #region Designer

    private void InitializeComponent()
    {
        LblPencil = FlowControlLayout.CreateLabel("LblPencil");
        PnlPencil = FlowControlLayout.CreateOperandPanel("PnlPencil");
        LblLinearFunction = FlowControlLayout.CreateLabel("LblLinearFunction");
        PnlA = FlowControlLayout.CreateOperandPanel("PnlA");
        LblXPlus = FlowControlLayout.CreateLabel("LblXPlus");
        PnlB = FlowControlLayout.CreateOperandPanel("PnlB");
        SuspendLayout();

        PnlPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlPencil.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPencil.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlA.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlA.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlB.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlB.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        // Mathematical notation, the same in every language.
        LblXPlus.Text = "x +";

        Controls.Add(LblPencil);
        Controls.Add(PnlPencil);
        Controls.Add(LblLinearFunction);
        Controls.Add(PnlA);
        Controls.Add(LblXPlus);
        Controls.Add(PnlB);
        ResumeLayout(false);
    }

    #endregion
}
