using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a figure, in world coordinates, on the stage with a pencil (a mirror in PnlPencil): the
/// geometry blocks. Every input but the pencil holds one of the figure's numbers.
/// </summary>
public abstract class SeqGeometry : SeqWithInputs
{
    #region Properties

    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;

    #endregion

    #region Constructors

    protected SeqGeometry()
    {
    }

    protected SeqGeometry(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    protected SeqGeometry(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    /// <summary>
    /// The pencil's inputs come first; a figure adds its own after them.
    /// </summary>
    protected override void InitializeInputs()
    {
        LblPencil = FlowControlLayout.CreateLabel("LblPencil");
        PnlPencil = FlowControlLayout.CreateOperandPanel("PnlPencil");

        PnlPencil.AcceptedTypes = [typeof(MirPencil)];

        AddInputs(LblPencil, PnlPencil);
    }

    #endregion

    #region State

    /// <summary>
    /// The pencil, then the numbers in the order the figure added them.
    /// </summary>
    public override bool CheckHasErrors(bool showMessage = false)
    {
        var numbers = GPanelOperand.GetPanels(this).Where(x => x != PnlPencil).Select(x => (x, (string)null));

        return FlowControlLayout.CheckInputsHaveErrors(showMessage, [(PnlPencil, MessageStrings.Pencil_Missing), .. numbers]);
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblPencil, PnlPencil], .. GetFigureRows()];
    }

    /// <summary>
    /// The rows of the figure's inputs, below the pencil's.
    /// </summary>
    protected abstract Control[][] GetFigureRows();

    #endregion

    #region Execution

    /// <summary>
    /// Draws the figure on the stage's backdrop.
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        using var pen = PnlPencil.GetSource<SrcPencil>().GetPen();

        stage.DrawGeometry(CreateFigure(pen, stage));
        return Task.FromResult(true);
    }

    /// <summary>
    /// The figure from the numbers in the inputs, in world coordinates.
    /// </summary>
    protected abstract DrwGeometry CreateFigure(Pen pen, Stage stage);

    #endregion
}
