using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A function of the toolbox (numbers, trigonometry, linear function, random number): its inputs
/// are operand inputs of its own, laid out in rows right of its picture, and its value is worked
/// out from theirs when asked.
/// </summary>
public abstract class OpnFunction : Operand
{
    private const float TEXT_FONT_SIZE = 9f;

    public static List<OpnFunction> Functions { get; } = [];

    /// <summary>
    /// The rows of controls right of the picture, top to bottom.
    /// </summary>
    protected abstract Control[][] Rows { get; }

    /// <summary>
    /// The inputs of the function.
    /// </summary>
    protected GPanelOperand[] Panels => GPanelOperand.GetPanels(this).ToArray();

    /// <summary>
    /// Fed only with constants, a function gives the same value at design time as when running
    /// (a random number does not).
    /// </summary>
    public override bool IsConstant => Panels.All(x => x.Operand?.IsConstant == true);

    /// <summary>
    /// What a project file keeps of the function besides its inputs.
    /// </summary>
    protected virtual int FunctionTypeIndex => 0;

    protected virtual bool Radians => false;

    #region Constructors

    protected OpnFunction()
    {
    }

    protected OpnFunction(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
    }

    protected OpnFunction(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !Functions.Contains(this))
            Functions.Add(this);

        foreach (var control in Controls.OfType<Control>().Where(x => x is ComboBox or RadioButton))
            control.Enter += Choice_Enter;
    }

    #endregion

    public override string ToJson() => new SrlOpnFunction(this, FunctionTypeIndex, Radians).ToJson();

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return base.CheckHasErrors(showMessage) || CheckInputsHaveErrors(showMessage, Panels);
    }

    /// <summary>
    /// The function goes with the operands it holds.
    /// </summary>
    public override int Delete()
    {
        Functions.Remove(this);
        int deleted = GPanelOperand.DeleteOperandsIn(this);

        return base.Delete() + deleted;
    }

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        if (LargeIcons.ResourceManager.GetObject(GetType().Name, LargeIcons.Culture) is Image image)
            PicControl.BackgroundImage = image;
        BackColor = UnselectedFunctionControlBackColor;

        foreach (var label in Controls.OfType<GLabel>())
            label.Setup(_scaleFactor);
        foreach (var comboBox in Controls.OfType<GComboBox>())
            comboBox.Setup(_scaleFactor);
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        foreach (var radioButton in Controls.OfType<RadioButton>())
            radioButton.Enabled = IsEditable;
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.SetToolTip(PicControl, ToolTip);
    }

    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        // Radio buttons are not scaled by DoScale.
        float fontSize = TEXT_FONT_SIZE * _scaleFactor;
        foreach (var radioButton in Controls.OfType<RadioButton>())
        {
            if (radioButton.Font.Size != fontSize)
                radioButton.Font = new Font("Segoe UI", fontSize);
            radioButton.AutoSize = true;
        }

        PicControl.Location = new Point(Spc, Spc);
        int top = Spc;
        foreach (var row in Rows)
            top = PlaceRow(PicControl.Right + Spc, top, row) + Spc / 2;

        base.DoResize();
        Maximize();
        PositionDeleteAlertButtons();
    }

    /// <summary>
    /// The choice list of a function, in the user's language (LabelStrings
    /// "Type_CboFunctionType_Value"). Refilled only when the words changed: a GComboBox whose text
    /// changes marks the project as edited.
    /// </summary>
    protected void FillFunctionTypes<TEnum>(GComboBox comboBox, TEnum selected) where TEnum : struct, Enum
    {
        var words = Enum.GetNames(typeof(TEnum))
            .Select(x => Localization.LabelStrings.ResourceManager.GetString(GetType().Name + "_" + comboBox.Name + "_" + x, Localization.LabelStrings.Culture) ?? x)
            .ToArray();

        if (!comboBox.Items.Cast<string>().SequenceEqual(words))
        {
            comboBox.Items.Clear();
            comboBox.Items.AddRange(words);
        }

        comboBox.SelectedIndex = Convert.ToInt32(selected);
    }

    #endregion

    /// <summary>
    /// One undo step for each change of a choice: the state before it.
    /// </summary>
    private void Choice_Enter(object sender, EventArgs e)
    {
        if (!IsTemporary && IsEditable)
            Project.SaveStateForUndo();
    }

    /// <summary>
    /// After a choice changed: the owners' errors and the project's state follow.
    /// </summary>
    protected void ChoiceChanged()
    {
        if (!_isReadyToUse)
            return;

        GPanelOperand.RefreshErrorsFrom(this);
        if (!IsTemporary)
            Project.SetEditing();
    }
}
