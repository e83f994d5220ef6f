using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Turns an avatar left (anticlockwise) or right (clockwise) by an angle in degrees.
/// </summary>
public class SeqAvatarRotate : FlwSequential
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblDirection;
    protected RadioButton RdbLeft;
    protected RadioButton RdbRight;
    protected Panel GrpDirection;
    protected GLabel LblRotationAngle;
    protected GPanelOperand PnlRotationAngle;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqAvatarRotate Placeholder { get; set; } = new SeqAvatarRotate();

    public enum Directions { Left, Right }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Directions Direction
    {
        get => RdbRight.Checked ? Directions.Right : Directions.Left;
        set
        {
            RdbLeft.Checked = value == Directions.Left;
            RdbRight.Checked = value == Directions.Right;
        }
    }

    #endregion

    #region Constructors

    public SeqAvatarRotate()
    {
        InitializeComponent();
    }

    public SeqAvatarRotate(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, Directions direction)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        Direction = direction;
    }

    [JsonConstructor]
    public SeqAvatarRotate(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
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

    public static SeqAvatarRotate FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarRotate>(jsonString);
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
            (PnlRotationAngle, null));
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

        FlowControlLayout.EnableGroups(_editMode, GrpDirection);
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblAvatar.Setup(_scaleFactor);
        LblDirection.Setup(_scaleFactor);
        LblRotationAngle.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        FlowControlLayout.ArrangeGroup(GrpDirection, _scaleFactor, Spc);

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAvatar, PnlAvatar], [LblDirection, GrpDirection], [LblRotationAngle, PnlRotationAngle]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Turns the avatar: left adds the angle (anticlockwise), right takes it away.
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
            float angle = (float)PnlRotationAngle.GetNumber();
            float rotation = avatar.StgRotationAngle + (Direction == Directions.Left ? angle : -angle);

            // Kept within [0, 360).
            rotation %= 360f;
            if (rotation < 0)
                rotation += 360f;

            avatar.StgRotationAngle = rotation;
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
        LblDirection = FlowControlLayout.CreateLabel("LblDirection");
        RdbLeft = FlowControlLayout.CreateRadio("RdbLeft");
        RdbRight = FlowControlLayout.CreateRadio("RdbRight");
        GrpDirection = FlowControlLayout.CreateGroup("GrpDirection", RdbLeft, RdbRight);
        LblRotationAngle = FlowControlLayout.CreateLabel("LblRotationAngle");
        PnlRotationAngle = FlowControlLayout.CreateOperandPanel("PnlRotationAngle");
        SuspendLayout();

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        PnlAvatar.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAvatar.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbLeft.CheckedChanged += Option_CheckedChanged;
        RdbRight.CheckedChanged += Option_CheckedChanged;
        PnlRotationAngle.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlRotationAngle.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblAvatar);
        Controls.Add(PnlAvatar);
        Controls.Add(LblDirection);
        Controls.Add(GrpDirection);
        Controls.Add(LblRotationAngle);
        Controls.Add(PnlRotationAngle);
        ResumeLayout(false);
    }

    #endregion
}
