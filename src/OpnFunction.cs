using GenIA.GFormControls;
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
    /// <summary>
    /// The list of the function's choices (abs, ceiling, ...; sin, cos, ...), for a function that
    /// has one: the subclass makes it in its InitializeComponent and names the choices
    /// (FunctionTypeNames).
    /// </summary>
    protected GComboBox CboFunctionType;

    private int _functionTypeIndex;

    public static List<OpnFunction> Functions { get; } = [];

    /// <summary>
    /// The rows of controls right of the picture, top to bottom.
    /// </summary>
    protected abstract Control[][] Rows { get; }

    /// <summary>
    /// The inputs of the function. Fed only with constants, a function gives the same value at
    /// design time as when running (a random number does not).
    /// </summary>
    protected override GPanelOperand[] Inputs => GPanelOperand.GetPanels(this).ToArray();

    /// <summary>
    /// The names of the choices of CboFunctionType, in the order of their indexes (an enum's
    /// names); their words come from LabelStrings "Type_CboFunctionType_Name".
    /// </summary>
    protected virtual string[] FunctionTypeNames => null;

    /// <summary>
    /// The function chosen in CboFunctionType, as its index; with Radians, what a project file
    /// keeps of the function besides its inputs.
    /// </summary>
    protected int FunctionTypeIndex
    {
        get => _functionTypeIndex;
        set
        {
            _functionTypeIndex = value;
            if (CboFunctionType != null && CboFunctionType.Items.Count > value)
                CboFunctionType.SelectedIndex = value;
        }
    }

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

        // One undo step for each change of a choice: the state before it.
        foreach (var control in Controls.OfType<Control>().Where(x => x is ComboBox or RadioButton))
            control.Enter += (sender, e) => SaveStateForUndo(IsEditable);
        if (CboFunctionType != null)
            CboFunctionType.SelectionChangeCommitted += CboFunctionType_SelectionChangeCommitted;
    }

    #endregion

    public override string ToJson() => new SrlOpnFunction(this, FunctionTypeIndex, Radians).ToJson();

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
        FillFunctionTypes();
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        foreach (var radioButton in Controls.OfType<RadioButton>())
            radioButton.Enabled = IsEditable;
    }

    /// <summary>
    /// The choices' words follow the language.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        FillFunctionTypes();
    }

    public override void DoResize() => DoResizeOperand(() =>
    {
        // Radio buttons are not scaled by DoScale.
        foreach (var radioButton in Controls.OfType<RadioButton>())
        {
            ScaleTextFont(radioButton);
            radioButton.AutoSize = true;
        }

        PicControl.Location = new Point(Spc, Spc);
        int top = Spc;
        foreach (var row in Rows)
            top = PlaceRow(PicControl.Right + Spc, top, row) + Spc / 2;
    });

    /// <summary>
    /// The choice list of a function, in the user's language (LabelStrings
    /// "Type_CboFunctionType_Name").
    /// </summary>
    private void FillFunctionTypes()
    {
        if (CboFunctionType == null)
            return;

        var words = FunctionTypeNames
            .Select(x => Localization.LabelStrings.ResourceManager.GetString(GetType().Name + "_" + CboFunctionType.Name + "_" + x, Localization.LabelStrings.Culture) ?? x)
            .ToArray();
        FillChoices(CboFunctionType, words, _functionTypeIndex);
    }

    #endregion

    private void CboFunctionType_SelectionChangeCommitted(object sender, EventArgs e)
    {
        _functionTypeIndex = CboFunctionType.SelectedIndex;
        ValueEdited();
    }
}
