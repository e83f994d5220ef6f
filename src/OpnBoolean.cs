/*
 * Holds a true-or-false operand, shown as a drop-down with the two words of the user's language
 * and a picture carrying the value's initial. The Value setter keeps _value, the list's selection
 * and the picture in step. A user's pick arrives through SelectionChangeCommitted and goes through
 * ChangeByUser, which records an undo step before the change. Every constructor that builds
 * controls runs InitializeComponent before anything touches CboValue. DoComplement then hooks the
 * list, and DoVisuals or Localize fill its words.
 */
using System.Collections;
using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// True or false, chosen from a list with the words of the user's language; the picture carries
/// the initial of the value (T/F, V/F).
/// </summary>
public class OpnBoolean : Operand
{
    private static readonly Font _initialFont = new("Arial", 14f, FontStyle.Bold);

    private GComboBox CboValue;
    /// <summary>
    /// Starts as true, matching the constructor that passes no value.
    /// </summary>
    private bool _value = true;

    public static OpnBoolean Placeholder { get; set; } = new OpnBoolean();

    public static List<OpnBoolean> Booleans { get; } = [];

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Value
    {
        get => _value;
        set
        {
            _value = value;
            // The list stays empty until FillWords runs from DoVisuals or Localize, so setting an
            // index earlier would fail; FillWords later selects from _value instead.
            if (CboValue.Items.Count == 2)
                CboValue.SelectedIndex = value ? 0 : 1;
            UpdatePicControl();
        }
    }

    /// <summary>
    /// A fixed true or false never depends on a run, so an operator fed with it can be worked out
    /// and checked at design time.
    /// </summary>
    public override bool IsConstant => true;

    protected override IList KindRegistry => Booleans;

    #region Constructors

    public OpnBoolean()
    {
        InitializeComponent();
    }

    public OpnBoolean(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this(name, scaleFactor, location, parent, editMode, isTemporary, true)
    {
    }

    public OpnBoolean(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool value)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;
        _value = value;

        DoComplement();
    }

    /// <summary>
    /// From a project file; the parent is bound later (BindToParent).
    /// </summary>
    public OpnBoolean(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool value)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;
        _value = value;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        // SelectionChangeCommitted is raised for the user's choices rather than for setting
        // SelectedIndex in code, so the Value setter does not call back into the handler.
        CboValue.SelectionChangeCommitted += CboValue_SelectionChangeCommitted;
    }

    #endregion

    #region Json

    public override string ToJson() => new SrlOpnBoolean(this).ToJson();

    public static OpnBoolean FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnBoolean>(jsonString);
        return new OpnBoolean(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.Value);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    /// <summary>
    /// The value is returned as a boxed bool; ToText turns it into the user's word.
    /// </summary>
    public override object GetValue() => _value;

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        CboValue.Setup(_scaleFactor);
        FillWords();
    }

    /// <summary>
    /// The words and the initial follow the language.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        FillWords();
    }

    private void FillWords()
    {
        // Index 0 is true and 1 is false, the same order the setter and the handler use.
        FillChoices(CboValue, [LabelStrings.OpnBoolean_TrueWord, LabelStrings.OpnBoolean_FalseWord], _value ? 0 : 1);
        UpdatePicControl();
    }

    private void UpdatePicControl()
    {
        // Draws on a copy so the shared icon is left unchanged.
        var image = new Bitmap(MediumIcons.Boolean);
        using (var g = Graphics.FromImage(image))
        {
            GraphicsHelper.SetGraphicsQualityForText(g, GraphicsHelper.GraphicsQualities.None, false);
            string initial = _value ? LabelStrings.OpnBoolean_TrueInitial : LabelStrings.OpnBoolean_FalseInitial;
            SizeF size = g.MeasureString(initial, _initialFont);
            g.DrawString(initial, _initialFont, _value ? Brushes.DarkGreen : Brushes.DarkRed, (image.Width - size.Width) / 2, (image.Height - size.Height) / 2);
        }

        // The old picture is disposed only after the new one is in place, so the box never holds a
        // disposed image.
        var old = PicControl.BackgroundImage;
        PicControl.BackgroundImage = image;
        if (old != null && old != image)
            old.Dispose();
    }

    public override void DoResize() => DoResizeOperand(() =>
    {
        // Wide enough for the longer word.
        int width = 0;
        foreach (var item in CboValue.Items)
            width = Math.Max(width, TextRenderer.MeasureText(item.ToString(), CboValue.Font).Width);
        // 28 leaves room for the drop-down arrow, both unscaled and at the zoom. For example, a
        // longest word 40 wide at scale 2 gives an unscaled width of 48 and a Width of 96.
        CboValue.UnscaledSize = new Size((int)(width / _scaleFactor) + 28, 0);
        CboValue.Width = width + (int)(28 * _scaleFactor);

        PlaceRow(Spc, Spc, PicControl, CboValue);
    });

    #endregion

    private void CboValue_SelectionChangeCommitted(object sender, EventArgs e)
    {
        bool value = CboValue.SelectedIndex == 0;
        // An unchanged pick records no undo step and does not mark the project as edited.
        if (value != _value)
            ChangeByUser(() => Value = value);
    }

    /// <summary>
    /// DropDownList keeps the user from typing anything but the two words.
    /// </summary>
    private void InitializeComponent()
    {
        UseMediumPicControl();
        CboValue = new GComboBox();
        SuspendLayout();
        CboValue.Name = "CboValue";
        CboValue.DropDownStyle = ComboBoxStyle.DropDownList;
        CboValue.UnscaledSize = new Size(90, 0);
        Controls.Add(CboValue);
        Name = "OpnBoolean";
        ResumeLayout(false);
    }
}
