using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Shows or hides an avatar (a mirror in PnlActor) on the stage.
/// </summary>
public class SeqAvatarVisible : FlwSequential
{
    #region Properties

    protected GLabel LblActor;
    protected GPanelOperand PnlActor;
    protected RadioButton RdbShow;
    protected RadioButton RdbHide;
    protected Panel GrpVisible;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqAvatarVisible Placeholder { get; set; } = new SeqAvatarVisible();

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

    #endregion

    #region Constructors

    public SeqAvatarVisible()
    {
        InitializeComponent();
    }

    public SeqAvatarVisible(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, bool visible)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        StgVisible = visible;
    }

    [JsonConstructor]
    public SeqAvatarVisible(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, bool stgVisible)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        StgVisible = stgVisible;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("StgVisible", StgVisible));
    }

    public static SeqAvatarVisible FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarVisible>(jsonString);
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Events

    private void PnlOperand_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (!_isReadyToUse)
            return;

        HasErrors = CheckHasErrors();
    }

    /// <summary>
    /// A choice made by the user is an edit of the project.
    /// </summary>
    private void Option_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isReadyToUse || (sender is RadioButton radioButton && !radioButton.Checked))
            return;

        Project.SetEditing();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlActor, MessageStrings.Avatar_Missing));
    }

    /// <summary>
    /// The operands in the block's inputs go with it.
    /// </summary>
    public override int Delete()
    {
        return GPanelOperand.DeleteOperandsIn(this) + base.Delete();
    }

    #endregion

    #region Visuals

    public override void DoEditMode()
    {
        base.DoEditMode();

        FlowControlLayout.EnableGroups(_editMode, GrpVisible);
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblActor.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        FlowControlLayout.ArrangeGroup(GrpVisible, _scaleFactor, Spc);

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblActor, PnlActor], [GrpVisible]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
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

    /// <summary>
    /// Shows or hides the actor.
    /// </summary>
    public override Task<bool> Run(Stage stage)
    {
        try
        {
            if (CheckHasErrors(true))
            {
                HasErrors = true;
                return Task.FromResult(false);
            }

            PnlActor.GetSource<SrcActor>().StgVisible = StgVisible;
            return Task.FromResult(true);
        }
        catch (OperationCanceledException)
        {
            // The run was stopped: not an error of the block.
            return Task.FromResult(false);
        }
        catch (Exception ex)
        {
            HasErrors = true;
            GeneralHelper.AlertMessage(ex.Message);
            return Task.FromResult(false);
        }
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblActor = FlowControlLayout.CreateLabel("LblActor");
        PnlActor = FlowControlLayout.CreateOperandPanel("PnlActor");
        RdbShow = FlowControlLayout.CreateRadio("RdbShow");
        RdbHide = FlowControlLayout.CreateRadio("RdbHide");
        GrpVisible = FlowControlLayout.CreateGroup("GrpVisible", RdbShow, RdbHide);
        SuspendLayout();

        PnlActor.AcceptedTypes = [typeof(MirActAvatar)];
        PnlActor.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlActor.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbShow.CheckedChanged += Option_CheckedChanged;
        RdbHide.CheckedChanged += Option_CheckedChanged;

        Controls.Add(LblActor);
        Controls.Add(PnlActor);
        Controls.Add(GrpVisible);
        ResumeLayout(false);
    }

    #endregion
}
