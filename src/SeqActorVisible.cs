using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Shows or hides an actor (a mirror in PnlActor) on the stage: the avatar and object Visible
/// blocks, which differ only in the actors they take.
/// </summary>
public abstract class SeqActorVisible : SeqWithInputs
{
    #region Properties

    protected GLabel LblActor;
    protected GPanelOperand PnlActor;
    protected RadioButton RdbShow;
    protected RadioButton RdbHide;
    protected Panel GrpVisible;

    /// <summary>
    /// Whether the block shows (true) or hides the actor. Not Visible, which is the block's own.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool StgVisible
    {
        get => RdbShow.Checked;
        set
        {
            RdbShow.Checked = value;
            RdbHide.Checked = !value;
        }
    }

    /// <summary>
    /// The mirror type PnlActor takes.
    /// </summary>
    protected abstract Type ActorMirrorType { get; }

    /// <summary>
    /// The message for an empty PnlActor; null: the input's own, generic one.
    /// </summary>
    protected virtual string ActorMissingMessage => null;

    #endregion

    #region Constructors

    protected SeqActorVisible()
    {
    }

    protected SeqActorVisible(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, bool visible)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        StgVisible = visible;
    }

    protected SeqActorVisible(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, bool stgVisible)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        StgVisible = stgVisible;
    }

    protected override void InitializeInputs()
    {
        LblActor = FlowControlLayout.CreateLabel("LblActor");
        PnlActor = FlowControlLayout.CreateOperandPanel("PnlActor");
        RdbShow = FlowControlLayout.CreateRadio("RdbShow");
        RdbHide = FlowControlLayout.CreateRadio("RdbHide");
        GrpVisible = FlowControlLayout.CreateGroup("GrpVisible", RdbShow, RdbHide);

        PnlActor.AcceptedTypes = [ActorMirrorType];

        AddInputs(LblActor, PnlActor, GrpVisible);
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("StgVisible", StgVisible));
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlActor, ActorMissingMessage));
    }

    #endregion

    #region Visuals

    protected override Control[][] GetInputRows()
    {
        return [[LblActor, PnlActor], [GrpVisible]];
    }

    /// <summary>
    /// Texts shared with similar blocks first, then this block's own ones.
    /// </summary>
    public override void Localize(bool bypassDerivedClass = false)
    {
        LocalizationHelper.Localize("SeqActorVisible", this);

        base.Localize(bypassDerivedClass);
    }

    #endregion

    #region Execution

    protected override Task<bool> RunChecked(Stage stage)
    {
        PnlActor.GetSource<SrcActor>().StgVisible = StgVisible;
        return Task.FromResult(true);
    }

    #endregion
}
