using System.ComponentModel;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A source of the project (variable, pencil, font, media, actor, flowchart): it has a friendly
/// name the user sees and edits, and mirrors that stand for it inside blocks.
/// </summary>
public class SourceControl : ProgControl
{
    protected GButtonSmall BtnFriendlyNameEdit;
    protected TextBox TxtFriendlyName;

    private string _friendlyName;

    public static List<SourceControl> SourceControls { get; } = [];

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string FriendlyName
    {
        get => _friendlyName;
        set
        {
            _friendlyName = value;
            if (TxtFriendlyName != null)
                TxtFriendlyName.Text = value;
            UpdateMirrorsVisuals();
        }
    }

    public SourceControl()
    {
        InitializeComponent();
    }

    public SourceControl(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName)
        : base(name, scaleFactor, location, parent, editMode, isTemporary)
    {
        InitializeComponent();
        FriendlyName = friendlyName;
    }

    public SourceControl(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
    {
        InitializeComponent();
        FriendlyName = friendlyName;
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !SourceControls.Contains(this))
            SourceControls.Add(this);

        BtnFriendlyNameEdit.MouseClick += BtnFriendlyNameEdit_MouseClick;
        TxtFriendlyName.Validated += TxtFriendlyName_Validated;
    }

    #region Mirrors

    public virtual void AddMirror(OpnMirror opnMirror)
    {
        Project.SetEditing();
    }

    public virtual void RemoveMirror(OpnMirror opnMirror)
    {
        Project.SetEditing();
    }

    public virtual int DeleteMirrors() => 0;

    public virtual bool HasMirrors() => false;

    public virtual void UpdateMirrorsVisuals() { }

    #endregion

    public override int Delete()
    {
        SourceControls.Remove(this);
        int deleted = Project.IsClosing ? 0 : DeleteMirrors();

        return base.Delete() + deleted;
    }

    /// <summary>
    /// The number after the last "_" of a friendly name such as "Variable_3"; 0 when there is none.
    /// </summary>
    public static int GetNumericIdFromFriendlyName(string friendlyName)
    {
        int i = friendlyName?.LastIndexOf('_') ?? -1;
        return i >= 0 && int.TryParse(friendlyName.Substring(i + 1), out int id) ? id : 0;
    }

    public static void DoAllVisuals(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var sourceControl in SourceControls.ToList())
        {
            if (item % showProgressRate == 0)
                GeneralHelper.ShowActivityMessage(MessageStrings.Project_Status_Loading + $" ({step}/{totSteps})" + Environment.NewLine + MessageStrings.Project_Status_Loading_DoingVisuals, item);
            sourceControl.DoVisuals(true);
            sourceControl.DoVisualsPost(true);
            item++;
        }
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        BtnFriendlyNameEdit.Setup(_scaleFactor, SmallIcons.Edit);
        TxtFriendlyName.Text = FriendlyName;
        BackColor = UnselectedValueControlBackColor;
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        TxtFriendlyName.ReadOnly = true;
        BtnFriendlyNameEdit.Visible = _editMode == EditModes.Full;
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.CreateTooltip(typeof(SourceControl).Name, BtnFriendlyNameEdit);
    }

    #region Friendly name

    /// <summary>
    /// The edit button opens the name for typing; leaving the box keeps a valid new name.
    /// </summary>
    private void BtnFriendlyNameEdit_MouseClick(object sender, MouseEventArgs e)
    {
        TxtFriendlyName.ReadOnly = false;
        TxtFriendlyName.Focus();
        TxtFriendlyName.SelectAll();
    }

    private void TxtFriendlyName_Validated(object sender, EventArgs e)
    {
        TxtFriendlyName.ReadOnly = true;
        var newName = TxtFriendlyName.Text.Trim();
        if (newName == FriendlyName)
            return;

        bool isDuplicate = SourceControls.Exists(x => x != this && x.GetType() == GetType() && x.FriendlyName == newName);
        if (!newName.IsValidString() || isDuplicate)
        {
            TxtFriendlyName.Text = FriendlyName;
            return;
        }

        Project.SaveStateForUndo();
        FriendlyName = newName;
        Project.SetEditing();
    }

    #endregion

    private void InitializeComponent()
    {
        BtnFriendlyNameEdit = new GButtonSmall();
        TxtFriendlyName = new TextBox();
        SuspendLayout();
        BtnFriendlyNameEdit.Name = "BtnFriendlyNameEdit";
        TxtFriendlyName.Name = "TxtFriendlyName";
        TxtFriendlyName.ReadOnly = true;
        TxtFriendlyName.BorderStyle = BorderStyle.FixedSingle;
        TxtFriendlyName.Width = 100;
        Controls.Add(BtnFriendlyNameEdit);
        Controls.Add(TxtFriendlyName);
        ResumeLayout(false);
    }
}
