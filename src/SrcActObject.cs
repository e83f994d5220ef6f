/*
 * Implements a WinForms actor control for a source object: a panel whose child controls are
 * rendered into a stage image, plus a static registry of live instances and a list of mirror
 * objects. The full and JSON constructors run InitializeComponent, restore Name, then
 * DoComplement, which registers the instance and builds its stage image. CreateInstance adds the
 * visual setup and layer adjustment on top of that. Adding or removing panel children rebuilds the
 * stage image, and Delete unregisters the object before the base deletion runs.
 */
using System.ComponentModel;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;
using static ProgControl;

namespace GenIA;
public class SrcActObject : SrcActor
{
    /// <summary>
    /// Built with the parameterless constructor, so DoComplement never runs and the placeholder is
    /// neither registered in SrcActObjects nor given a stage image.
    /// </summary>
    public static SrcActObject Placeholder { get; set; } = new SrcActObject();

    #region Attributies

    /// <summary>
    /// Holds every non-temporary instance that has run DoComplement; Find and
    /// GetNewAutoFriendlyName search only this list.
    /// </summary>
    public static List<SrcActObject> SrcActObjects { get; } = [];

    /// <summary>
    /// Supplies both the parent and the scale factor for the parameterless CreateInstance overload.
    /// </summary>
    public static Control DefaultParent { get; set; }

    private GFormControls.GLabel LblObject;
    private GFormControls.GPanelOpnGeneric PnlObject;

    #endregion

    #region Constructors

    public SrcActObject() : base()
    {
        InitializeComponent();
    }

    public SrcActObject(string name
        , float scaleFactor
        , Point location
        , Control parent
        , EditModes editMode
        , bool isTemporary
        , string friendlyName
        , bool stgVisible
        , GPoint stgPosition
        , float stgLayer
        , float stgRotationAngle
        , float stgScaleFactor)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName
              , stgVisible, stgPosition, stgLayer, stgRotationAngle, stgScaleFactor)
    {
        InitializeComponent();

        // InitializeComponent assigns Name = "SrcActObject", so the requested name has to be set
        // again after it.
        Name = name;

        // Runs after InitializeComponent so that UpdateStgImage finds PnlObject already created.
        DoComplement();
    }

    /// <summary>
    /// Used by FromJson; it takes an unscaled location and a serial parent instead of a Point and a
    /// Control, and it has no temporary flag.
    /// </summary>
    [System.Text.Json.Serialization.JsonConstructor]
    public SrcActObject(string name
        , float scaleFactor
        , GPoint unscaledLocation
        , GContainer srlParent
        , EditModes editMode
        , string friendlyName
        , bool stgVisible
        , GPoint stgPosition
        , float stgLayer
        , float stgRotationAngle
        , float stgScaleFactor)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName
              , stgVisible, stgPosition, stgLayer, stgRotationAngle, stgScaleFactor)
    {
        InitializeComponent();

        Name = name;

        DoComplement();
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<MirActObject> MirObjects { get; set; } = [];

    protected override string FriendlyNameProblem(bool isInvalid) => isInvalid ? MessageStrings.Object_FriendlyName_Invalid : MessageStrings.Object_FriendlyName_Duplicate;

    protected override void DoComplement()
    {
        base.DoComplement();

        // Registration comes before the image update, so the object is listed by the time the
        // stage is refreshed.
        AddToSrcObjects();

        UpdateStgImage();
    }

    public static SrcActObject CreateInstance()
    {
        // Defaults: visible, stage position (0,0), layer 0, no rotation and stage scale 1, with a
        // generated name and friendly name.
        return CreateInstance(name: GetNewAutoName()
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
            , stgScaleFactor: 1f);
    }

    public static SrcActObject CreateInstance(string name
        , float scaleFactor
        , Point location
        , Control parent
        , EditModes editMode
        , bool isTemporary
        , string friendlyName
        , bool stgVisible
        , GPoint stgPosition
        , float stgLayer
        , float stgRotationAngle
        , float stgScaleFactor)
    {
        var newObject = new SrcActObject(name: name
            , scaleFactor: scaleFactor
            , location: location
            , parent: parent
            , editMode: editMode
            , isTemporary: isTemporary
            , friendlyName: friendlyName
            , stgVisible: stgVisible
            , stgPosition: stgPosition
            , stgLayer: stgLayer
            , stgRotationAngle: stgRotationAngle
            , stgScaleFactor: stgScaleFactor);

        // The constructor does not call DoVisuals, DoVisualsPost or layer adjustment; only this
        // factory does, in this order.
        newObject.DoVisuals();
        newObject.DoVisualsPost();
        SrcActor.AdjustExistingActorsLayers(newObject);

        return newObject;
    }

    public override string ToJson()
    {
        return new SrlSrcActor(this).ToJson();
    }

    public static SrcActObject FromJson(string jsonString)
    {
        // The string is normalised by Project.GetControlJsonString before deserialising, and a
        // null result is suppressed rather than checked.
        jsonString = Project.GetControlJsonString(jsonString);

        return System.Text.Json.JsonSerializer.Deserialize<SrcActObject>(jsonString)!;
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return SrcActor.JsonUpdateFromLegacy(strJson, majorLegacyVersion);
    }
    #endregion

    #region Methods

    #region Events Handlers

    private void PnlObject_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        UpdateStgImage();
    }

    #endregion

    #region Object

    private void AddToSrcObjects()
    {
        // Temporary objects are never added, and the Contains check keeps a single entry per
        // instance.
        if (IsTemporary)
            return;

        if (!SrcActObjects.Contains(this))
            SrcActObjects.Add(this);
    }

    private void RemoveFromSrcObjects()
    {
        if (IsTemporary)
            return;

        if (SrcActObjects.Contains(this))
            SrcActObjects.Remove(this);
    }

    /// <summary>
    /// Linear search that returns the first match on FriendlyName or on Name, or null.
    /// </summary>
    public static SrcActObject? Find(string name, bool friendlyName = false)
    {
        if (friendlyName)
            return SrcActObjects.Find(x => x.FriendlyName == name);
        else
            return SrcActObjects.Find(x => x.Name == name);
    }

    public static SrcActObject? Find(SrcActObject srcObject)
    {
        return SrcActObjects.Find(x => x == srcObject);
    }

    #endregion

    #region Mirrors

    public override void AddMirror(OpnMirror opnMirror)
    {
        // The cast throws InvalidCastException for any mirror that is not a MirActObject.
        MirObjects.Add((MirActObject)opnMirror);

        base.AddMirror(opnMirror);
    }

    public override int DeleteMirrors()
    {
        int deletedMirrors = 0;

        // Works from the end of the list, adding the count returned by each Delete(true) and then
        // removing that entry, until the list is empty.
        while (MirObjects.Count > 0)
        {
            deletedMirrors += MirObjects[MirObjects.Count - 1].Delete(true);
            MirObjects.Remove(MirObjects[MirObjects.Count - 1]);
        }

        // The result is the base count plus the mirror deletions counted above.
        return base.DeleteMirrors() + deletedMirrors;
    }

    public override bool HasMirrors()
    {
        // Counts only MirObjects; mirrors tracked by the base class are not considered.
        return MirObjects.Count > 0;
    }

    public override void RemoveMirror(OpnMirror opnMirror)
    {
        MirObjects.Remove((MirActObject)opnMirror);

        base.RemoveMirror(opnMirror);
    }

    public override void UpdateMirrorsVisuals()
    {
        foreach (var mirror in MirObjects)
        {
            mirror.UpdateFromSource();
        }
    }

    #endregion

    public override void BindToParent()
    {
        Program.TheFrmMain!.CtnSrcObjects!.AddSrcObject(this);
    }

    public override bool CheckHasErrors(bool showMessage = false)
    {
        // While the project is not ready to interact, no error checks run and no errors are
        // reported.
        if (!Project.IsReadyToInteract)
            return false;

        if (base.CheckHasErrors(showMessage))
            return true;

        return false;
    }

    public override int Delete()
    {
        // The object leaves the registry and the stage is refreshed before the base deletion.
        RemoveFromSrcObjects();
        UpdateStage();

        return base.Delete();
    }

    public override void DoResize()
    {
        // Does nothing until the control is ready, and _isResizing is set for the duration of the
        // layout.
        if (!_isReadyToUse)
            return;

        _isResizing = true;

        Form? frmParent = SuspendDrawing();

        this.DoScale();

        PositionCommonControls();

        // The label sits two spacings below the rotation-angle box, and the panel sits one spacing
        // below the label.
        LblObject.Location = new Point(Spc, TxtStgRotationAngle.Bottom + Spc * 2);

        PnlObject.Location = new Point(LblObject.Left, LblObject.Bottom + Spc);

        _controlsEdge.X = PicControl.Right;

        base.DoResize();

        PositionDeleteAlertButtons();

        // Drawing resumes only if SuspendDrawing returned a parent form.
        if (frmParent is not null)
            ResumeDrawing();

        _isResizing = false;
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        this.LblObject.Setup(_scaleFactor);
    }

    protected override void Maximize()
    {
        base.Maximize();

        // Maximize is followed by a resize to the expanded maximum size.
        ClientSize = GetExpandedMaximumSize();
    }

    protected override void UpdateStgImage()
    {
        Image? img = null;

        // An image is taken only when the panel exists and has child controls.
        if (PnlObject is not null)
            if (PnlObject.HasChildren)
                img = PnlObject.GetImage();

        HasValidImage = img is not null;

        // The previous image is disposed before it is replaced. A missing image falls back to the
        // missing-file icon; otherwise the image is scaled by StgScaleFactor and rotated by the
        // negated angle.
        StgImage?.Dispose();
        StgImage = img is null ? Icons.LargeIcons.MissingFile : img.ScaleImage(StgScaleFactor).RotateImage(-StgRotationAngle);

        UpdateStage();
    }
    #region Static Methods

    public static string GetNewAutoFriendlyName()
    {
        int newNumber = 0;

        string friendlyNamePrefix = LabelStrings.SrcActObject_FriendlyNamePrefix;

        if (SrcActObjects.Count > 0)
        {
            foreach (SrcActObject item in SrcActObjects)
            {
                // Only names longer than the prefix plus "_" and starting with it count. With a
                // prefix of Obj, the names Obj_3 and Obj_7 give a maximum of 7, so Obj_8 is
                // returned; an empty registry gives Obj_1.
                if (item.FriendlyName.Length > friendlyNamePrefix.Length + 1
                    && item.FriendlyName[0..(friendlyNamePrefix.Length + 1)] == friendlyNamePrefix + "_")
                {
                    int itemNumber = GetNumericIdFromFriendlyName(item.FriendlyName);

                    if (itemNumber > newNumber)
                        newNumber = itemNumber;
                }
            }
        }

        return friendlyNamePrefix + "_" + (newNumber + 1).ToString();
    }

    #endregion



    #endregion

    #region Windows Form Designer generated code


    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The designer components container is disposed only on explicit disposal, before the base
        // cleanup.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        LblObject = new GFormControls.GLabel();
        PnlObject = new GFormControls.GPanelOpnGeneric();
        ((System.ComponentModel.ISupportInitialize)PicControl).BeginInit();
        SuspendLayout();

        BtnFriendlyNameEdit.FlatAppearance.BorderSize = 0;
        BtnDelete.FlatAppearance.BorderSize = 0;
        BtnAlert.FlatAppearance.BorderSize = 0;

        // 
        // LblObject
        // 
        LblObject.AutoSize = true;
        LblObject.BackColor = Color.Transparent;
        LblObject.Location = new Point(3, 82);
        LblObject.Name = "LblObject";
        LblObject.Size = new Size(45, 15);
        LblObject.TabIndex = 38;
        LblObject.Text = "Object:";
        // 
        // PnlObject
        // 
        PnlObject.BackColor = SystemColors.Control;
        PnlObject.BackgroundImageLayout = ImageLayout.Center;
        PnlObject.BorderStyle = BorderStyle.FixedSingle;
        PnlObject.Location = new Point(8, 113);
        PnlObject.Name = "PnlObject";
        PnlObject.Size = new Size(40, 40);
        PnlObject.TabIndex = 37;
        PnlObject.Text = null;
        PnlObject.ControlAdded += PnlObject_ControlAddedOrRemoved;
        PnlObject.ControlRemoved += PnlObject_ControlAddedOrRemoved;
        // 
        // SrcActObject
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(PnlObject);
        Controls.Add(LblObject);
        Name = "SrcActObject";
        Size = new Size(217, 164);
        Controls.SetChildIndex(LblObject, 0);
        Controls.SetChildIndex(PnlObject, 0);
        Controls.SetChildIndex(BtnFriendlyNameEdit, 0);
        Controls.SetChildIndex(TxtFriendlyName, 0);
        Controls.SetChildIndex(BtnAlert, 0);
        Controls.SetChildIndex(BtnDelete, 0);
        Controls.SetChildIndex(PicControl, 0);
        Controls.SetChildIndex(ChkStgVisible, 0);
        Controls.SetChildIndex(LblStgPositionX, 0);
        Controls.SetChildIndex(TxtStgPositionX, 0);
        Controls.SetChildIndex(LblStgPositionY, 0);
        Controls.SetChildIndex(TxtStgPositionY, 0);
        Controls.SetChildIndex(LblStgLayer, 0);
        Controls.SetChildIndex(TxtStgLayer, 0);
        Controls.SetChildIndex(LblStgRotationAngle, 0);
        Controls.SetChildIndex(TxtStgRotationAngle, 0);
        Controls.SetChildIndex(LblStgScaleFactor, 0);
        Controls.SetChildIndex(TxtStgScaleFactor, 0);
        ((System.ComponentModel.ISupportInitialize)PicControl).EndInit();
        ResumeLayout(false);
        PerformLayout();

    }

    #endregion

}
