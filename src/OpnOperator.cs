/*
 * Base of the operator blocks. It keeps every non-temporary operator in the static Operators list,
 * adding it in DoComplement and removing it in Delete. It also builds an operator's picture with
 * the operator's word in the current language drawn at its centre.
 */
using GenIA.Icons;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An operator block of an expression (logic, relational, maths, join).
/// </summary>
public class OpnOperator : Operand
{
    private static readonly Font _operatorLabelFont = new("Arial Narrow", 9f, FontStyle.Bold);

    public static List<OpnOperator> Operators { get; } = [];

    public OpnOperator()
    {
    }

    public OpnOperator(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
    }

    public OpnOperator(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        // The Contains check keeps an operator from being listed twice if DoComplement runs again.
        if (!IsTemporary && !Operators.Contains(this))
            Operators.Add(this);
    }

    public override int Delete()
    {
        Operators.Remove(this);

        return base.Delete();
    }

    /// <summary>
    /// The operator's picture with its word in the current language written on it ("AND", "E").
    /// </summary>
    public static Image GetLocalizedPicControlImage(OpnOperator opnOperator)
    {
        string typeName = opnOperator.GetType().Name;
        // new Bitmap makes a copy, so drawing on it leaves the resource image unchanged; the
        // caller gets the new image.
        var image = new Bitmap((Image)MediumIcons.ResourceManager.GetObject(typeName, MediumIcons.Culture));
        string text = Localization.LabelStrings.ResourceManager.GetString(typeName + "_PicControlLabel", Localization.LabelStrings.Culture);

        using var g = Graphics.FromImage(image);
        Helpers.GraphicsHelper.SetGraphicsQualityForText(g, Helpers.GraphicsHelper.GraphicsQualities.None, false);
        SizeF size = g.MeasureString(text, _operatorLabelFont);
        // The text is centred by halving the space left over. For example, a 48-pixel-wide picture
        // and a 30-pixel-wide word put the word at x = 9.
        g.DrawString(text, _operatorLabelFont, Brushes.Black, (image.Width - size.Width) / 2, (image.Height - size.Height) / 2);

        return image;
    }
}
