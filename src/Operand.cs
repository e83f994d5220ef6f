using System.Collections;
using System.Globalization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A value that fills an input of a block: a literal, a colour, a boolean, a function, an operator
/// or a mirror of a source.
/// </summary>
public class Operand : ProgControl
{
    public static List<Operand> Operands { get; } = [];

    public Operand()
    {
    }

    public Operand(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
    }

    public Operand(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
    }

    /// <summary>
    /// The registry of the operand's own kind (OpnLiteral.Literals, ...), kept beside Operands:
    /// DoComplement adds a non-temporary operand to both and Delete takes it out of both. Null for
    /// kinds that keep no registry here.
    /// </summary>
    protected virtual IList KindRegistry => null;

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !Operands.Contains(this))
            Operands.Add(this);
        if (!IsTemporary && KindRegistry != null && !KindRegistry.Contains(this))
            KindRegistry.Add(this);
    }

    public override int Delete()
    {
        KindRegistry?.Remove(this);
        Operands.Remove(this);

        return base.Delete();
    }

    /// <summary>
    /// An operand lives inside an input, where nothing clears a selection; selecting it would only
    /// leave it highlighted.
    /// </summary>
    public override void Select(bool keepSelection = false)
    {
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.Size = ControlsSizeMedium;
        BackColor = UnselectedValueControlBackColor;
    }

    /// <summary>
    /// Whether the picture's tooltip tells what the operand is (the type's tooltip); a mirror's
    /// names its source instead.
    /// </summary>
    protected virtual bool PicControlShowsTypeToolTip => true;

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        if (PicControlShowsTypeToolTip)
            TooltipHelper.SetToolTip(PicControl, ToolTip);
    }

    #region Values

    /// <summary>
    /// What the operand stands for when a block runs: a double for a number, a string for a text,
    /// a bool, a Color, a Pen (pencil), an Image (image), or the source itself (audio, avatar,
    /// object, flowchart). Throws OperandException, whose message is for the user, when it cannot
    /// be worked out.
    /// </summary>
    public virtual object GetValue() => null;

    /// <summary>
    /// True when the value is the same at design time as when running, so a wrong value can be
    /// shown before the block runs: literals, colours, booleans, and operators or functions fed
    /// only with those.
    /// </summary>
    public virtual bool IsConstant => Inputs?.All(x => x.Operand?.IsConstant == true) ?? false;

    /// <summary>
    /// The inputs of an operand made of operands (an operator, a function); null for the others.
    /// </summary>
    protected virtual GPanelOperand[] Inputs => null;

    public double GetNumber() => ToNumber(GetValue(), this);

    public bool GetBoolean() => ToBoolean(GetValue(), this);

    public string GetText() => ToText(GetValue());

    public Color GetColor() => ToColor(GetValue(), this);

    /// <summary>
    /// Numbers are read and written the way the user's language does ("2,5" in pt-BR).
    /// </summary>
    public static CultureInfo ValuesCulture => LabelStrings.Culture ?? CultureInfo.CurrentUICulture;

    /// <summary>
    /// Numbers and texts that read as numbers in the user's language, or else in the invariant
    /// one ("2.5" is understood in pt-BR too).
    /// </summary>
    public static bool TryToNumber(object value, out double number)
    {
        switch (value)
        {
            case double d: number = d; return true;
            case float f: number = f; return true;
            case int i: number = i; return true;
            case long l: number = l; return true;
            case decimal m: number = (double)m; return true;
            case string s:
                s = s.Trim();
                return double.TryParse(s, NumberStyles.Float, ValuesCulture, out number)
                    || double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            default: number = 0; return false;
        }
    }

    public static double ToNumber(object value, Operand operand = null)
    {
        if (TryToNumber(value, out double number) && !double.IsNaN(number) && !double.IsInfinity(number))
            return number;
        throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand);
    }

    /// <summary>
    /// Booleans, and the words for true and false in either language or as "true"/"false".
    /// </summary>
    public static bool TryToBoolean(object value, out bool boolean)
    {
        boolean = false;
        if (value is bool b)
        {
            boolean = b;
            return true;
        }
        if (value is not string s)
            return false;

        s = s.Trim();
        foreach (var culture in new[] { ValuesCulture, CultureInfo.InvariantCulture, CultureInfo.GetCultureInfo("pt-BR") })
        {
            if (string.Equals(s, LabelStrings.ResourceManager.GetString(nameof(LabelStrings.OpnBoolean_TrueWord), culture), StringComparison.CurrentCultureIgnoreCase))
                return boolean = true;
            if (string.Equals(s, LabelStrings.ResourceManager.GetString(nameof(LabelStrings.OpnBoolean_FalseWord), culture), StringComparison.CurrentCultureIgnoreCase))
                return true;
        }

        return bool.TryParse(s, out boolean);
    }

    public static bool ToBoolean(object value, Operand operand = null)
    {
        if (TryToBoolean(value, out bool boolean))
            return boolean;
        throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand);
    }

    /// <summary>
    /// Any value as the user reads it: numbers and booleans in the user's language, a source by
    /// its friendly name.
    /// </summary>
    public static string ToText(object value)
    {
        return value switch
        {
            null => string.Empty,
            string s => s,
            bool b => b ? LabelStrings.OpnBoolean_TrueWord : LabelStrings.OpnBoolean_FalseWord,
            Color c => c.IsNamedColor ? c.Name : ColorTranslator.ToHtml(c),
            Pen p => ToText(p.Color),
            SourceControl source => source.FriendlyName,
            IFormattable f => TryToNumber(value, out double d) ? d.ToString(ValuesCulture) : f.ToString(null, ValuesCulture),
            _ => value.ToString()
        };
    }

    public static Color ToColor(object value, Operand operand = null)
    {
        return value switch
        {
            Color c => c,
            Pen p => p.Color,
            _ => throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand)
        };
    }

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return base.CheckHasErrors(showMessage) || (Inputs != null && CheckInputsHaveErrors(showMessage));
    }

    /// <summary>
    /// The check of an operand made of operands: every input filled and right, and, when all of
    /// them hold constants, a value that can be worked out (no division by zero, no maximum below
    /// the minimum, ...).
    /// </summary>
    private bool CheckInputsHaveErrors(bool showMessage)
    {
        var panels = Inputs;
        foreach (var panel in panels)
        {
            if (panel.CheckHasErrors(showMessage))
                return true;
        }

        if (!panels.All(x => x.IsEmpty || x.Operand.IsConstant))
            return false;

        try
        {
            GetValue();
        }
        catch (OperandException ex)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(ex.Message);
            return true;
        }

        return false;
    }

    #endregion

    #region Editing

    /// <summary>
    /// One undo step before the user edits the operand (entering a box, a list): the state before
    /// it. Temporary operands (placeholders, drags) keep none; canEdit false keeps none either.
    /// </summary>
    protected void SaveStateForUndo(bool canEdit = true)
    {
        if (!IsTemporary && canEdit)
            Project.SaveStateForUndo();
    }

    /// <summary>
    /// A change the user makes at once (a click): one undo step with the state before it, the
    /// change, and the project marked as edited.
    /// </summary>
    protected void ChangeByUser(Action change)
    {
        SaveStateForUndo();
        change();
        GPanelOperand.RefreshErrorsFrom(this);
        if (!IsTemporary)
            Project.SetEditing();
    }

    /// <summary>
    /// After the user changed the value: the owners' errors and the project's state follow.
    /// </summary>
    protected void ValueEdited()
    {
        if (!_isReadyToUse)
            return;

        GPanelOperand.RefreshErrorsFrom(this);
        if (!IsTemporary)
            Project.SetEditing();
    }

    /// <summary>
    /// Fills a choice list with the words of the user's language and selects one. Refilled only
    /// when the words changed: a GComboBox whose text changes marks the project as edited.
    /// </summary>
    protected static void FillChoices(GComboBox comboBox, string[] words, int selectedIndex)
    {
        if (!comboBox.Items.Cast<string>().SequenceEqual(words))
        {
            comboBox.Items.Clear();
            comboBox.Items.AddRange(words);
        }

        comboBox.SelectedIndex = selectedIndex;
    }

    #endregion

    #region Layout

    private const float TEXT_FONT_SIZE = 9f;

    /// <summary>
    /// Lays out the operand: placeControls places its controls, then the operand takes the size of
    /// what it shows, with the delete and alert buttons at its right.
    /// </summary>
    protected void DoResizeOperand(Action placeControls)
    {
        if (!_isReadyToUse)
            return;

        placeControls();

        base.DoResize();
        Maximize();
        PositionDeleteAlertButtons();
    }

    /// <summary>
    /// Boxes that DoScale does not scale (text and number boxes, radio buttons) get the operands'
    /// text font at the zoom; a new font only when the size changed.
    /// </summary>
    protected void ScaleTextFont(Control control)
    {
        float fontSize = TEXT_FONT_SIZE * _scaleFactor;
        if (control.Font.Size != fontSize)
            control.Font = new Font("Segoe UI", fontSize);
    }

    /// <summary>
    /// Places the controls left to right from (left, top), each centred on the row's height, and
    /// returns the row's bottom. Controls set hidden take no room (a control whose parent is not shown
    /// yet still counts).
    /// </summary>
    protected int PlaceRow(int left, int top, params Control[] controls)
    {
        var visible = controls.Where(x => x != null && GeneralHelper.IsSetVisible(x)).ToList();
        int height = visible.Count == 0 ? 0 : visible.Max(x => x.Height);
        foreach (var control in visible)
        {
            control.Location = new Point(left, top + (height - control.Height) / 2);
            left = control.Right + Spc;
        }

        return top + height;
    }

    private bool _isRelayoutPending;

    /// <summary>
    /// A label that grows (AutoSize) makes its owner lay it out from inside its own resize
    /// (GLabel.SizeChanged); Mono then puts the label back where it was when the window messages
    /// of that resize arrive. A label moved by anything but a layout is laid out once more, after
    /// those messages, so its place sticks; a layout that moves nothing ends it.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);

        if (e.Control is GLabel label)
            label.LocationChanged += (sender, args) => RelayoutLater();
    }

    private void RelayoutLater()
    {
        if (_isRelayoutPending || !_isReadyToUse || !IsHandleCreated || IsDisposed)
            return;

        _isRelayoutPending = true;
        BeginInvoke(new Action(() =>
        {
            _isRelayoutPending = false;
            if (!IsDisposed)
                DoResize();
        }));
    }

    /// <summary>
    /// Operands are small and sit inside blocks, so their picture is the medium one.
    /// </summary>
    protected void UseMediumPicControl()
    {
        Controls.Remove(PicControl);
        PicControl.Dispose();
        PicControl = new GPictureBoxMedium { Name = "PicControl", Location = new Point(3, 3) };
        Controls.Add(PicControl);
    }

    #endregion

    public static void DoAllVisuals(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var operand in Operands.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_DoingVisuals);
            operand.DoVisuals(true);
            operand.DoVisualsPost(true);
            item++;
        }
    }
}
