/*
 * Gives a variable a value while a flowchart runs. The base constructor calls InitializeInputs,
 * which builds two rows: a label with a panel that takes only variable mirrors, and a label with a
 * panel for the value. Dropping an operand into either panel, or taking one out, runs
 * CheckHasErrors again. Run calls CheckHasErrors(true) and calls RunChecked only when it returns
 * false; RunChecked reads the value, stores it in the variable and redraws the variable's mirrors.
 */
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Gives a variable (a mirror dropped into PnlVariable) the value of the operand in PnlValue.
/// </summary>
public class SeqLogicSet : SeqWithInputs
{
    #region Properties

    protected GLabel LblVariable;
    protected GPanelOperand PnlVariable;
    protected GLabel LblValue;
    protected GPanelOperand PnlValue;

    /// <summary>
    /// Hides the inherited Placeholder, so this type keeps its own instance, built with the
    /// parameterless constructor.
    /// </summary>
    public static new SeqLogicSet Placeholder { get; set; } = new SeqLogicSet();

    #endregion

    #region Constructors

    public SeqLogicSet()
    {
    }

    public SeqLogicSet(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    /// <summary>
    /// System.Text.Json fills these parameters from the saved properties. The parent and the next
    /// block come in by name, and there is no isTemporary parameter.
    /// </summary>
    [JsonConstructor]
    public SeqLogicSet(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    /// <summary>
    /// Runs inside the base constructor, before this class's constructor body, so the four fields
    /// stay null until this has run.
    /// </summary>
    protected override void InitializeInputs()
    {
        LblVariable = FlowControlLayout.CreateLabel("LblVariable");
        PnlVariable = FlowControlLayout.CreateOperandPanel("PnlVariable");
        LblValue = FlowControlLayout.CreateLabel("LblValue");
        PnlValue = FlowControlLayout.CreateOperandPanel("PnlValue");

        // Only variable mirrors are accepted here, and RunChecked relies on that when it asks the
        // panel for a SrcVariable source.
        PnlVariable.AcceptedTypes = [typeof(MirVariable)];

        AddInputs(LblVariable, PnlVariable, LblValue, PnlValue);
    }

    #endregion

    #region Json

    public static SeqLogicSet FromJson(string jsonString) => FlowControlJson.Deserialize<SeqLogicSet>(jsonString);

    /// <summary>
    /// Every major version passes through unchanged.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // Only PnlVariable has its own message. PnlValue is passed with null.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlVariable, MessageStrings.Variable_Missing),
            (PnlValue, null));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblVariable, PnlVariable], [LblValue, PnlValue]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// The variable takes the value of the operand (a number, a text, a boolean, a colour...).
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        // An exception from here on is caught by Run, shown with ShowRunError, and makes Run
        // return false.
        var variable = PnlVariable.GetSource<SrcVariable>();
        variable.Value = PnlValue.GetValue();
        // The mirrors are redrawn after the value is stored, so they show the new value.
        variable.UpdateMirrorsVisuals();
        return Task.FromResult(true);
    }

    #endregion
}
