using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An operator written as in maths: left operand, the operator's picture, right operand
/// ("a + b"). A unary operator (Not) has only the right operand ("NOT a"). Its value is Compute of
/// its operands' values. The logic operators' pictures carry their word in the user's language;
/// the others carry their sign when the icon art has none.
/// </summary>
public abstract class OprBinary : OpnOperator
{
    private static readonly Font _symbolFont = new("Arial", 16f, FontStyle.Bold);
    private static readonly Dictionary<string, bool> _iconIsBlank = [];

    protected GPanelOperand PnlLeftOperand;
    protected GPanelOperand PnlRightOperand;

    /// <summary>
    /// Only the right operand.
    /// </summary>
    protected virtual bool IsUnary => false;

    /// <summary>
    /// The sign drawn on a picture without art; the logic operators draw their localized word.
    /// </summary>
    protected virtual string Symbol => null;

    /// <summary>
    /// The start of this operator's LabelStrings keys, when it is not the type's name.
    /// </summary>
    protected virtual string LabelKey => GetType().Name;

    protected override GPanelOperand[] Inputs => IsUnary ? [PnlRightOperand] : [PnlLeftOperand, PnlRightOperand];

    #region Constructors

    protected OprBinary()
    {
        InitializeComponent();
    }

    protected OprBinary(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        Name = name;
    }

    protected OprBinary(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        Name = name;
    }

    #endregion

    #region Json

    public override string ToJson() => new SrlOperand(this).ToJson();

    /// <summary>
    /// Every operator is read back the same way; each type's FromJson names itself.
    /// </summary>
    protected static T FromJson<T>(string jsonString) where T : OprBinary
    {
        var srl = SrlOperand.FromJson<SrlOperand>(jsonString);
        return (T)Activator.CreateInstance(typeof(T), srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode);
    }

    #endregion

    #region Value

    /// <summary>
    /// The operator applied to its operands' values (left is null for a unary operator). Throws
    /// OperandException when they do not fit it.
    /// </summary>
    protected abstract object Compute(object left, object right);

    public override object GetValue()
    {
        object left = IsUnary ? null : PnlLeftOperand.GetValue();
        object right = PnlRightOperand.GetValue();

        return Compute(left, right);
    }

    /// <summary>
    /// A number from an operand's value, or the invalid-operand message.
    /// </summary>
    protected double Number(object value) => ToNumber(value, this);

    protected bool Boolean(object value) => ToBoolean(value, this);

    /// <summary>
    /// Maths results that are not numbers (a root of a negative, an overflow) are invalid.
    /// </summary>
    protected double Result(double value) => ToNumber(value, this);

    /// <summary>
    /// Numbers are equal as numbers ("2" and 2.0), true/false as booleans (the word and the
    /// value), colours by their ARGB, anything else as the texts the user reads.
    /// </summary>
    protected static bool AreEqual(object left, object right)
    {
        if (TryToNumber(left, out double leftNumber) && TryToNumber(right, out double rightNumber))
            return leftNumber == rightNumber;
        if (TryToBoolean(left, out bool leftBoolean) && TryToBoolean(right, out bool rightBoolean))
            return leftBoolean == rightBoolean;
        if (left is Color leftColor && right is Color rightColor)
            return leftColor.ToArgb() == rightColor.ToArgb();

        return string.Equals(ToText(left), ToText(right), StringComparison.Ordinal);
    }

    /// <summary>
    /// Numbers in their order, texts in the alphabetical order of the user's language; anything
    /// else has no order and is invalid.
    /// </summary>
    protected int CompareValues(object left, object right)
    {
        if (TryToNumber(left, out double leftNumber) && TryToNumber(right, out double rightNumber))
            return leftNumber.CompareTo(rightNumber);
        if (left is string leftText && right is string rightText)
            return string.Compare(leftText, rightText, ValuesCulture, System.Globalization.CompareOptions.None);

        throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, this);
    }

    #endregion

    /// <summary>
    /// The operator goes with the operands it holds.
    /// </summary>
    public override int Delete()
    {
        int deleted = GPanelOperand.DeleteOperandsIn(this);

        return base.Delete() + deleted;
    }

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        BackColor = UnselectedOperatorControlBackColor;
        UpdatePicControl();
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        // Some keys are written under a shorter name (OprRelationalEqual_, OprStrJoin_).
        foreach (var panel in Inputs)
            panel.Text = LabelStrings.ResourceManager.GetString(LabelKey + "_" + panel.Name, LabelStrings.Culture) ?? panel.Text;

        UpdatePicControl();
    }

    private void UpdatePicControl()
    {
        var old = PicControl.BackgroundImage;
        PicControl.BackgroundImage = GetPicControlImage(this);
        old?.Dispose();
    }

    /// <summary>
    /// The operator's picture: the logic operators' carries their word in the user's language
    /// (OpnOperator.GetLocalizedPicControlImage), the others' their sign when the icon has no art.
    /// The toolbox buttons can show the same. The caller owns the image.
    /// </summary>
    public static Image GetPicControlImage(OprBinary oprBinary)
    {
        if (oprBinary.Symbol == null)
            return GetLocalizedPicControlImage(oprBinary);

        string typeName = oprBinary.GetType().Name;
        var image = new Bitmap((Image)MediumIcons.ResourceManager.GetObject(typeName, MediumIcons.Culture));
        if (IsBlank(image, typeName))
        {
            using var g = Graphics.FromImage(image);
            GraphicsHelper.SetGraphicsQualityForText(g, GraphicsHelper.GraphicsQualities.High, false);
            SizeF size = g.MeasureString(oprBinary.Symbol, _symbolFont);
            g.DrawString(oprBinary.Symbol, _symbolFont, Brushes.Black, (image.Width - size.Width) / 2, (image.Height - size.Height) / 2);
        }

        return image;
    }

    private static bool IsBlank(Bitmap image, string key)
    {
        if (_iconIsBlank.TryGetValue(key, out bool isBlank))
            return isBlank;

        // The placeholder art is one flat colour inside its border.
        Color inside = image.GetPixel(image.Width / 2, image.Height / 2);
        isBlank = true;
        for (int x = 1; x < image.Width - 1 && isBlank; x++)
        {
            for (int y = 1; y < image.Height - 1 && isBlank; y++)
                isBlank = image.GetPixel(x, y) == inside;
        }

        return _iconIsBlank[key] = isBlank;
    }

    public override void DoResize() => DoResizeOperand(() =>
    {
        PnlLeftOperand.Visible = !IsUnary;
        PlaceRow(Spc, Spc, PnlLeftOperand, PicControl, PnlRightOperand);
    });

    #endregion

    private void InitializeComponent()
    {
        UseMediumPicControl();
        PnlLeftOperand = new GPanelOperand();
        PnlRightOperand = new GPanelOperand();
        SuspendLayout();
        PnlLeftOperand.Name = "PnlLeftOperand";
        PnlRightOperand.Name = "PnlRightOperand";
        Controls.Add(PnlLeftOperand);
        Controls.Add(PnlRightOperand);
        ResumeLayout(false);
    }
}
