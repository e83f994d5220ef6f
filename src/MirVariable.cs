using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A variable inside a block. Its value is the variable's current value (a run starts each variable
/// with its initial value); blocks that set a variable (Set, Input, Interact) write SrcVariable.Value.
/// </summary>
public class MirVariable : MirBase
{
    public static List<MirVariable> MirVariables { get; } = [];

    /// <summary>
    /// The variable this mirror stands for; null while it is not bound or after it was deleted.
    /// </summary>
    public SrcVariable SrcVariable => Source as SrcVariable;

    protected override Image Icon => MediumIcons.Variable;

    protected override string MissingMessage => MessageStrings.Variable_Missing;

    public MirVariable()
    {
    }

    public MirVariable(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded, SrcVariable srcVariable)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, srcVariable)
    {
        DoComplement();
    }

    /// <summary>
    /// From a project file; the source is bound by name (BindAllToSources) and the parent later
    /// (BindToParent).
    /// </summary>
    public MirVariable(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string sourceName, bool expanded)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, sourceName, expanded)
    {
        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !MirVariables.Contains(this))
            MirVariables.Add(this);
    }

    public static MirVariable FromJson(string jsonString)
    {
        var srl = SrlOperand.FromJson<SrlOpnMirror>(jsonString);
        return new MirVariable(srl.Name, srl.ScaleFactor, srl.UnscaledLocation, srl.SrlParent, srl.EditMode, srl.SourceName, srl.Expanded);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    /// <summary>
    /// The value the variable holds now; before a run has given it one, its initial value. A
    /// variable with neither has not been given a value yet.
    /// </summary>
    public override object GetValue()
    {
        var srcVariable = SrcVariable ?? throw new OperandException(MissingMessage, this);
        if (srcVariable.HasValue)
            return srcVariable.Value;

        return SrcVariable.ParseValue(srcVariable.InitialValue) ?? throw new OperandException(MessageStrings.Variable_Unassigned, this);
    }

    public override int Delete()
    {
        MirVariables.Remove(this);

        return base.Delete();
    }
}
