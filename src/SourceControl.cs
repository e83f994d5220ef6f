using System.Collections;
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;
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
        if (IsInList)
        {
            if (!IsTemporary && !KindRegistry.Contains(this))
                KindRegistry.Add(this);
            FlowLayoutSource.EnableDragOut(this);
        }

        BtnFriendlyNameEdit.MouseClick += BtnFriendlyNameEdit_MouseClick;
        TxtFriendlyName.Validated += TxtFriendlyName_Validated;
    }

    #region Mirrors

    /// <summary>
    /// The mirrors that stand for this source inside blocks. Actors keep typed lists of their own
    /// instead (SrcActObject.MirObjects, SrcActAvatar.MirAvatars), so SrcActor leaves this one
    /// empty.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<OpnMirror> Mirrors { get; } = [];

    public virtual void AddMirror(OpnMirror opnMirror)
    {
        if (!Mirrors.Contains(opnMirror))
            Mirrors.Add(opnMirror);

        Project.SetEditing();
    }

    public virtual void RemoveMirror(OpnMirror opnMirror)
    {
        Mirrors.Remove(opnMirror);

        Project.SetEditing();
    }

    /// <summary>
    /// Each mirror is taken off the list before it is deleted, and told so (Delete(true)), so it
    /// does not come back to remove itself.
    /// </summary>
    public virtual int DeleteMirrors()
    {
        int deleted = 0;
        while (Mirrors.Count > 0)
        {
            var mirror = Mirrors[Mirrors.Count - 1];
            Mirrors.RemoveAt(Mirrors.Count - 1);
            var parent = mirror.Parent;
            deleted += mirror.Delete(true);
            mirror.DeletePost();
            parent?.Invalidate();
        }

        return deleted;
    }

    public virtual bool HasMirrors() => Mirrors.Count > 0;

    public virtual void UpdateMirrorsVisuals()
    {
        foreach (var mirror in Mirrors)
            mirror.UpdateFromSource();
    }

    #endregion

    public override int Delete()
    {
        KindRegistry?.Remove(this);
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

    /// <summary>
    /// Prefix_n with n one more than the highest number among the sources' friendly names that
    /// start with "Prefix_" (at least 1), e.g. "Variable_3" after "Variable_2".
    /// </summary>
    protected static string GetNewAutoFriendlyName(string prefix, IEnumerable<SourceControl> sourceControls)
    {
        int highest = 0;
        foreach (var sourceControl in sourceControls)
        {
            if (sourceControl.FriendlyName != null && sourceControl.FriendlyName.StartsWith(prefix + "_"))
                highest = Math.Max(highest, GetNumericIdFromFriendlyName(sourceControl.FriendlyName));
        }

        return prefix + "_" + (highest + 1);
    }

    /// <summary>
    /// The source of a kind's registry with that name, or with that friendly name; null when there
    /// is none.
    /// </summary>
    protected static T FindIn<T>(List<T> sources, string name, bool friendlyName) where T : SourceControl
    {
        return friendlyName ? sources.Find(x => x.FriendlyName == name) : sources.Find(x => x.Name == name);
    }

    /// <summary>
    /// Makes a source the user asked for: undo can take it away again, and the project is marked
    /// as edited.
    /// </summary>
    protected static T CreateForUser<T>(Func<T> create) where T : SourceControl
    {
        Project.SaveStateForUndo();
        var sourceControl = create();
        Project.SetEditing();

        return sourceControl;
    }

    /// <summary>
    /// The last steps of making a source in code: its visuals, then it is ready to use.
    /// </summary>
    protected static T MakeReady<T>(T sourceControl) where T : SourceControl
    {
        sourceControl.DoVisuals();
        sourceControl.DoVisualsPost();

        return sourceControl;
    }

    public static void DoAllVisuals(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var sourceControl in SourceControls.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_DoingVisuals);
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

        bool isInvalid = !newName.IsValidString();
        if (isInvalid || SourceControls.Exists(x => x != this && x.GetType() == GetType() && x.FriendlyName == newName))
        {
            TxtFriendlyName.Text = FriendlyName;
            var problem = FriendlyNameProblem(isInvalid);
            if (problem != null)
                GeneralHelper.AlertMessage(problem);
            return;
        }

        Project.SaveStateForUndo();
        FriendlyName = newName;
        Project.SetEditing();
    }

    #endregion

    #region Json

    /// <summary>
    /// What every source keeps in a project file; each source's Srl adds its own values. System.Text.Json
    /// writes a subclass's properties first; the order keeps these first, as project files have them.
    /// </summary>
    public class SrlSource
    {
        [JsonPropertyOrder(-1)] public string Name { get; set; }
        [JsonPropertyOrder(-1)] public float ScaleFactor { get; set; } = 1f;
        [JsonPropertyOrder(-1)] public GPoint UnscaledLocation { get; set; }
        [JsonPropertyOrder(-1)] public GContainer SrlParent { get; set; }
        [JsonPropertyOrder(-1)] public EditModes EditMode { get; set; } = EditModes.Full;
        [JsonPropertyOrder(-1)] public string FriendlyName { get; set; }

        /// <summary>
        /// A file without a usable zoom shows the source at 100%.
        /// </summary>
        [JsonIgnore]
        public float ValidScaleFactor => ScaleFactor <= 0 ? 1f : ScaleFactor;
    }

    /// <summary>
    /// The JSON of srl, a source's own Srl already holding its own values, with the values every
    /// source keeps.
    /// </summary>
    protected string ToJson<T>(T srl) where T : SrlSource
    {
        srl.Name = Name;
        srl.ScaleFactor = ScaleFactor;
        srl.UnscaledLocation = UnscaledLocation;
        srl.SrlParent = GContainer.FromParent(Parent);
        srl.EditMode = EditMode;
        srl.FriendlyName = FriendlyName;

        return JsonSerializer.Serialize(srl);
    }

    /// <summary>
    /// Reads a line of a project file for a source's FromJson.
    /// </summary>
    protected static T ReadSrl<T>(string jsonString) where T : SrlSource
    {
        return JsonSerializer.Deserialize<T>(Project.GetControlJsonString(jsonString));
    }

    #endregion

    #region Sources in a list

    // Variables, pencils, fonts and media stand one under another in their container's
    // FlowLayoutSource; these serve them alike.

    /// <summary>
    /// For a source that stands in its container's list: the registry of its kind (SrcVariables,
    /// SrcPencils, ...), which DoComplement adds the source to (unless it is temporary) and Delete
    /// takes it out of. Null for the other sources, which keep their registries themselves.
    /// </summary>
    protected virtual IList KindRegistry => null;

    /// <summary>
    /// For a source that stands in its container's list: that list, where new sources of its kind
    /// go (the kind's DefaultParent).
    /// </summary>
    protected virtual Control KindDefaultParent => null;

    /// <summary>
    /// What the user is told when a new name is refused: invalid, or in use by another source of
    /// the kind. Null where the kind has no message.
    /// </summary>
    protected virtual string FriendlyNameProblem(bool isInvalid) => null;

    private bool IsInList => KindRegistry != null;

    /// <summary>
    /// Sources in a list show a medium picture: ProgControl.DoScale sizes a GPictureBoxMedium as
    /// medium. Called from the subclass's InitializeComponent.
    /// </summary>
    protected void UseMediumPicControl()
    {
        Controls.Remove(PicControl);
        PicControl.Dispose();
        PicControl = new GPictureBoxMedium { Name = "PicControl" };
        Controls.Add(PicControl);
    }

    /// <summary>
    /// A source in a list is the only one selected there, whatever keepSelection says.
    /// </summary>
    public override void Select(bool keepSelection = false)
    {
        if (!IsInList)
        {
            base.Select(keepSelection);
            return;
        }

        (Parent as FlowLayoutSource)?.UnselectAll(this);
        IsSelected = true;
    }

    /// <summary>
    /// A loaded source in a list goes back to its container's list unless the file names its
    /// parent.
    /// </summary>
    public override void BindToParent()
    {
        base.BindToParent();
        if (IsInList && Parent == null)
            Parent = KindDefaultParent;
    }

    /// <summary>
    /// Lays out a source in a list: picture, friendly name and its edit button on the first row;
    /// positionRows places the source's own controls from the top it is given, below that row.
    /// The source then takes the size of what it shows.
    /// </summary>
    protected void DoResizeInList(Action<int> positionRows)
    {
        if (!_isReadyToUse)
            return;

        var form = SuspendDrawing();

        PicControl.Location = new Point(Spc, Spc);
        TxtFriendlyName.Width = (int)(110 * _scaleFactor);
        TxtFriendlyName.Location = new Point(PicControl.Right + Spc, PicControl.Top + (PicControl.Height - TxtFriendlyName.Height) / 2);
        BtnFriendlyNameEdit.Location = new Point(TxtFriendlyName.Right + Spc / 2, TxtFriendlyName.Top + (TxtFriendlyName.Height - BtnFriendlyNameEdit.Height) / 2);
        positionRows(Math.Max(PicControl.Bottom, TxtFriendlyName.Bottom) + Spc);

        base.DoResize();
        ClientSize = FlowLayoutSource.MeasureSource(this, _scaleFactor, BtnDelete, BtnAlert);
        PositionDeleteAlertButtons();

        if (form != null)
            ResumeDrawing();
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
