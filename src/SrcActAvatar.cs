using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// An avatar: an actor whose picture on the stage is its current costume. Its costumes (Costume
/// controls, each holding an image mirror) are made in the costumes dialog (FrmCostumes); while it
/// has none the stage shows the default avatar picture. Blocks move, turn, show, hide and dress it
/// while a flowchart runs.
/// </summary>
public class SrcActAvatar : SrcActor
{
    /// <summary>
    /// Built with the parameterless constructor, which never runs DoComplement, so this instance is
    /// never added to SrcActAvatars.
    /// </summary>
    public static SrcActAvatar Placeholder { get; set; } = new SrcActAvatar();

    #region Fields and properties

    /// <summary>
    /// Holds only non-temporary instances; DoComplement adds them and Delete removes them.
    /// </summary>
    public static List<SrcActAvatar> SrcActAvatars { get; } = [];

    public static Control DefaultParent { get; set; }

    private GLabel LblCostumes;
    private GButtonSmall BtnCostumesChange;

    private int _currentCostumeIndex;

    /// <summary>
    /// The avatar's costumes, in any order; their CostumeIndex gives the sequence.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<Costume> Costumes { get; } = [];

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<MirActAvatar> MirAvatars { get; set; } = [];

    /// <summary>
    /// The pencil the avatar leaves its trace with while a flowchart runs; null leaves none.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SrcPencil Pencil { get; set; }

    /// <summary>
    /// The position of the costume worn in the costume sequence (0 is the first). Setting it
    /// dresses the avatar; past the last costume it goes round to the first.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int CurrentCostumeIndex
    {
        get => _currentCostumeIndex;
        set
        {
            int count = Costumes.Count;
            int index = count == 0 ? 0 : ((value % count) + count) % count;
            if (index == _currentCostumeIndex)
                return;

            _currentCostumeIndex = index;
            UpdateStgImage();
        }
    }

    /// <summary>
    /// The costume worn, or null without costumes.
    /// </summary>
    public Costume CurrentCostume
    {
        get
        {
            var sequence = GetCostumeSequence();
            return sequence.Count == 0 ? null : sequence[Math.Min(_currentCostumeIndex, sequence.Count - 1)];
        }
    }

    protected override Image TypePicture => MediumIcons.ActAvatar;

    protected override string FriendlyNameProblem(bool isInvalid) => isInvalid ? MessageStrings.Avatar_FriendlyName_Invalid : MessageStrings.Avatar_FriendlyName_Duplicate;

    #endregion

    #region Constructors

    public SrcActAvatar() : base()
    {
        InitializeComponent();
    }

    public SrcActAvatar(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName,
        bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName, stgVisible, stgPosition, stgLayer, stgRotationAngle, stgScaleFactor)
    {
        InitializeComponent();

        Name = name;

        DoComplement();
    }

    [JsonConstructor]
    public SrcActAvatar(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName,
        bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName, stgVisible, stgPosition, stgLayer, stgRotationAngle, stgScaleFactor)
    {
        InitializeComponent();

        Name = name;

        DoComplement();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        if (!IsTemporary && !SrcActAvatars.Contains(this))
            SrcActAvatars.Add(this);

        BtnCostumesChange.MouseClick += BtnCostumesChange_MouseClick;

        UpdateStgImage();
    }

    /// <summary>
    /// A new avatar stands at the stage origin, in front of the other actors, unrotated, at scale
    /// 1 and visible.
    /// </summary>
    public static SrcActAvatar CreateInstance()
    {
        var newAvatar = MakeReady(new SrcActAvatar(name: GetNewAutoName()
            , scaleFactor: GetParentScaleFactor(DefaultParent)
            , location: Point.Empty
            , parent: DefaultParent
            , editMode: EditModes.Full
            , isTemporary: false
            , friendlyName: GetNewAutoFriendlyName()
            , stgVisible: true
            , stgPosition: new GPoint(0f, 0f)
            , stgLayer: 0f
            , stgRotationAngle: 0f
            , stgScaleFactor: 1f));
        AdjustExistingActorsLayers(newAvatar);

        Project.SetEditing();

        return newAvatar;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return new SrlSrcActor(this).ToJson();
    }

    public static SrcActAvatar FromJson(string jsonString)
    {
        return System.Text.Json.JsonSerializer.Deserialize<SrcActAvatar>(Project.GetControlJsonString(jsonString));
    }

    public static new string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return SrcActor.JsonUpdateFromLegacy(strJson, majorLegacyVersion);
    }

    #endregion

    #region Find

    /// <summary>
    /// The first avatar with that name (or friendly name), or null.
    /// </summary>
    public static SrcActAvatar Find(string name, bool friendlyName = false)
    {
        return friendlyName ? SrcActAvatars.Find(x => x.FriendlyName == name) : SrcActAvatars.Find(x => x.Name == name);
    }

    public static string GetNewAutoFriendlyName() => GetNewAutoFriendlyName(LabelStrings.SrcActAvatar_FriendlyNamePrefix, SrcActAvatars);

    #endregion

    #region Costumes

    /// <summary>
    /// The costumes in the order of their CostumeIndex.
    /// </summary>
    public List<Costume> GetCostumeSequence()
    {
        return Costumes.Where(x => !x.IsDisposed).OrderBy(x => x.CostumeIndex).ToList();
    }

    /// <summary>
    /// Dresses the avatar in its first costume (after its costumes were loaded or edited).
    /// </summary>
    public void UpdateFirstCostume()
    {
        _currentCostumeIndex = 0;
        UpdateStgImage();
    }

    /// <summary>
    /// Goes on to the next costume, from the last back to the first.
    /// </summary>
    public void NextCostume()
    {
        CurrentCostumeIndex = _currentCostumeIndex + 1;
    }

    /// <summary>
    /// The costume's image, or null while it has none (or its image is gone).
    /// </summary>
    private static Image GetCostumeImage(Costume costume)
    {
        try
        {
            return costume?.CostumeImage?.GetValue() as Image;
        }
        catch (OperandException)
        {
            return null;
        }
    }

    /// <summary>
    /// The stage picture is the current costume's image, scaled and then rotated (anticlockwise
    /// by the angle); without one it is the default avatar.
    /// </summary>
    protected override void UpdateStgImage()
    {
        var costumeImage = GetCostumeImage(CurrentCostume);
        HasValidImage = costumeImage != null;

        var image = costumeImage ?? MediumIcons.DefaultAvatar;
        Image newStgImage;
        using (var scaled = image.ScaleImage(StgScaleFactor))
            newStgImage = scaled.RotateImage(-StgRotationAngle);

        var previous = StgImage;
        StgImage = newStgImage;
        previous?.Dispose();

        UpdateStage();
    }

    private void BtnCostumesChange_MouseClick(object sender, MouseEventArgs e)
    {
        using var frmCostumes = new FrmCostumes(this);
        frmCostumes.ShowDialog(FindForm());

        if (frmCostumes.Changed)
        {
            UpdateFirstCostume();
            Project.SetEditing();
        }
    }

    #endregion

    #region Mirrors

    public override void AddMirror(OpnMirror opnMirror)
    {
        MirAvatars.Add((MirActAvatar)opnMirror);

        base.AddMirror(opnMirror);
    }

    public override void RemoveMirror(OpnMirror opnMirror)
    {
        MirAvatars.Remove((MirActAvatar)opnMirror);

        base.RemoveMirror(opnMirror);
    }

    public override int DeleteMirrors()
    {
        int deletedMirrors = 0;
        while (MirAvatars.Count > 0)
        {
            deletedMirrors += MirAvatars[MirAvatars.Count - 1].Delete(true);
            MirAvatars.RemoveAt(MirAvatars.Count - 1);
        }

        return base.DeleteMirrors() + deletedMirrors;
    }

    public override bool HasMirrors()
    {
        return MirAvatars.Count > 0;
    }

    public override void UpdateMirrorsVisuals()
    {
        foreach (var mirror in MirAvatars)
            mirror.UpdateFromSource();
    }

    #endregion

    #region State

    public override void BindToParent()
    {
        Program.TheFrmMain?.CtnSrcAvatars?.AddSrcAvatar(this);
    }

    /// <summary>
    /// Leaves the registry (and so the stage), and takes its costumes and their images with it.
    /// While the project closes the costumes have their own turn.
    /// </summary>
    public override int Delete()
    {
        SrcActAvatars.Remove(this);
        UpdateStage();

        int deleted = 0;
        if (!Project.IsClosing)
        {
            foreach (var costume in Costumes.ToList())
            {
                if (costume.CostumeImage != null)
                {
                    deleted += costume.CostumeImage.Delete();
                    costume.CostumeImage.DeletePost();
                }

                deleted += costume.Delete();
                costume.DeletePost();
            }
        }

        Costumes.Clear();

        return base.Delete() + deleted;
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        LblCostumes.Setup(_scaleFactor);
        BtnCostumesChange.Setup(_scaleFactor, SmallIcons.Costume);
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        BtnCostumesChange.Visible = _editMode == EditModes.Full && !IsTemporary;
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        TooltipHelper.CreateTooltip("SrcAvatar", BtnCostumesChange);
    }

    /// <summary>
    /// The costumes row goes under the common controls.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        _isResizing = true;

        var frmParent = SuspendDrawing();

        DoScale();
        PositionCommonControls();

        FlowControlLayout.PlaceLabel(LblCostumes, new Point(Spc, TxtStgRotationAngle.Bottom + Spc * 2));
        BtnCostumesChange.Location = new Point(LblCostumes.Right + Spc, LblCostumes.Top + (LblCostumes.Height - BtnCostumesChange.Height) / 2);

        base.DoResize();

        if (frmParent != null)
            ResumeDrawing();

        _isResizing = false;
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        LblCostumes = FlowControlLayout.CreateLabel("LblCostumes");
        BtnCostumesChange = new GButtonSmall();
        SuspendLayout();
        // 
        // LblCostumes
        // 
        LblCostumes.Text = "Costumes:";
        // 
        // BtnCostumesChange
        // 
        BtnCostumesChange.Name = "BtnCostumesChange";
        // 
        // SrcActAvatar
        // 
        Controls.Add(LblCostumes);
        Controls.Add(BtnCostumesChange);
        Name = "SrcActAvatar";
        ResumeLayout(false);
    }

    #endregion
}
