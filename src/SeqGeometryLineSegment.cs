using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws the segment from (X1, Y1) to (X2, Y2), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryLineSegment : FlwSequential
{
    #region Properties

    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;
    protected GPanelOperand PnlX1;
    protected GPanelOperand PnlY1;
    protected GPanelOperand PnlX2;
    protected GPanelOperand PnlY2;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqGeometryLineSegment Placeholder { get; set; } = new SeqGeometryLineSegment();

    #endregion

    #region Constructors

    public SeqGeometryLineSegment()
    {
        InitializeComponent();
    }

    public SeqGeometryLineSegment(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqGeometryLineSegment(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqGeometryLineSegment FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqGeometryLineSegment>(jsonString);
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
            (PnlX1, null),
            (PnlY1, null),
            (PnlX2, null),
            (PnlY2, null));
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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblPencil, PnlPencil], [PnlX1, PnlY1], [PnlX2, PnlY2]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Draws the segment on the stage's backdrop.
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
            var point1 = new PointF((float)PnlX1.GetNumber(), (float)PnlY1.GetNumber());
            var point2 = new PointF((float)PnlX2.GetNumber(), (float)PnlY2.GetNumber());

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

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblPencil = FlowControlLayout.CreateLabel("LblPencil");
        PnlPencil = FlowControlLayout.CreateOperandPanel("PnlPencil");
        PnlX1 = FlowControlLayout.CreateOperandPanel("PnlX1");
        PnlY1 = FlowControlLayout.CreateOperandPanel("PnlY1");
        PnlX2 = FlowControlLayout.CreateOperandPanel("PnlX2");
        PnlY2 = FlowControlLayout.CreateOperandPanel("PnlY2");
        SuspendLayout();

        PnlPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlPencil.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPencil.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlX1.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlX1.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlY1.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlY1.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlX2.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlX2.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlY2.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlY2.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblPencil);
        Controls.Add(PnlPencil);
        Controls.Add(PnlX1);
        Controls.Add(PnlY1);
        Controls.Add(PnlX2);
        Controls.Add(PnlY2);
        ResumeLayout(false);
    }

    #endregion
}
