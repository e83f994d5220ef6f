using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Gives an avatar the pencil it draws its trace with.
/// </summary>
public class SeqAvatarPencil : FlwSequential
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblPencil;
    protected GPanelOperand PnlPencil;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqAvatarPencil Placeholder { get; set; } = new SeqAvatarPencil();

    #endregion

    #region Constructors

    public SeqAvatarPencil()
    {
        InitializeComponent();
    }

    public SeqAvatarPencil(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
    }

    [JsonConstructor]
    public SeqAvatarPencil(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this);
    }

    public static SeqAvatarPencil FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarPencil>(jsonString);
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

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        return FlowControlLayout.CheckInputsHaveErrors(showMessage,
            (PnlAvatar, MessageStrings.Avatar_Missing),
            (PnlPencil, MessageStrings.Pencil_Missing));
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

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblAvatar.Setup(_scaleFactor);
        LblPencil.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;


        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAvatar, PnlAvatar], [LblPencil, PnlPencil]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    #endregion

    #region Execution

    /// <summary>
    /// From now on the avatar leaves its trace with the pencil (Position blocks draw it).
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

            PnlAvatar.GetSource<SrcActAvatar>().Pencil = PnlPencil.GetSource<SrcPencil>();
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
        LblPencil = FlowControlLayout.CreateLabel("LblPencil");
        PnlPencil = FlowControlLayout.CreateOperandPanel("PnlPencil");
        SuspendLayout();

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        PnlAvatar.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAvatar.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        PnlPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlPencil.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlPencil.ControlRemoved += PnlOperand_ControlAddedOrRemoved;

        Controls.Add(LblAvatar);
        Controls.Add(PnlAvatar);
        Controls.Add(LblPencil);
        Controls.Add(PnlPencil);
        ResumeLayout(false);
    }

    #endregion
}
