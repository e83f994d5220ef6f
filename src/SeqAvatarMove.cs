using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Moves an avatar a number of steps forward or backward along the way it faces, without leaving a trace.
/// </summary>
public class SeqAvatarMove : FlwSequential
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblSteps;
    protected GPanelOperand PnlSteps;
    protected GLabel LblWay;
    protected RadioButton RdbForward;
    protected RadioButton RdbBackward;
    protected Panel GrpWay;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqAvatarMove Placeholder { get; set; } = new SeqAvatarMove();

    public enum Directions { Forward, Backward }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Directions Direction
    {
        get => RdbBackward.Checked ? Directions.Backward : Directions.Forward;
        set
        {
            RdbForward.Checked = value == Directions.Forward;
            RdbBackward.Checked = value == Directions.Backward;
        }
    }

    #endregion

    #region Constructors

    public SeqAvatarMove()
    {
        InitializeComponent();
    }

    public SeqAvatarMove(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, Directions direction)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        Direction = direction;
    }

    [JsonConstructor]
    public SeqAvatarMove(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, Directions direction)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        Direction = direction;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("Direction", Direction));
    }

    public static SeqAvatarMove FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarMove>(jsonString);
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
            (PnlAvatar, MessageStrings.Avatar_Missing),
            (PnlSteps, null));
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

        FlowControlLayout.EnableGroups(_editMode, GrpWay);
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblAvatar.Setup(_scaleFactor);
        LblSteps.Setup(_scaleFactor);
        LblWay.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        FlowControlLayout.ArrangeGroup(GrpWay, _scaleFactor, Spc);

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAvatar, PnlAvatar], [LblSteps, PnlSteps], [LblWay, GrpWay]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Moves the avatar along the way it faces (its rotation angle) by the steps, in units of the
    /// stage's plane.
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

            var avatar = PnlAvatar.GetSource<SrcActor>();
            double steps = PnlSteps.GetNumber();
            if (Direction == Directions.Backward)
                steps = -steps;

            // The avatar faces along its rotation angle, in degrees anticlockwise from the X axis.
            double radians = avatar.StgRotationAngle * Math.PI / 180d;
            var position = avatar.StgPosition;
            avatar.StgPosition = new GPoint((float)(position.X + steps * Math.Cos(radians)), (float)(position.Y + steps * Math.Sin(radians)));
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
        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        LblSteps = FlowControlLayout.CreateLabel("LblSteps");
        PnlSteps = FlowControlLayout.CreateOperandPanel("PnlSteps");
        LblWay = FlowControlLayout.CreateLabel("LblWay");
        RdbForward = FlowControlLayout.CreateRadio("RdbForward");
        RdbBackward = FlowControlLayout.CreateRadio("RdbBackward");
        GrpWay = FlowControlLayout.CreateGroup("GrpWay", RdbForward, RdbBackward);
        SuspendLayout();

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        PnlAvatar.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAvatar.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlSteps.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlSteps.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbForward.CheckedChanged += Option_CheckedChanged;
        RdbBackward.CheckedChanged += Option_CheckedChanged;

        Controls.Add(LblAvatar);
        Controls.Add(PnlAvatar);
        Controls.Add(LblSteps);
        Controls.Add(PnlSteps);
        Controls.Add(LblWay);
        Controls.Add(GrpWay);
        ResumeLayout(false);
    }

    #endregion
}
