using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Changes the costume an avatar wears: to its next costume, or to the one chosen by its
/// number.
/// </summary>
public class SeqAvatarCostume : FlwSequential
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblCostume;
    protected RadioButton RdbNext;
    protected RadioButton RdbIndex;
    protected Panel GrpCostume;
    protected GComboBox CboCostume;

    /// <summary>
    /// The bottom of the inputs at the last layout, for the next button.
    /// </summary>
    private int _inputsBottom;

    public static new SeqAvatarCostume Placeholder { get; set; } = new SeqAvatarCostume();

    public enum CostumeChangeTypes { Next, Index }

    private int _costumeIndex = -1;
    private bool _isFillingCostumes;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CostumeChangeTypes CostumeChangeType
    {
        get => RdbIndex.Checked ? CostumeChangeTypes.Index : CostumeChangeTypes.Next;
        set
        {
            RdbNext.Checked = value == CostumeChangeTypes.Next;
            RdbIndex.Checked = value == CostumeChangeTypes.Index;
            UpdateEnabledInputs();
        }
    }

    /// <summary>
    /// The costume put on when changing by index, 0 for the first; -1 while none is chosen.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int CostumeIndex
    {
        get => _costumeIndex;
        set
        {
            _costumeIndex = value;
            FillCostumeNumbers();
        }
    }

    #endregion

    #region Constructors

    public SeqAvatarCostume()
    {
        InitializeComponent();
    }

    public SeqAvatarCostume(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, CostumeChangeTypes costumeChangeType, int costumeIndex)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        CostumeChangeType = costumeChangeType;
        CostumeIndex = costumeIndex;
    }

    [JsonConstructor]
    public SeqAvatarCostume(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, CostumeChangeTypes costumeChangeType, int costumeIndex)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        CostumeChangeType = costumeChangeType;
        CostumeIndex = costumeIndex;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("CostumeChangeType", CostumeChangeType), ("CostumeIndex", CostumeIndex));
    }

    public static SeqAvatarCostume FromJson(string jsonString)
    {
        return FlowControlJson.Deserialize<SeqAvatarCostume>(jsonString);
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

        // Another avatar may have other costumes.
        FillCostumeNumbers();
        HasErrors = CheckHasErrors();
    }

    /// <summary>
    /// A choice made by the user is an edit of the project.
    /// </summary>
    private void Option_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isReadyToUse || (sender is RadioButton radioButton && !radioButton.Checked))
            return;

        UpdateEnabledInputs();
        Project.SetEditing();
    }

    private void CboCostume_DropDown(object sender, EventArgs e)
    {
        FillCostumeNumbers();
    }

    private void CboCostume_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_isFillingCostumes)
            return;

        _costumeIndex = CboCostume.SelectedIndex;
        if (_isReadyToUse)
            HasErrors = CheckHasErrors();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (FlowControlLayout.CheckInputsHaveErrors(showMessage, (PnlAvatar, MessageStrings.Avatar_Missing)))
            return true;

        if (CostumeChangeType == CostumeChangeTypes.Index && CostumeIndex < 0)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.Costume_Missing);
            return true;
        }

        return false;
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

        FlowControlLayout.EnableGroups(_editMode, GrpCostume);
        UpdateEnabledInputs();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblAvatar.Setup(_scaleFactor);
        LblCostume.Setup(_scaleFactor);
        CboCostume.Setup(_scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// The inputs stand in rows right of the picture.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        FlowControlLayout.ArrangeGroup(GrpCostume, _scaleFactor, Spc);

        var origin = new Point(Spc + BtnMark.Width + Spc + PicControl.Width + Spc, Spc);
        _inputsBottom = FlowControlLayout.PlaceRows(origin, Spc, [LblAvatar, PnlAvatar], [LblCostume, GrpCostume, CboCostume]);

        base.DoResize();
    }

    public override void PlaceDirectionButton()
    {
        FlowControlLayout.PlaceNextButton(BtnNextFlow, PicControl, BtnExpandCollapse.Top, Expanded ? _inputsBottom : 0);
    }

    /// <summary>
    /// The choice by number only applies when changing by index.
    /// </summary>
    private void UpdateEnabledInputs()
    {
        CboCostume.Enabled = IsEditable && RdbIndex.Checked;
    }

    /// <summary>
    /// Lists the numbers (from 1) of the costumes of the avatar in PnlAvatar, and at least up to
    /// the chosen one, which stays selected.
    /// </summary>
    private void FillCostumeNumbers()
    {
        var avatar = FlowControlLayout.GetSource<SrcActAvatar>(PnlAvatar);
        int count = Math.Max(avatar?.Costumes.Count ?? 0, _costumeIndex + 1);

        _isFillingCostumes = true;
        CboCostume.Items.Clear();
        for (int number = 1; number <= count; number++)
            CboCostume.Items.Add(number);
        CboCostume.SelectedIndex = _costumeIndex >= 0 && _costumeIndex < count ? _costumeIndex : -1;
        _isFillingCostumes = false;
    }

    #endregion

    #region Execution

    /// <summary>
    /// Dresses the avatar in its next costume (from the last back to the first) or in the one chosen
    /// by number, which it must have.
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

            var avatar = PnlAvatar.GetSource<SrcActAvatar>();
            if (CostumeChangeType == CostumeChangeTypes.Next)
            {
                avatar.NextCostume();
                return Task.FromResult(true);
            }

            if (CostumeIndex >= avatar.Costumes.Count)
                throw new OperandException(MessageStrings.Costume_Missing);

            avatar.CurrentCostumeIndex = CostumeIndex;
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
        LblCostume = FlowControlLayout.CreateLabel("LblCostume");
        RdbNext = FlowControlLayout.CreateRadio("RdbNext");
        RdbIndex = FlowControlLayout.CreateRadio("RdbIndex");
        GrpCostume = FlowControlLayout.CreateGroup("GrpCostume", RdbNext, RdbIndex);
        CboCostume = new GComboBox { Name = "CboCostume", DropDownStyle = ComboBoxStyle.DropDownList, UnscaledSize = new Size(60, 0) };
        SuspendLayout();

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        PnlAvatar.ControlAdded += PnlOperand_ControlAddedOrRemoved;
        PnlAvatar.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        RdbNext.CheckedChanged += Option_CheckedChanged;
        RdbIndex.CheckedChanged += Option_CheckedChanged;
        CboCostume.DropDown += CboCostume_DropDown;
        CboCostume.SelectedIndexChanged += CboCostume_SelectedIndexChanged;

        Controls.Add(LblAvatar);
        Controls.Add(PnlAvatar);
        Controls.Add(LblCostume);
        Controls.Add(GrpCostume);
        Controls.Add(CboCostume);
        ResumeLayout(false);
    }

    #endregion
}
