using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a rectangle with its lower-left corner at (X, Y), base B and height H, in world coordinates, on the stage with a pencil.
/// </summary>
public class SeqGeometryRectangle : FlwSequential
{
    #region Properties

    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;
    protected GPanelOperand PnlX;
    protected GPanelOperand PnlY;
    protected GPanelOperand PnlB;
    protected GPanelOperand PnlH;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqGeometryRectangle Placeholder { get; set; } = new SeqGeometryRectangle();

    #endregion

    #region Constructors

    public SeqGeometryRectangle()
    {
        InitializeComponent();
    }

    public SeqGeometryRectangle(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqGeometryRectangle(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqGeometryRectangle FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqGeometryRectangle>(jsonString);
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
            (PnlB, null),
            (PnlH, null));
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
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblPencil, PnlPencil], [PnlX, PnlY], [PnlB, PnlH]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Draws the rectangle on the stage's backdrop.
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

            stage.DrawGeometry(new DrwRectangle(pen, Stage.CartesianToWorld(new PointF(x, y)), new SizeF(width, height)));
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
        PnlB = FlowControlLayout.CreateOperandPanel("PnlB");
        PnlH = FlowControlLayout.CreateOperandPanel("PnlH");
        SuspendLayout();

        PnlPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlPencil.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPencil.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlX.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlX.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlY.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlY.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlB.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlB.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlH.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlH.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblPencil);
        Controls.Add(PnlPencil);
        Controls.Add(PnlX);
        Controls.Add(PnlY);
        Controls.Add(PnlB);
        Controls.Add(PnlH);
        ResumeLayout(false);
    }

    #endregion
}
