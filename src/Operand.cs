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

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !Operands.Contains(this))
            Operands.Add(this);
    }

    public override int Delete()
    {
        Operands.Remove(this);

        return base.Delete();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.Size = ControlsSizeMedium;
        BackColor = UnselectedValueControlBackColor;
    }

    public static void DoAllVisuals(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var operand in Operands.ToList())
        {
            if (item % showProgressRate == 0)
                GeneralHelper.ShowActivityMessage(MessageStrings.Project_Status_Loading + $" ({step}/{totSteps})" + Environment.NewLine + MessageStrings.Project_Status_Loading_DoingVisuals, item);
            operand.DoVisuals(true);
            operand.DoVisualsPost(true);
            item++;
        }
    }
}
