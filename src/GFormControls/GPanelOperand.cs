using System.ComponentModel;
using GenIA.Helpers;
using GenIA.Localization;
using static ProgControl;

namespace GenIA.GFormControls;

/// <summary>
/// An input of a block, an operator or a function. It holds at most one operand: a drop from the
/// toolbox creates an operand of the button's type in it, a drop of a source (variable, pencil,
/// image, ...) creates a mirror of that source. Empty, it shows its caption: its Text, which
/// localization takes from LabelStrings "OwnerType_PanelName" (e.g. SeqAvatarMove_PnlSteps).
/// The panel fits the operand it holds and asks its owner to lay itself out again.
/// <para>Blocks read their inputs with GetValue / GetNumber / GetBoolean / GetText / GetColor /
/// GetSource; these throw OperandException with the user's message when the input is empty or
/// wrong, which FlwSequential.Run shows.</para>
/// </summary>
public class GPanelOperand : GPanel
{
    private static readonly Size _defaultUnscaledSize = new(40, 40);
    private const float CAPTION_FONT_SIZE = 7.5f;

    /// <summary>
    /// How many DeleteOperandsIn calls are running (an owner deletes its operands, which may be
    /// owners in turn).
    /// </summary>
    private static int _ownersBeingDeleted;

    private Font _captionFont;
    private bool _isFitting;
    private bool _isNotifyingOwner;

    public static Color EmptyBackColor { get; } = Color.FromArgb(242, 242, 242);
    public static Color FilledBackColor { get; } = Color.White;

    /// <summary>
    /// The operand types this input takes (a type also takes its subclasses); null or empty takes
    /// any operand. E.g. [typeof(MirVariable)] for an input that must be a variable.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<Type> AcceptedTypes { get; set; }

    /// <summary>
    /// An optional input may stay empty ("Leave empty to disable").
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsOptional { get; set; }

    public Operand Operand => Controls.OfType<Operand>().FirstOrDefault();

    public bool IsEmpty => Operand == null;

    /// <summary>
    /// The control this input belongs to: the nearest project control up the parent chain.
    /// </summary>
    public ProgControl Owner
    {
        get
        {
            for (var control = Parent; control != null; control = control.Parent)
            {
                if (control is ProgControl progControl)
                    return progControl;
            }

            return null;
        }
    }

    public GPanelOperand()
    {
        BorderStyle = BorderStyle.FixedSingle;
        BackColor = EmptyBackColor;
        AllowDrop = true;
        _unscaledSize = _defaultUnscaledSize;
        ClientSize = _defaultUnscaledSize;
    }

    #region Values

    public object GetValue() => GetOperand().GetValue();

    public double GetNumber() => GetOperand().GetNumber();

    public bool GetBoolean() => GetOperand().GetBoolean();

    public string GetText() => GetOperand().GetText();

    public Color GetColor() => GetOperand().GetColor();

    /// <summary>
    /// The source that the mirror in this input stands for (the avatar of an avatar input, ...).
    /// </summary>
    public T GetSource<T>() where T : SourceControl
    {
        var operand = GetOperand();
        if (operand is not OpnMirror mirror)
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand);
        if (mirror.Source == null)
            throw new OperandException(MessageStrings.PanelOperand_Operand_IsMissing, operand);

        return mirror.Source as T ?? throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, operand);
    }

    private Operand GetOperand()
    {
        return Operand ?? throw new OperandException(MessageStrings.PanelOperand_Operand_IsMissing);
    }

    /// <summary>
    /// An empty input that is not optional, an operand of a type this input does not take, or an
    /// operand with errors of its own. The operand's alert button follows its own state.
    /// </summary>
    public bool CheckHasErrors(bool showMessage = false)
    {
        var operand = Operand;
        if (operand == null)
        {
            if (IsOptional)
                return false;
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.PanelOperand_Operand_IsMissing);
            return true;
        }

        if (!Accepts(operand.GetType()))
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.PanelOperand_Operand_IsInvalid);
            return true;
        }

        bool hasErrors = operand.CheckHasErrors(showMessage);
        operand.HasErrors = hasErrors;

        return hasErrors;
    }

    #endregion

    #region Filling

    /// <summary>
    /// A new operand of a toolbox type (a literal, an operator, ...) replaces what the input holds.
    /// Every such type has the constructor (name, scaleFactor, location, parent, editMode,
    /// isTemporary).
    /// </summary>
    public Operand CreateOperand(Type operandType)
    {
        DeleteOperand();

        // Built outside the input and put in when ready: owners look at the input's operand as
        // soon as it is added (ControlAdded).
        var owner = Owner;
        var operand = (Operand)Activator.CreateInstance(operandType, GetNewAutoName(), ScaleFactor, Point.Empty, null,
            owner?.EditMode ?? EditMode, owner?.IsTemporary ?? false);
        operand.DoVisuals();
        operand.DoVisualsPost();
        operand.Parent = this;
        AfterFilling();

        return operand;
    }

    /// <summary>
    /// A mirror of the source replaces what the input holds.
    /// </summary>
    public OpnMirror CreateMirror(SourceControl source)
    {
        DeleteOperand();

        var owner = Owner;
        var mirror = MirBase.CreateInstance(source, this, owner?.EditMode ?? EditMode, owner?.IsTemporary ?? false);
        AfterFilling();

        return mirror;
    }

    /// <summary>
    /// Deletes the operand (and whatever it holds); returns how many controls went.
    /// </summary>
    public int DeleteOperand()
    {
        var operand = Operand;
        if (operand == null)
            return 0;

        int deleted = operand.Delete();
        operand.DeletePost();

        return deleted;
    }

    /// <summary>
    /// Deletes the operands held by every input of the control (not by inputs of operands inside
    /// it, which their operands delete). Blocks, operators and functions call it when deleted.
    /// </summary>
    public static int DeleteOperandsIn(Control control)
    {
        int deleted = 0;
        _ownersBeingDeleted++;
        try
        {
            foreach (var panel in GetPanels(control))
                deleted += panel.DeleteOperand();
        }
        finally
        {
            _ownersBeingDeleted--;
        }

        return deleted;
    }

    /// <summary>
    /// The inputs of a control, looking inside its panels but not inside the operands it holds.
    /// </summary>
    public static List<GPanelOperand> GetPanels(Control control)
    {
        var panels = new List<GPanelOperand>();
        foreach (Control child in control.Controls)
        {
            if (child is GPanelOperand panel)
                panels.Add(panel);
            else if (child is not ProgControl)
                panels.AddRange(GetPanels(child));
        }

        return panels;
    }

    /// <summary>
    /// Whether an operand of this type may go in: the input's accepted types.
    /// </summary>
    public bool Accepts(Type operandType)
    {
        return operandType != null && typeof(Operand).IsAssignableFrom(operandType)
            && (AcceptedTypes == null || AcceptedTypes.Count == 0 || AcceptedTypes.Exists(x => x.IsAssignableFrom(operandType)));
    }

    private void AfterFilling()
    {
        RefreshErrorsFrom(Parent);
    }

    /// <summary>
    /// After an input changed, the control and its owners (the operators or functions on the way
    /// and the block) may have become right or wrong; their alert buttons (and what else shows
    /// their inputs) follow.
    /// </summary>
    public static void RefreshErrorsFrom(Control control)
    {
        for (; control != null; control = control.Parent)
        {
            if (control is ProgControl progControl)
                progControl.InputChanged();
        }
    }

    #endregion

    #region Drag and drop

    /// <summary>
    /// What a drop would create here: the mirror type of a dragged source, or the type of the
    /// toolbox button's placeholder. Null when nothing can be created from it.
    /// </summary>
    private static Type GetDropType(Dragging dragging)
    {
        return dragging.DrgProgControl switch
        {
            SourceControl source => MirBase.GetMirrorType(source),
            Operand operand when dragging.SourceType == Dragging.SourceTypes.Toolbox => operand.GetType(),
            _ => null
        };
    }

    private static Dragging GetDragging(DragEventArgs e)
    {
        return e.Data != null && e.Data.GetDataPresent(typeof(Dragging)) ? e.Data.GetData(typeof(Dragging)) as Dragging : null;
    }

    /// <summary>
    /// The owner's edit mode decides, so an input inside a panel that does not pass its edit mode
    /// on still takes drops.
    /// </summary>
    private bool CanDrop(Dragging dragging)
    {
        return (Owner?.IsEditable ?? IsEditable) && dragging?.DrgProgControl != null && Accepts(GetDropType(dragging));
    }

    private void UpdateDragEffect(DragEventArgs e)
    {
        var dragging = GetDragging(e);
        bool canDrop = CanDrop(dragging);

        e.Effect = !canDrop ? DragDropEffects.None
            : (e.AllowedEffect & DragDropEffects.Move) != 0 ? DragDropEffects.Move
            : (e.AllowedEffect & DragDropEffects.Copy) != 0 ? DragDropEffects.Copy
            : e.AllowedEffect;
        CursorsHelper.DragCursor = canDrop ? CursorsHelper.DragCursorOK : Cursors.No;
    }

    protected override void OnDragEnter(DragEventArgs e)
    {
        base.OnDragEnter(e);
        UpdateDragEffect(e);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        base.OnDragOver(e);
        UpdateDragEffect(e);
    }

    protected override void OnDragLeave(EventArgs e)
    {
        base.OnDragLeave(e);
        CursorsHelper.DragCursor = CursorsHelper.DragCursorOK;
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);

        var dragging = GetDragging(e);
        if (!CanDrop(dragging))
            return;

        var dragged = dragging.DrgProgControl;
        Dragging.DragInProgress = false;

        // The drag ends first: a media browser opened inside the drop would run while the drag
        // source is still waiting for it.
        BeginInvoke(new Action(() => Fill(dragging, dragged)));
    }

    private void Fill(Dragging dragging, ProgControl dragged)
    {
        if (IsDisposed)
            return;

        // An image or audio button gives no source of its own: the user picks one.
        var source = dragged as SourceControl;
        if (dragged is MirMedImage or MirMedAudio)
        {
            using var frmMediaBrowser = new FrmMediaBrowser(dragged is MirMedImage ? SrcMedia.MediaTypes.Image : SrcMedia.MediaTypes.Audio);
            frmMediaBrowser.ShowDialog(FindForm());
            source = frmMediaBrowser.SelectedSrcMedia;
            if (source == null)
                return;
        }

        bool isTemporary = Owner?.IsTemporary ?? false;
        if (!isTemporary)
            Project.SaveStateForUndo();

        var form = LayoutHelper.SuspendDrawing(this);
        Operand newOperand = source != null ? CreateMirror(source) : CreateOperand(dragged.GetType());

        if (form != null)
            LayoutHelper.ResumeDrawing(this);

        if (newOperand != null)
        {
            dragging.NewProgControl = newOperand;
            if (!isTemporary)
                Project.SetEditing();
        }
    }

    #endregion

    #region Layout and looks

    public override void DoEditMode(EditModes editMode)
    {
        base.DoEditMode(editMode);

        AllowDrop = IsEditable;
        var operand = Operand;
        if (operand != null && operand.EditMode != editMode)
            operand.EditMode = editMode;
    }

    /// <summary>
    /// The operand follows the zoom of its owner, then the panel fits it again.
    /// </summary>
    public override void DoScale(float scaleFactor)
    {
        bool changed = _scaleFactor != scaleFactor;
        _scaleFactor = scaleFactor;
        if (changed)
        {
            _captionFont?.Dispose();
            _captionFont = null;
        }

        var operand = Operand;
        if (operand != null && operand.ScaleFactor != scaleFactor)
        {
            operand.ScaleFactor = scaleFactor;
            operand.DoResize();
        }

        Fit();
    }

    private Font CaptionFont => _captionFont ??= new Font("Segoe UI", CAPTION_FONT_SIZE * ScaleFactor);

    /// <summary>
    /// As big as the operand it holds; empty, its unscaled size or wider, to show its caption.
    /// </summary>
    public void Fit()
    {
        if (_isFitting)
            return;

        _isFitting = true;
        try
        {
            Size clientSize;
            var operand = Operand;
            if (operand != null)
            {
                operand.Location = Point.Empty;
                clientSize = operand.Size;
            }
            else
            {
                clientSize = new Size((int)(_unscaledSize.Width * ScaleFactor), (int)(_unscaledSize.Height * ScaleFactor));
                if (!string.IsNullOrEmpty(Text))
                    clientSize.Width = Math.Max(clientSize.Width, TextRenderer.MeasureText(Text, CaptionFont).Width + (int)(6 * ScaleFactor));
            }

            if (ClientSize != clientSize)
                ClientSize = clientSize;
        }
        finally
        {
            _isFitting = false;
        }

        Invalidate();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        if (_isNotifyingOwner)
            return;

        _isNotifyingOwner = true;
        try
        {
            Owner?.DoResize();
            Parent?.Invalidate();
        }
        finally
        {
            _isNotifyingOwner = false;
        }
    }

    private static readonly HashSet<ProgControl> _ownersToRelayout = [];

    /// <summary>
    /// The owner lays this input out from inside its resize (OnSizeChanged); Mono then puts the
    /// input back where it was when the window messages of that resize arrive. An input moved by
    /// anything has its owner lay it out once more, after those messages, so its place sticks; a
    /// layout that moves nothing ends it.
    /// </summary>
    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);

        var owner = Owner;
        if (owner == null || !IsHandleCreated || !_ownersToRelayout.Add(owner))
            return;

        BeginInvoke(new Action(() =>
        {
            _ownersToRelayout.Remove(owner);
            if (!owner.IsDisposed)
                owner.DoResize();
        }));
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);

        string caption = IsOptional && !string.IsNullOrEmpty(Text) ? Text + " (" + LabelStrings.Operand_EmptyToDisable + ")" : Text;
        TooltipHelper.SetToolTip(this, caption);
        Fit();
    }

    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);

        if (e.Control is Operand operand)
        {
            operand.SizeChanged += Operand_SizeChanged;
            BackColor = FilledBackColor;
        }

        Fit();
    }

    protected override void OnControlRemoved(ControlEventArgs e)
    {
        base.OnControlRemoved(e);

        if (e.Control is Operand operand)
            operand.SizeChanged -= Operand_SizeChanged;

        if (IsDisposed || Disposing)
            return;

        BackColor = Operand == null ? EmptyBackColor : FilledBackColor;
        Fit();

        // An operand deleted by its own button leaves its owners without it; one deleted with its
        // owner leaves nothing to check.
        if (Project.IsReadyToInteract && _ownersBeingDeleted == 0)
            AfterFilling();
    }

    private void Operand_SizeChanged(object sender, EventArgs e)
    {
        Fit();
    }

    /// <summary>
    /// Empty, the caption is written in grey in the middle.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        if (Operand != null || string.IsNullOrEmpty(Text))
            return;

        TextRenderer.DrawText(e.Graphics, Text, CaptionFont, ClientRectangle, SystemColors.GrayText,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _captionFont?.Dispose();

        base.Dispose(disposing);
    }

    #endregion
}
