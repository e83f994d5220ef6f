using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Draws a figure, in world coordinates, on the stage with a pencil (a mirror in PnlPencil): the
/// geometry blocks. Every input but the pencil holds one of the figure's numbers; most figures
/// only name theirs (NumberNames), which then stand two to a row below the pencil.
/// </summary>
public abstract class SeqGeometry : SeqWithInputs
{
    #region Properties

    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;

    /// <summary>
    /// The inputs named by NumberNames, in the same order.
    /// </summary>
    private GPanelOperand[] _numbers;

    /// <summary>
    /// The names of the figure's number inputs, in the order CreateFigure reads them (GetNumber).
    /// A figure with inputs of another kind adds its own instead.
    /// </summary>
    protected virtual string[] NumberNames => [];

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
    /// The pencil's inputs come first, then the figure's numbers; a figure may add more after them.
    /// </summary>
    protected override void InitializeInputs()
    {
        LblPencil = FlowControlLayout.CreateLabel("LblPencil");
        PnlPencil = FlowControlLayout.CreateOperandPanel("PnlPencil");
        _numbers = Array.ConvertAll(NumberNames, FlowControlLayout.CreateOperandPanel);

        PnlPencil.AcceptedTypes = [typeof(MirPencil)];

        AddInputs([LblPencil, PnlPencil, .. _numbers]);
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
    /// The rows of the figure's inputs, below the pencil's: its numbers, two to a row.
    /// </summary>
    protected virtual Control[][] GetFigureRows()
    {
        return Enumerable.Range(0, (_numbers.Length + 1) / 2).Select(row => _numbers.Skip(row * 2).Take(2).ToArray<Control>()).ToArray();
    }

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

    /// <summary>
    /// The number in the input at the place in NumberNames.
    /// </summary>
    protected float GetNumber(int index)
    {
        return (float)_numbers[index].GetNumber();
    }

    #endregion
}
