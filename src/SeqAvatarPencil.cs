/*
 * Hands an avatar a pencil. Both come from operand panels that accept only avatar mirrors and
 * pencil mirrors, both must be filled, and running stores the pencil on the avatar.
 * SeqAvatarPosition.DrawTrace then reads that pencil on later moves, while SeqAvatarMove never
 * draws.
 */
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Gives an avatar the pencil it draws its trace with.
/// </summary>
public class SeqAvatarPencil : SeqWithInputs
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;

    /// <summary>
    /// Hides the base Placeholder with an instance of this type.
    /// </summary>
    public static new SeqAvatarPencil Placeholder { get; set; } = new SeqAvatarPencil();

    #endregion

    #region Constructors

    public SeqAvatarPencil()
    {
    }

    public SeqAvatarPencil(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
    }

    [JsonConstructor]
    public SeqAvatarPencil(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
    }

    /// <summary>
    /// Creates the avatar and pencil inputs, laid out in two rows by GetInputRows.
    /// </summary>
    protected override void InitializeInputs()
    {
        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        LblPencil = FlowControlLayout.CreateLabel("LblPencil");
        PnlPencil = FlowControlLayout.CreateOperandPanel("PnlPencil");

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        PnlPencil.AcceptedTypes = [typeof(MirPencil)];

        AddInputs(LblAvatar, PnlAvatar, LblPencil, PnlPencil);
    }

    #endregion

    #region Json

    public static SeqAvatarPencil FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarPencil>(jsonString);

    /// <summary>
    /// Passes any legacy JSON through unchanged.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // Both inputs are required, each with its own missing message.
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAvatar, MessageStrings.Avatar_Missing),
            (PnlPencil, MessageStrings.Pencil_Missing));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblAvatar, PnlAvatar], [LblPencil, PnlPencil]];
    }

    #endregion

    #region Execution

    /// <summary>
    /// From now on the avatar leaves its trace with the pencil (Position blocks draw it).
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        // The pencil stays on the avatar after this block and replaces any earlier one; nothing is
        // drawn here.
        PnlAvatar.GetSource<SrcActAvatar>().Pencil = PnlPencil.GetSource<SrcPencil>();
        return Task.FromResult(true);
    }

    #endregion
}
