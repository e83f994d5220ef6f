using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws an ellipse centred at (X, Y) with radii R1 (across) and R2 (up), in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryEllipse : FlwSequential
{
    #region Properties

    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;
    protected GPanelOperand PnlX;
    protected GPanelOperand PnlY;
    protected GPanelOperand PnlR1;
    protected GPanelOperand PnlR2;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqGeometryEllipse Placeholder { get; set; } = new SeqGeometryEllipse();

    #endregion

    #region Constructors

    public SeqGeometryEllipse()
    {
        InitializeComponent();
    }

    public SeqGeometryEllipse(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqGeometryEllipse(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqGeometryEllipse FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqGeometryEllipse>(jsonString);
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
            (PnlX, null),
            (PnlY, null),
            (PnlR1, null),
            (PnlR2, null));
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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblPencil, PnlPencil], [PnlX, PnlY], [PnlR1, PnlR2]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Draws the ellipse on the stage's backdrop.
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
            var centre = new PointF((float)PnlX.GetNumber(), (float)PnlY.GetNumber());
            var radii = new SizeF(Math.Abs((float)PnlR1.GetNumber()), Math.Abs((float)PnlR2.GetNumber()));

            stage.DrawGeometry(new DrwEllipse(pen, Stage.CartesianToWorld(centre), radii));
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
        PnlX = FlowControlLayout.CreateOperandPanel("PnlX");
        PnlY = FlowControlLayout.CreateOperandPanel("PnlY");
        PnlR1 = FlowControlLayout.CreateOperandPanel("PnlR1");
        PnlR2 = FlowControlLayout.CreateOperandPanel("PnlR2");
        SuspendLayout();

        PnlPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlPencil.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPencil.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlX.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlX.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlY.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlY.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlR1.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlR1.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlR2.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlR2.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblPencil);
        Controls.Add(PnlPencil);
        Controls.Add(PnlX);
        Controls.Add(PnlY);
        Controls.Add(PnlR1);
        Controls.Add(PnlR2);
        ResumeLayout(false);
    }

    #endregion
}
