/*
 * Changes the costume an avatar wears when the block runs, either by stepping to its next costume
 * or by jumping to a costume picked by number from a drop-down. The radio pair holds the change
 * type. The chosen index lives in _costumeIndex and is mirrored into CboCostume, whose items are
 * rebuilt from the avatar in PnlAvatar when the avatar changes, when the index is set and when the
 * list opens. Both values go to JSON and are checked before running, and the index is checked
 * again against the avatar's real costume count at run time.
 */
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
public class SeqAvatarCostume : SeqWithInputs
{
    #region Properties

    protected GLabel LblAvatar;
    protected GPanelOperand PnlAvatar;
    protected GLabel LblCostume;
    protected RadioButton RdbNext;
    protected RadioButton RdbIndex;
    protected Panel GrpCostume;
    protected GComboBox CboCostume;

    public static new SeqAvatarCostume Placeholder { get; set; } = new SeqAvatarCostume();

    /// <summary>
    /// Next is read back whenever RdbIndex is unchecked, so both radios off counts as Next.
    /// </summary>
    public enum CostumeChangeTypes { Next, Index }

    private int _costumeIndex = -1;
    /// <summary>
    /// Set while FillCostumeNumbers rebuilds the list, so any SelectedIndexChanged raised by
    /// clearing and reselecting does not overwrite _costumeIndex.
    /// </summary>
    private bool _isFillingCostumes;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CostumeChangeTypes CostumeChangeType
    {
        get => RdbIndex.Checked ? CostumeChangeTypes.Index : CostumeChangeTypes.Next;
        set
        {
            RdbNext.Checked = value == CostumeChangeTypes.Next;
            RdbIndex.Checked = value == CostumeChangeTypes.Index;
            // Refreshes CboCostume's enabled state, which depends on the new type.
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
            // Rebuilds the list so a restored index shows as selected, even if the avatar has
            // fewer costumes or none yet.
            FillCostumeNumbers();
        }
    }

    #endregion

    #region Constructors

    public SeqAvatarCostume()
    {
    }

    public SeqAvatarCostume(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl, CostumeChangeTypes costumeChangeType, int costumeIndex)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        // Both setters touch the radio buttons and CboCostume, so the inputs must already exist
        // when these lines run.
        CostumeChangeType = costumeChangeType;
        CostumeIndex = costumeIndex;
    }

    [JsonConstructor]
    public SeqAvatarCostume(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName, CostumeChangeTypes costumeChangeType, int costumeIndex)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        CostumeChangeType = costumeChangeType;
        CostumeIndex = costumeIndex;
    }

    protected override void InitializeInputs()
    {
        LblAvatar = FlowControlLayout.CreateLabel("LblAvatar");
        PnlAvatar = FlowControlLayout.CreateOperandPanel("PnlAvatar");
        LblCostume = FlowControlLayout.CreateLabel("LblCostume");
        RdbNext = FlowControlLayout.CreateRadio("RdbNext");
        RdbIndex = FlowControlLayout.CreateRadio("RdbIndex");
        GrpCostume = FlowControlLayout.CreateGroup("GrpCostume", RdbNext, RdbIndex);
        // Built directly rather than through FlowControlLayout, with an unscaled width.
        // DropDownList keeps the user from typing a number outside the list.
        CboCostume = new GComboBox { Name = "CboCostume", DropDownStyle = ComboBoxStyle.DropDownList, UnscaledSize = new Size(60, 0) };

        PnlAvatar.AcceptedTypes = [typeof(MirActAvatar)];
        CboCostume.DropDown += CboCostume_DropDown;
        CboCostume.SelectedIndexChanged += CboCostume_SelectedIndexChanged;

        AddInputs(LblAvatar, PnlAvatar, LblCostume, GrpCostume, CboCostume);
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this, ("CostumeChangeType", CostumeChangeType), ("CostumeIndex", CostumeIndex));
    }

    public static SeqAvatarCostume FromJson(string jsonString) => FlowControlJson.Deserialize<SeqAvatarCostume>(jsonString);

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion) => strJson;

    #endregion

    #region Events

    /// <summary>
    /// Another avatar may have other costumes.
    /// </summary>
    protected override void OnOperandChanged()
    {
        // Refills before the base reacts, so the list matches the new avatar's costumes.
        FillCostumeNumbers();
        base.OnOperandChanged();
    }

    protected override void OnOptionChosen()
    {
        UpdateEnabledInputs();
    }

    private void CboCostume_DropDown(object sender, EventArgs e)
    {
        FillCostumeNumbers();
    }

    private void CboCostume_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_isFillingCostumes)
            return;

        // A list position equals a costume index because number n sits at position n-1: picking 3
        // stores 2.
        _costumeIndex = CboCostume.SelectedIndex;
        // Errors are re-evaluated only once the block is ready, so picks made during setup do not
        // set HasErrors.
        if (_isReadyToUse)
            HasErrors = CheckHasErrors();
    }

    #endregion

    #region State

    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (FlowControlLayout.CheckInputsHaveErrors(showMessage, (PnlAvatar, MessageStrings.Avatar_Missing)))
            return true;

        // An empty PnlAvatar is reported first. An Index change with no number picked (-1) is the
        // second error, with its own message.
        if (CostumeChangeType == CostumeChangeTypes.Index && CostumeIndex < 0)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.Costume_Missing);
            return true;
        }

        return false;
    }

    #endregion

    #region Visuals

    public override void DoEditMode()
    {
        base.DoEditMode();

        // Enabling depends on IsEditable, so it is recomputed after the base switches the edit
        // mode.
        UpdateEnabledInputs();
    }

    protected override Control[][] GetInputRows()
    {
        return [[LblAvatar, PnlAvatar], [LblCostume, GrpCostume, CboCostume]];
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
        // The list holds at least as many numbers as the avatar has costumes, stretched to keep a
        // stored index visible. Three costumes with index 4 give numbers 1 to 5, with 5 selected;
        // no avatar and index -1 give an empty list.
        int count = Math.Max(avatar?.Costumes.Count ?? 0, _costumeIndex + 1);

        _isFillingCostumes = true;
        CboCostume.Items.Clear();
        for (int number = 1; number <= count; number++)
            CboCostume.Items.Add(number);
        // Any negative index leaves nothing selected. A non-negative one always fits, since count
        // covers it.
        CboCostume.SelectedIndex = _costumeIndex >= 0 && _costumeIndex < count ? _costumeIndex : -1;
        _isFillingCostumes = false;
    }

    #endregion

    #region Execution

    /// <summary>
    /// Dresses the avatar in its next costume (from the last back to the first) or in the one chosen
    /// by number, which it must have.
    /// </summary>
    protected override Task<bool> RunChecked(Stage stage)
    {
        var avatar = PnlAvatar.GetSource<SrcActAvatar>();
        if (CostumeChangeType == CostumeChangeTypes.Next)
        {
            avatar.NextCostume();
            return Task.FromResult(true);
        }

        // The list can show numbers past the avatar's costumes, and a different avatar may fill
        // PnlAvatar at run time, so the index is checked here and a missing costume raises an
        // OperandException.
        if (CostumeIndex >= avatar.Costumes.Count)
            throw new OperandException(MessageStrings.Costume_Missing);

        avatar.CurrentCostumeIndex = CostumeIndex;
        return Task.FromResult(true);
    }

    #endregion
}
