using GenIA.GFormControls;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A sequential block whose inputs (labels, operand panels, radio groups, check boxes, lists)
/// stand in rows right of its picture. It follows its inputs (an operand dropped in or taken out
/// rechecks the block, a choice made by the user is an edit of the project), lays them out,
/// deletes their operands with the block and runs the block only when they have no errors.
/// </summary>
public abstract class SeqWithInputs : FlwSequential
{
    #region Properties

    /// <summary>
    /// The radio groups among the inputs: scaled and enabled here, since ProgControl does not
    /// reach radio buttons.
    /// </summary>
    private readonly List<Panel> _radioGroups = new();

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    #endregion

    #region Constructors

    /// <summary>
    /// Each constructor creates the inputs right after the base block, as a class's own
    /// InitializeComponent would; the subclass's constructor then sets its values on them.
    /// </summary>
    protected SeqWithInputs()
    {
        InitializeInputs();
    }

    protected SeqWithInputs(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeInputs();
    }

    protected SeqWithInputs(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeInputs();
    }

    /// <summary>
    /// Creates the block's inputs and hands them to AddInputs. It runs from the constructor, so
    /// it may use only what the subclass's field initializers have set.
    /// </summary>
    protected abstract void InitializeInputs();

    /// <summary>
    /// Adds the inputs to the block in this order and follows the operand panels, the radio
    /// groups and the check boxes among them.
    /// </summary>
    protected void AddInputs(params Control[] inputs)
    {
        SuspendLayout();
        foreach (var input in inputs)
        {
            if (input is GPanelOperand panel)
            {
                panel.ControlAdded += PnlOperand_ControlAddedOrRemoved;
                panel.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
            }
            else if (input is Panel group && group.Controls.OfType<RadioButton>().Any())
            {
                _radioGroups.Add(group);
                foreach (var radioButton in group.Controls.OfType<RadioButton>())
                    radioButton.CheckedChanged += Option_CheckedChanged;
            }
            else if (input is CheckBox checkBox)
            {
                checkBox.CheckedChanged += Option_CheckedChanged;
            }

            Controls.Add(input);
        }
        ResumeLayout(false);
    }

    #endregion

    #region Json

    /// <summary>
    /// The common values; a block with values of its own adds them.
    /// </summary>
    public override string ToJson()
    {
        return FlowControlJson.Serialize(this);
    }

    #endregion

    #region Events

    private void PnlOperand_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (!_isReadyToUse)
            return;

        OnOperandChanged();
    }

    protected virtual void OnOperandChanged()
    {
        HasErrors = CheckHasErrors();
    }

    /// <summary>
    /// A choice made by the user is an edit of the project.
    /// </summary>
    private void Option_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isReadyToUse || (sender is RadioButton radioButton && !radioButton.Checked))
            return;

        OnOptionChosen();
        Project.SetEditing();
    }

    protected virtual void OnOptionChosen()
    {
    }

    #endregion

    #region State

    /// <summary>
    /// The operands in the block's inputs go with it.
    /// </summary>
    public override int Delete()
    {
        return GPanelOperand.DeleteOperandsIn(this) + base.Delete();
    }

    #endregion

    #region Visuals

    public override void DoEditMode()
    {
        base.DoEditMode();

        FlowControlLayout.EnableGroups(_editMode, _radioGroups.ToArray());
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        FlowControlLayout.SetupInputs(this, _scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The rows of inputs, from the top, each from left to right.
    /// </summary>
    protected abstract Control[][] GetInputRows();

    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        foreach (var group in _radioGroups)
            FlowControlLayout.ArrangeGroup(group, _scaleFactor, Spc);

        _inputsBottom = FlowControlLayout.PlaceRows(FlowControlLayout.GetInputsOrigin(Spc, BtnMark, PicControl), Spc, GetInputRows());

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Runs the block when its inputs have no errors. An error while it runs is shown and marks
    /// the block; a stopped run is not an error of the block.
    /// </summary>
    public override async Task<bool> Run(Stage stage)
    {
        try
        {
            if (CheckHasErrors(true))
            {
                HasErrors = true;
                return false;
            }

            return await RunChecked(stage);
        }
        catch (OperationCanceledException)
        {
            return false;
        }
        catch (Exception ex)
        {
            FlowControlLayout.ShowRunError(this, ex);
            return false;
        }
    }

    /// <summary>
    /// What the block does, once its inputs are checked.
    /// </summary>
    protected abstract Task<bool> RunChecked(Stage stage);

    #endregion
}
