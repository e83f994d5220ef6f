using System.ComponentModel;
using GenIA;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

/// <summary>
/// Base of every control a project is made of: blocks, operands, sources and costumes. A control
/// built with a name registers in ProgControls (or, when temporary, in TemporaryProgControls); one
/// built with the parameterless constructor is a placeholder and registers nowhere. It lives in the
/// global namespace, since SrcActObject opens it with a file-level "using static".
/// </summary>
public class ProgControl : UserControl
{
    #region Constants

    /// <summary>
    /// Values of 5 and above are editable (GButton.IsEditable); each mode above allows more.
    /// </summary>
    public enum EditModes
    {
        View = 0,
        Select = 1,
        Edit = 5,
        ValuesChangeAndTest = 6,
        FlowChange = 7,
        Full = 8
    }

    public const string AUTO_NAME_PREFIX = "PC_";
    private const int SPACING = 4;

    public static Size ControlsSizeLarge { get; } = new(48, 48);
    public static Size ControlsSizeMedium { get; } = new(32, 32);
    public static Size ControlsSizeSmall { get; } = new(16, 16);
    public static Size MiniatureSizeTiny { get; } = new(24, 24);

    public static Color UnselectedFlowControlBackColor { get; } = Color.FromArgb(255, 244, 214);
    public static Color UnselectedOperatorControlBackColor { get; } = Color.FromArgb(226, 239, 218);
    public static Color UnselectedValueControlBackColor { get; } = Color.FromArgb(222, 235, 247);
    public static Color UnselectedFunctionControlBackColor { get; } = Color.FromArgb(237, 226, 246);
    public static Color HoverFlowControlColor { get; } = Color.FromArgb(255, 230, 153);
    public static Color HoverOperatorControlColor { get; } = Color.FromArgb(197, 224, 180);
    public static Color HoverValueControlColor { get; } = Color.FromArgb(189, 215, 238);
    public static Color HoverFunctionControlColor { get; } = Color.FromArgb(214, 196, 235);
    public static Color SelectedControlBackColor { get; } = Color.FromArgb(204, 232, 255);

    #endregion

    #region Fields

    protected IContainer components;
    public PictureBox PicControl;
    protected GButtonSmall BtnAlert;
    protected GButtonSmall BtnDelete;

    protected float _scaleFactor = 1f;
    protected EditModes _editMode = EditModes.Full;
    protected bool _isReadyToUse;
    /// <summary>
    /// Bottom-right corner of the expanded contents, worked out by DoResize.
    /// </summary>
    protected Point _controlsEdge;
    private bool _isSelected;
    private bool _hasErrors;
    private bool _isConnected = true;
    private Point _mouseDownLocation;

    #endregion

    #region Properties

    public static List<ProgControl> ProgControls { get; } = [];
    public static List<ProgControl> TemporaryProgControls { get; } = [];

    protected int Spc => (int)(SPACING * _scaleFactor);

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float ScaleFactor
    {
        get => _scaleFactor;
        set
        {
            // The location is kept in unscaled units, so zooming keeps the layout.
            Location = new Point((int)(Location.X / _scaleFactor * value), (int)(Location.Y / _scaleFactor * value));
            _scaleFactor = value;
            DoScale();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public EditModes EditMode
    {
        get => _editMode;
        set
        {
            _editMode = value;
            DoEditMode();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsTemporary { get; set; }

    public bool IsEditable => _editMode >= EditModes.Edit;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            SetControlsColors();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasErrors
    {
        get => _hasErrors;
        set
        {
            _hasErrors = value;
            if (BtnAlert != null)
                BtnAlert.Visible = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsConnected
    {
        get => _isConnected;
        set
        {
            _isConnected = value;
            SetControlsColors();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsBeingDragged { get; set; }

    /// <summary>
    /// The parent read from a project file, bound to a real control by BindToParent.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GContainer SrlParent { get; set; }

    public GPoint UnscaledLocation => new(Location.X / _scaleFactor, Location.Y / _scaleFactor);

    /// <summary>
    /// Texts keyed by the type's name, so they follow the current language.
    /// </summary>
    public string ToolTip => TooltipStrings.ResourceManager.GetString(GetType().Name, TooltipStrings.Culture);

    public string Label => LabelStrings.ResourceManager.GetString(GetType().Name, LabelStrings.Culture);

    #endregion

    #region Constructors

    public ProgControl()
    {
        InitializeComponent();
    }

    public ProgControl(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary)
        : this()
    {
        Name = name;
        _scaleFactor = scaleFactor;
        _editMode = editMode;
        IsTemporary = isTemporary;
        Location = location;
        Parent = parent;
    }

    public ProgControl(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode)
        : this()
    {
        Name = name;
        _scaleFactor = scaleFactor;
        _editMode = editMode;
        SrlParent = srlParent;
        Location = unscaledLocation == null ? Point.Empty : new Point((int)(unscaledLocation.X * scaleFactor), (int)(unscaledLocation.Y * scaleFactor));
    }

    /// <summary>
    /// Registers the control and wires the common buttons. Placeholders never run it.
    /// </summary>
    protected virtual void DoComplement()
    {
        var list = IsTemporary ? TemporaryProgControls : ProgControls;
        if (!list.Contains(this))
            list.Add(this);

        PicControl.MouseDown += PicControl_MouseDown;
        PicControl.MouseMove += PicControl_MouseMove;
        BtnDelete.MouseClick += BtnDelete_MouseClick;
        BtnAlert.MouseClick += BtnAlert_MouseClick;
    }

    #endregion

    #region Static

    /// <summary>
    /// One more than the highest number among the names made by this method, so names stay unique
    /// after a project is loaded.
    /// </summary>
    public static string GetNewAutoName()
    {
        int highest = 0;
        foreach (var pc in ProgControls.Concat(TemporaryProgControls))
        {
            if (pc.Name != null && pc.Name.StartsWith(AUTO_NAME_PREFIX) && int.TryParse(pc.Name.Substring(AUTO_NAME_PREFIX.Length), out int number) && number > highest)
                highest = number;
        }

        return AUTO_NAME_PREFIX + (highest + 1);
    }

    /// <summary>
    /// The zoom of the nearest scaled container up the parent chain; 1 when there is none.
    /// </summary>
    public static float GetParentScaleFactor(Control parent)
    {
        for (var control = parent; control != null; control = control.Parent)
        {
            if (control is GPanel gPanel)
                return gPanel.ScaleFactor;
            if (control is ProgControl progControl)
                return progControl.ScaleFactor;
        }

        return 1f;
    }

    /// <summary>
    /// The placeholder of the type that a toolbox button's name names: "BtnSeqAvatarMove" gives
    /// SeqAvatarMove.Placeholder.
    /// </summary>
    public static ProgControl CreateInstance(GButton toolboxButton)
    {
        var type = Type.GetType(typeof(Program).Namespace + "." + toolboxButton.Name.Substring(3), true);
        return (ProgControl)type.GetProperty("Placeholder").GetValue(null);
    }

    /// <summary>
    /// A drop on a flowchart: a control dragged from the toolbox is created for real first, then
    /// the flowchart places it.
    /// </summary>
    public static void ManageDrop(Dragging dragging)
    {
        if (dragging.SourceType == Dragging.SourceTypes.Toolbox)
        {
            Project.SaveStateForUndo();
            dragging.NewProgControl = dragging.DrgProgControl switch
            {
                FlwDecide => FlwDecide.CreateInstance(dragging.Location, dragging.DropPanel),
                FlowControl => FlwSequential.CreateInstance(dragging.DrgProgControl, dragging.Location, dragging.DropPanel),
                _ => null
            };

            if (dragging.NewProgControl == null)
                return;

            // The flowchart puts the new block's picture where the mouse left the toolbox's
            // picture; near the panel's top or left edge that would put the block's corner out of
            // the panel, where it could not be scrolled to.
            var newControl = dragging.NewProgControl;
            newControl.Location = new Point(Math.Max(newControl.Left, newControl.PicControl.Left), Math.Max(newControl.Top, newControl.PicControl.Top));
        }
        else
        {
            Project.SaveStateForUndo();
        }

        dragging.DropPanel.PlaceDraggingControlInFlowchart();
        Project.SetEditing();
    }

    /// <summary>
    /// The activity message of one phase of Project.LoadProgControls: "Loading (2/3)" and what the
    /// phase does.
    /// </summary>
    protected static void ShowLoadingActivity(int step, int totSteps, int item, string phaseMessage)
    {
        GeneralHelper.ShowActivityMessage(MessageStrings.Project_Status_Loading + $" ({step}/{totSteps})" + Environment.NewLine + phaseMessage, item);
    }

    public static void LocalizeAll()
    {
        foreach (var pc in ProgControls.Concat(TemporaryProgControls).ToList())
            pc.Localize();
    }

    public static void BindAllToParent(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var pc in ProgControls.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_LinkingObjects);
            pc.BindToParent();
            item++;
        }
    }

    public static void CheckAllHasErrorsAndIsConnected(int step, int totSteps, ref int item, int showProgressRate)
    {
        foreach (var pc in ProgControls.ToList())
        {
            if (item % showProgressRate == 0)
                ShowLoadingActivity(step, totSteps, item, MessageStrings.Project_Status_Loading_DoingVisuals);
            pc.HasErrors = pc.CheckHasErrors();
            pc.IsConnected = pc.CheckIsConnected();
            item++;
        }
    }

    #endregion

    #region Json

    /// <summary>
    /// Each concrete control writes itself; a control with nothing to keep writes nothing.
    /// </summary>
    public virtual string ToJson() => null;

    #endregion

    #region State

    public virtual bool CheckHasErrors(bool showMessage = false) => false;

    /// <summary>
    /// A value in one of its inputs changed: its errors follow.
    /// </summary>
    public virtual void InputChanged() => HasErrors = CheckHasErrors();

    public virtual bool CheckIsConnected() => true;

    /// <summary>
    /// Finds the parent that the project file named, by name, among the containers on screen.
    /// </summary>
    public virtual void BindToParent()
    {
        if (SrlParent?.Name == null || Parent != null)
            return;

        var parent = ProgControls.Find(x => x.Name == SrlParent.Name);
        if (parent != null)
            Parent = FindChildPanel(parent, SrlParent.PanelName) ?? parent;
    }

    private static Control FindChildPanel(Control control, string panelName)
    {
        if (panelName == null)
            return null;
        var found = control.Controls.Find(panelName, true);
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>
    /// Removes the control from its lists and from the screen; returns how many controls went.
    /// </summary>
    public virtual int Delete()
    {
        ProgControls.Remove(this);
        TemporaryProgControls.Remove(this);
        Parent = null;

        return 1;
    }

    public void DeletePost()
    {
        Dispose();
    }

    #endregion

    #region Visuals

    public virtual void DoEditMode()
    {
        foreach (Control control in Controls)
        {
            switch (control)
            {
                case GButton gButton: gButton.DoEditMode(_editMode); break;
                case GCheckBox gCheckBox: gCheckBox.DoEditMode(_editMode); break;
                case GComboBox gComboBox: gComboBox.DoEditMode(_editMode); break;
                case GLabel gLabel: gLabel.DoEditMode(_editMode); break;
                case GPanel gPanel: gPanel.DoEditMode(_editMode); break;
                case TextBox textBox: textBox.ReadOnly = !IsEditable; break;
            }
        }

        BtnDelete.Visible = _editMode == EditModes.Full && !(Parent is GPanelSeqBackdrop);
        BtnAlert.Visible = HasErrors;
    }

    public void DoEditMode(EditModes editMode)
    {
        EditMode = editMode;
    }

    public virtual void DoVisuals(bool silent = false)
    {
        PicControl.BackgroundImageLayout = ImageLayout.Zoom;
        PicControl.Size = ControlsSizeLarge;
        BtnDelete.Setup(_scaleFactor, SmallIcons.Delete);
        BtnAlert.Setup(_scaleFactor, SmallIcons.Alert);
        BtnAlert.Visible = HasErrors;

        SetControlsColors();
    }

    /// <summary>
    /// The last step of building a control: it is ready to use, localized, laid out and shown.
    /// </summary>
    public void DoVisualsPost(bool silent = false)
    {
        _isReadyToUse = true;

        DoEditMode();
        Localize();
        DoScale();
        DoResize();

        if (!silent)
            Invalidate();
    }

    public virtual void Localize(bool bypassDerivedClass = false)
    {
        LocalizationHelper.Localize(GetType().Name, this);
        TooltipHelper.CreateTooltip(typeof(ProgControl).Name, BtnDelete);
        TooltipHelper.CreateTooltip(typeof(ProgControl).Name, BtnAlert);
    }

    /// <summary>
    /// Scales every scalable child from its unscaled size.
    /// </summary>
    public void DoScale()
    {
        foreach (Control control in Controls)
        {
            switch (control)
            {
                case GButton gButton: gButton.DoScale(_scaleFactor); break;
                case GCheckBox gCheckBox: gCheckBox.DoScale(_scaleFactor); break;
                case GComboBox gComboBox: gComboBox.DoScale(_scaleFactor); break;
                case GLabel gLabel: gLabel.DoScale(_scaleFactor); break;
                case GPanel gPanel: gPanel.DoScale(_scaleFactor); break;
            }
        }

        if (PicControl != null)
            PicControl.Size = new Size((int)(PicControl is GPictureBoxMedium ? ControlsSizeMedium.Width * _scaleFactor : ControlsSizeLarge.Width * _scaleFactor),
                (int)(PicControl is GPictureBoxMedium ? ControlsSizeMedium.Height * _scaleFactor : ControlsSizeLarge.Height * _scaleFactor));
    }

    /// <summary>
    /// Works out the edge of the contents; subclasses place their own controls and call this.
    /// </summary>
    public virtual void DoResize()
    {
        if (!_isReadyToUse)
            return;

        var edge = Point.Empty;
        foreach (Control control in Controls)
        {
            if (!GeneralHelper.IsSetVisible(control) || control == BtnDelete || control == BtnAlert)
                continue;
            edge.X = Math.Max(edge.X, control.Right);
            edge.Y = Math.Max(edge.Y, control.Bottom);
        }

        _controlsEdge = edge;
    }

    public void SetControlsColors()
    {
        if (PicControl == null)
            return;

        PicControl.BackColor = IsSelected ? SelectedControlBackColor : Color.Transparent;
        BorderStyle = IsConnected ? BorderStyle.None : BorderStyle.FixedSingle;
    }

    public void PositionDeleteAlertButtons()
    {
        BtnDelete.Location = new Point(ClientSize.Width - BtnDelete.Width - Spc / 2, Spc / 2);
        BtnAlert.Location = new Point(BtnDelete.Left, BtnDelete.Bottom + Spc / 2);
        BtnDelete.BringToFront();
        BtnAlert.BringToFront();
    }

    protected virtual void Maximize()
    {
        ClientSize = GetExpandedMaximumSize();
    }

    protected virtual void Minimize()
    {
    }

    /// <summary>
    /// Room for every visible child plus the delete and alert column.
    /// </summary>
    protected Size GetExpandedMaximumSize()
    {
        int width = 0, height = 0;
        foreach (Control control in Controls)
        {
            if (!GeneralHelper.IsSetVisible(control) || control == BtnDelete || control == BtnAlert)
                continue;
            width = Math.Max(width, control.Right);
            height = Math.Max(height, control.Bottom);
        }

        return new Size(width + Spc + ControlsSizeSmall.Width + Spc, Math.Max(height + Spc, BtnAlert.Bottom + Spc));
    }

    /// <summary>
    /// Scrolls the flowchart (or any scrollable parent) so this control is seen.
    /// </summary>
    public void ScrollIntoView()
    {
        for (var control = Parent; control != null; control = control.Parent)
        {
            if (control is ScrollableControl scrollable && scrollable.AutoScroll)
            {
                scrollable.ScrollControlIntoView(this);
                return;
            }
        }
    }

    protected Form SuspendDrawing() => LayoutHelper.SuspendDrawing(this);

    protected void ResumeDrawing() => LayoutHelper.ResumeDrawing(this);

    #endregion

    #region Selection and mouse

    public virtual void Select(bool keepSelection = false)
    {
        if (!keepSelection && Parent is GPanelContainer container)
            container.UnselectAll(this);

        IsSelected = true;
    }

    private void PicControl_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
            return;

        // A click on a block while a link is being drawn makes it the link's target.
        if (Parent is GPanelFlowchart flowchartPanel && flowchartPanel.IsEditingLink)
        {
            if (this is FlowControl flowControl)
                flowchartPanel.ConfirmControlAsLinkingTarget(flowControl);
            return;
        }

        Select((ModifierKeys & Keys.Control) == Keys.Control || IsSelected);
        _mouseDownLocation = e.Location;
    }

    /// <summary>
    /// Dragging the picture of a block moves it on its flowchart.
    /// </summary>
    private void PicControl_MouseMove(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left || _editMode != EditModes.Full || Parent is not GPanelFlowchart)
            return;

        if (Math.Abs(e.X - _mouseDownLocation.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - _mouseDownLocation.Y) < SystemInformation.DragSize.Height)
            return;

        IsBeingDragged = true;
        var dragging = new Dragging(Dragging.SourceTypes.Panel, Location, new Point(PicControl.Left + _mouseDownLocation.X, PicControl.Top + _mouseDownLocation.Y), this);
        CursorsHelper.DragCursor = Cursors.SizeAll;
        CursorsHelper.DragCursorOK = Cursors.SizeAll;
        DoDragDrop(dragging, DragDropEffects.Move);
        IsBeingDragged = false;
    }

    private void BtnDelete_MouseClick(object sender, MouseEventArgs e)
    {
        // A source that blocks still use asks about its mirrors, which go with it.
        string question = this is SourceControl source && source.HasMirrors() ? MessageStrings.SourceControl_DeleteMirrorsQuestion : MessageStrings.ProgControl_DeleteControl;
        if (FrmGenie.Show(question, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
            return;

        Project.SaveStateForUndo();
        var parent = Parent;
        Delete();
        DeletePost();
        parent?.Invalidate();
        Project.SetEditing();
    }

    private void BtnAlert_MouseClick(object sender, MouseEventArgs e)
    {
        CheckHasErrors(true);
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        PicControl = new PictureBox();
        BtnAlert = new GButtonSmall();
        BtnDelete = new GButtonSmall();
        ((ISupportInitialize)PicControl).BeginInit();
        SuspendLayout();
        // 
        // PicControl
        // 
        PicControl.Location = new Point(3, 3);
        PicControl.Name = "PicControl";
        PicControl.Size = ControlsSizeLarge;
        PicControl.BackgroundImageLayout = ImageLayout.Zoom;
        PicControl.TabStop = false;
        // 
        // BtnAlert
        // 
        BtnAlert.Location = new Point(60, 22);
        BtnAlert.Name = "BtnAlert";
        BtnAlert.Visible = false;
        // 
        // BtnDelete
        // 
        BtnDelete.Location = new Point(60, 3);
        BtnDelete.Name = "BtnDelete";
        // 
        // ProgControl
        // 
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.Transparent;
        Controls.Add(BtnDelete);
        Controls.Add(BtnAlert);
        Controls.Add(PicControl);
        Name = "ProgControl";
        Size = new Size(80, 56);
        ((ISupportInitialize)PicControl).EndInit();
        ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    #endregion
}
