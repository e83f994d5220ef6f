using System.ComponentModel;
using System.Globalization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// A source that shows on the stage: an avatar or an object. Besides its friendly name it has its
/// stage properties (visible, Cartesian position, layer, rotation angle, scale), edited in the
/// boxes that every actor shows under its picture, and a stage picture (StgImage) that the
/// subclass builds in UpdateStgImage with the scale and the rotation already applied.
/// </summary>
/// <remarks>
/// Layer 0 is the front: actors on higher layers are drawn behind it. The rotation angle is in
/// degrees, anticlockwise, as on the Cartesian plane.
/// </remarks>
public class SrcActor : SourceControl
{
    #region Fields

    /// <summary>
    /// Set while DoResize lays the control out, so the handlers of the resized children do not
    /// start another layout.
    /// </summary>
    protected bool _isResizing;

    protected CheckBox ChkStgVisible;
    protected Label LblStgPositionX;
    protected TextBox TxtStgPositionX;
    protected Label LblStgPositionY;
    protected TextBox TxtStgPositionY;
    protected Label LblStgLayer;
    protected TextBox TxtStgLayer;
    protected Label LblStgRotationAngle;
    protected TextBox TxtStgRotationAngle;
    protected Label LblStgScaleFactor;
    protected TextBox TxtStgScaleFactor;

    private const string TEXT_FONT_NAME = "Segoe UI";
    private const float TEXT_FONT_SIZE = 9f;
    private const int TEXT_BOX_WIDTH = 48;
    private const int FRIENDLY_NAME_WIDTH = 100;
    private const string NUMBER_FORMAT = "0.###";

    private bool _stgVisible = true;
    private GPoint _stgPosition = new(0f, 0f);
    private float _stgLayer;
    private float _stgRotationAngle;
    private float _stgScaleFactor = 1f;

    /// <summary>
    /// True once DoComplement has run: from then on a changed scale or angle rebuilds the picture.
    /// </summary>
    private bool _isComplemented;

    /// <summary>
    /// Set while the boxes are written from the properties, so their handlers ignore it.
    /// </summary>
    private bool _isUpdatingControls;

    private Image _picControlThumbnail;
    private Image _thumbnailSource;

    #endregion

    #region Properties

    /// <summary>
    /// The picture shown on the stage, already scaled and rotated. The actor owns it.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Image StgImage { get; set; }

    /// <summary>
    /// False when StgImage is only a stand-in (no image was given to the actor).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasValidImage { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool StgVisible
    {
        get => _stgVisible;
        set
        {
            if (_stgVisible == value)
                return;

            _stgVisible = value;
            UpdateStgControls();
            UpdateStage();
        }
    }

    /// <summary>
    /// The Cartesian position of the picture's centre. A copy is returned, so change it by setting
    /// a new point.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GPoint StgPosition
    {
        get => new(_stgPosition.X, _stgPosition.Y);
        set
        {
            var position = value ?? new GPoint(0f, 0f);
            if (position.X == _stgPosition.X && position.Y == _stgPosition.Y)
                return;

            _stgPosition = new GPoint(position.X, position.Y);
            UpdateStgControls();
            UpdateStage();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float StgLayer
    {
        get => _stgLayer;
        set
        {
            if (_stgLayer == value)
                return;

            _stgLayer = value;
            UpdateStgControls();
            UpdateStage();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float StgRotationAngle
    {
        get => _stgRotationAngle;
        set
        {
            if (_stgRotationAngle == value)
                return;

            _stgRotationAngle = value;
            UpdateStgControls();
            if (_isComplemented)
                UpdateStgImage();
        }
    }

    /// <summary>
    /// 1 shows the picture at its own size; always above 0.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public float StgScaleFactor
    {
        get => _stgScaleFactor;
        set
        {
            if (value <= 0f || _stgScaleFactor == value)
                return;

            _stgScaleFactor = value;
            UpdateStgControls();
            if (_isComplemented)
                UpdateStgImage();
        }
    }

    /// <summary>
    /// The picture of the actor's own type, shown when it has no image yet.
    /// </summary>
    protected virtual Image TypePicture => MediumIcons.ActObject;

    #endregion

    #region Constructors

    public SrcActor()
    {
        InitializeComponent();
    }

    public SrcActor(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, string friendlyName,
        bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, friendlyName)
    {
        InitializeComponent();
        SetStageValues(stgVisible, stgPosition, stgLayer, stgRotationAngle, stgScaleFactor);
    }

    public SrcActor(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, string friendlyName,
        bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, friendlyName)
    {
        InitializeComponent();
        SetStageValues(stgVisible, stgPosition, stgLayer, stgRotationAngle, stgScaleFactor);
    }

    /// <summary>
    /// The constructors set the values without touching the stage: the subclass is not built yet.
    /// </summary>
    private void SetStageValues(bool stgVisible, GPoint stgPosition, float stgLayer, float stgRotationAngle, float stgScaleFactor)
    {
        _stgVisible = stgVisible;
        _stgPosition = stgPosition == null ? new GPoint(0f, 0f) : new GPoint(stgPosition.X, stgPosition.Y);
        _stgLayer = stgLayer;
        _stgRotationAngle = stgRotationAngle;
        _stgScaleFactor = stgScaleFactor > 0f ? stgScaleFactor : 1f;
        UpdateStgControls();
    }

    protected override void DoComplement()
    {
        base.DoComplement();

        ChkStgVisible.CheckedChanged += ChkStgVisible_CheckedChanged;
        foreach (var textBox in GetStgTextBoxes())
        {
            textBox.Validated += TxtStg_Validated;
            textBox.KeyDown += TxtStg_KeyDown;
        }

        // Under Mono a label that resizes itself while the actor lays it out goes back where it
        // was (see FlowControlLayout.CreateLabel); the subclass's labels are sized by the layout
        // too, and a new text lays the actor out again.
        foreach (var label in Controls.OfType<Label>().Where(x => x.AutoSize))
        {
            label.AutoSize = false;
            label.TextChanged += SubclassLabel_TextChanged;
        }

        _isComplemented = true;
    }

    private void SubclassLabel_TextChanged(object sender, EventArgs e)
    {
        if (_isReadyToUse && !IsDisposed)
            DoResize();
    }

    #endregion

    #region Stage

    /// <summary>
    /// Builds StgImage from the actor's image, scale and rotation, then calls UpdateStage. The
    /// subclasses know where their image comes from.
    /// </summary>
    protected virtual void UpdateStgImage()
    {
        UpdateStage();
    }

    /// <summary>
    /// Shows the actor's current state: its picture here and its actor on the main stage (which
    /// also drops the actor once it has left its registry).
    /// </summary>
    public void UpdateStage()
    {
        UpdatePicControlImage();

        var stage = Program.TheFrmMain?.MainStage;
        if (stage != null && !stage.IsDisposed)
            stage.UpdateActor(this);
    }

    /// <summary>
    /// The control's picture is a thumbnail of the stage picture, or the type's icon without one.
    /// </summary>
    private void UpdatePicControlImage()
    {
        if (PicControl == null || IsDisposed)
            return;

        // Moving or hiding the actor keeps its picture: the thumbnail is made only for a new one.
        var source = HasValidImage ? StgImage : null;
        if (source == _thumbnailSource && PicControl.BackgroundImage != null)
            return;
        _thumbnailSource = source;

        var previous = _picControlThumbnail;
        _picControlThumbnail = null;

        if (HasValidImage && StgImage != null)
        {
            try
            {
                _picControlThumbnail = GraphicsHelper.ResizeImage(StgImage, GetThumbnailSize(StgImage.Size, ControlsSizeLarge));
            }
            catch (ArgumentException)
            {
                _picControlThumbnail = null;
            }
        }

        PicControl.BackgroundImage = _picControlThumbnail ?? TypePicture;
        previous?.Dispose();
    }

    private static Size GetThumbnailSize(Size imageSize, Size box)
    {
        if (imageSize.Width <= 0 || imageSize.Height <= 0)
            return box;

        float zoom = Math.Min(box.Width / (float)imageSize.Width, box.Height / (float)imageSize.Height);
        return new Size(Math.Max(1, (int)(imageSize.Width * zoom)), Math.Max(1, (int)(imageSize.Height * zoom)));
    }

    /// <summary>
    /// A new actor (on layer newActor.StgLayer, 0 = front) goes in front of the actors already
    /// there: every other actor on that layer or behind it moves one layer back.
    /// </summary>
    public static void AdjustExistingActorsLayers(SrcActor newActor)
    {
        if (newActor == null)
            return;

        foreach (SrcActor actor in SrcActAvatar.SrcActAvatars.Cast<SrcActor>().Concat(SrcActObject.SrcActObjects).ToList())
        {
            if (actor != newActor && actor.StgLayer >= newActor.StgLayer)
                actor.StgLayer += 1f;
        }

        newActor.UpdateStage();
    }

    #endregion

    #region Mirrors

    /// <summary>
    /// Actors keep their mirrors in typed lists of their own (SrcActObject.MirObjects,
    /// SrcActAvatar.MirAvatars), so SourceControl's Mirrors stays empty: deleting the mirrors
    /// deletes each one once.
    /// </summary>
    public override void AddMirror(OpnMirror opnMirror)
    {
        Project.SetEditing();
    }

    #endregion

    #region Json

    /// <summary>
    /// No earlier version wrote actors differently, so the line is returned as it is.
    /// </summary>
    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Visuals

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        PicControl.BackgroundImageLayout = ImageLayout.Center;
        UpdatePicControlImage();
        UpdateStgControls();
    }

    public override void Localize(bool bypassDerivedClass = false)
    {
        base.Localize(bypassDerivedClass);

        // The stage boxes are shared by every actor, so their texts are kept under SrcActor.
        LocalizationHelper.Localize(nameof(SrcActor), this);
    }

    public override void DoEditMode()
    {
        base.DoEditMode();

        // The base makes them read-only by edit mode; a temporary copy is never edited.
        foreach (var textBox in GetStgTextBoxes())
            textBox.ReadOnly = !IsEditable || IsTemporary;
        ChkStgVisible.Enabled = IsEditable && !IsTemporary;
    }

    /// <summary>
    /// Lays out the common controls unless a subclass already did (it sets _isResizing), then
    /// fits the size and places the delete and alert buttons.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse)
            return;

        bool isOuterPass = !_isResizing;
        if (isOuterPass)
        {
            _isResizing = true;
            DoScale();
            PositionCommonControls();
        }

        // The subclass placed its own labels; they take the size of their text where they are.
        foreach (var label in Controls.OfType<Label>())
        {
            var size = FlowControlLayout.GetLayoutSize(label);
            if (label.Size != size)
                label.Size = size;
        }

        base.DoResize();

        Maximize();
        PositionDeleteAlertButtons();

        if (isOuterPass)
            _isResizing = false;
    }

    /// <summary>
    /// Places the picture, the friendly name and the stage properties, narrow enough for the
    /// source containers:
    /// <code>
    /// [picture] [friendly name] [edit]
    ///           [x] visible
    /// X: [   ]  Y: [   ]
    /// Layer:          [   ]
    /// Scale:          [   ]
    /// Rotation angle: [   ]
    /// </code>
    /// The rotation row is the last one; subclasses put their own controls under it.
    /// </summary>
    protected void PositionCommonControls()
    {
        int spc = Spc;
        var font = new Font(TEXT_FONT_NAME, TEXT_FONT_SIZE * _scaleFactor, FontStyle.Regular, GraphicsUnit.Point);
        int textBoxWidth = (int)(TEXT_BOX_WIDTH * _scaleFactor);

        foreach (var textBox in GetStgTextBoxes().Append(TxtFriendlyName))
        {
            if (!textBox.Font.Equals(font))
                textBox.Font = font;
        }
        foreach (var textBox in GetStgTextBoxes())
            textBox.Width = textBoxWidth;
        TxtFriendlyName.Width = (int)(FRIENDLY_NAME_WIDTH * _scaleFactor);

        PicControl.Location = new Point(spc, spc);
        TxtFriendlyName.Location = new Point(PicControl.Right + spc, spc);
        BtnFriendlyNameEdit.Location = new Point(TxtFriendlyName.Right + spc / 2, TxtFriendlyName.Top + (TxtFriendlyName.Height - BtnFriendlyNameEdit.Height) / 2);
        ChkStgVisible.Location = new Point(TxtFriendlyName.Left, TxtFriendlyName.Bottom + spc);

        int top = Math.Max(PicControl.Bottom, ChkStgVisible.Bottom) + spc;
        int left = spc;

        // X and Y share a row; the other boxes line up after the widest of their names.
        int WidthOf(Control control) => FlowControlLayout.GetLayoutSize(control).Width;
        int positionYLeft = left + WidthOf(LblStgPositionX) + spc / 2 + textBoxWidth + spc * 2;
        top = PlaceRow(top, spc, (LblStgPositionX, left), (TxtStgPositionX, left + WidthOf(LblStgPositionX) + spc / 2),
            (LblStgPositionY, positionYLeft), (TxtStgPositionY, positionYLeft + WidthOf(LblStgPositionY) + spc / 2));

        int boxLeft = left + Math.Max(WidthOf(LblStgLayer), Math.Max(WidthOf(LblStgScaleFactor), WidthOf(LblStgRotationAngle))) + spc / 2;
        top = PlaceRow(top, spc, (LblStgLayer, left), (TxtStgLayer, boxLeft));
        top = PlaceRow(top, spc, (LblStgScaleFactor, left), (TxtStgScaleFactor, boxLeft));
        PlaceRow(top, spc, (LblStgRotationAngle, left), (TxtStgRotationAngle, boxLeft));
    }

    /// <summary>
    /// Places the controls of one row at their lefts, centred on the tallest, each label fitted
    /// to its text in the same step; returns the top of the next row.
    /// </summary>
    private static int PlaceRow(int top, int spacing, params (Control Control, int Left)[] row)
    {
        var sizes = row.Select(x => FlowControlLayout.GetLayoutSize(x.Control)).ToList();
        int height = sizes.Max(x => x.Height);
        for (int i = 0; i < row.Length; i++)
        {
            var bounds = new Rectangle(new Point(row[i].Left, top + (height - sizes[i].Height) / 2), sizes[i]);
            if (row[i].Control.Bounds != bounds)
                row[i].Control.Bounds = bounds;
        }

        return top + height + spacing;
    }

    /// <summary>
    /// A control laid out while its tab was hidden measured its children as hidden; once shown it
    /// is laid out again.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);

        if (Visible && _isReadyToUse && !_isResizing)
            DoResize();
    }

    #endregion

    #region Stage property boxes

    private IEnumerable<TextBox> GetStgTextBoxes()
    {
        return new[] { TxtStgPositionX, TxtStgPositionY, TxtStgLayer, TxtStgRotationAngle, TxtStgScaleFactor };
    }

    /// <summary>
    /// Writes the stage properties into their boxes.
    /// </summary>
    private void UpdateStgControls()
    {
        if (ChkStgVisible == null)
            return;

        _isUpdatingControls = true;
        ChkStgVisible.Checked = _stgVisible;
        TxtStgPositionX.Text = FormatNumber(_stgPosition.X);
        TxtStgPositionY.Text = FormatNumber(_stgPosition.Y);
        TxtStgLayer.Text = FormatNumber(_stgLayer);
        TxtStgRotationAngle.Text = FormatNumber(_stgRotationAngle);
        TxtStgScaleFactor.Text = FormatNumber(_stgScaleFactor);
        _isUpdatingControls = false;
    }

    private static string FormatNumber(float value) => value.ToString(NUMBER_FORMAT, CultureInfo.CurrentCulture);

    /// <summary>
    /// Numbers are read in the user's culture, or failing that with a dot as the decimal mark.
    /// </summary>
    private static bool TryParseNumber(string text, out float value)
    {
        text = text?.Trim();
        return (float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                || float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            && !float.IsNaN(value) && !float.IsInfinity(value);
    }

    private void ChkStgVisible_CheckedChanged(object sender, EventArgs e)
    {
        if (_isUpdatingControls || _isResizing || ChkStgVisible.Checked == _stgVisible)
            return;

        Project.SaveStateForUndo();
        StgVisible = ChkStgVisible.Checked;
        Project.SetEditing();
    }

    /// <summary>
    /// Enter confirms the number as leaving the box does.
    /// </summary>
    private void TxtStg_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Enter)
            return;

        e.SuppressKeyPress = true;
        ApplyTextBox((TextBox)sender);
    }

    private void TxtStg_Validated(object sender, EventArgs e)
    {
        ApplyTextBox((TextBox)sender);
    }

    /// <summary>
    /// A valid number changes its property (undoable); anything else puts the value back. The
    /// scale must be above 0.
    /// </summary>
    private void ApplyTextBox(TextBox textBox)
    {
        if (_isUpdatingControls || _isResizing || textBox.ReadOnly)
            return;

        float current = GetValueOf(textBox);
        if (!TryParseNumber(textBox.Text, out float value) || (textBox == TxtStgScaleFactor && value <= 0f) || value == current)
        {
            UpdateStgControls();
            return;
        }

        Project.SaveStateForUndo();

        if (textBox == TxtStgPositionX)
            StgPosition = new GPoint(value, _stgPosition.Y);
        else if (textBox == TxtStgPositionY)
            StgPosition = new GPoint(_stgPosition.X, value);
        else if (textBox == TxtStgLayer)
            StgLayer = value;
        else if (textBox == TxtStgRotationAngle)
            StgRotationAngle = value;
        else if (textBox == TxtStgScaleFactor)
            StgScaleFactor = value;

        Project.SetEditing();
    }

    private float GetValueOf(TextBox textBox)
    {
        if (textBox == TxtStgPositionX)
            return _stgPosition.X;
        if (textBox == TxtStgPositionY)
            return _stgPosition.Y;
        if (textBox == TxtStgLayer)
            return _stgLayer;
        if (textBox == TxtStgRotationAngle)
            return _stgRotationAngle;
        return _stgScaleFactor;
    }

    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (PicControl != null && PicControl.BackgroundImage == _picControlThumbnail)
                PicControl.BackgroundImage = null;
            _picControlThumbnail?.Dispose();
            _picControlThumbnail = null;
            _thumbnailSource = null;
            StgImage?.Dispose();
            StgImage = null;
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ChkStgVisible = new GCheckBox();
        LblStgPositionX = FlowControlLayout.CreateLabel("LblStgPositionX");
        TxtStgPositionX = new TextBox();
        LblStgPositionY = FlowControlLayout.CreateLabel("LblStgPositionY");
        TxtStgPositionY = new TextBox();
        LblStgLayer = FlowControlLayout.CreateLabel("LblStgLayer");
        TxtStgLayer = new TextBox();
        LblStgRotationAngle = FlowControlLayout.CreateLabel("LblStgRotationAngle");
        TxtStgRotationAngle = new TextBox();
        LblStgScaleFactor = FlowControlLayout.CreateLabel("LblStgScaleFactor");
        TxtStgScaleFactor = new TextBox();
        SuspendLayout();
        // 
        // ChkStgVisible
        // 
        ChkStgVisible.Checked = true;
        ChkStgVisible.Name = "ChkStgVisible";
        ChkStgVisible.Text = "Visible";
        // 
        // Labels: X and Y have no texts in the resources, they read the same in every language.
        // 
        LblStgPositionX.Name = "LblStgPositionX";
        LblStgPositionX.Text = "X:";
        LblStgPositionY.Name = "LblStgPositionY";
        LblStgPositionY.Text = "Y:";
        LblStgLayer.Name = "LblStgLayer";
        LblStgLayer.Text = "Layer:";
        LblStgRotationAngle.Name = "LblStgRotationAngle";
        LblStgRotationAngle.Text = "Rotation angle:";
        LblStgScaleFactor.Name = "LblStgScaleFactor";
        LblStgScaleFactor.Text = "Scale:";
        // 
        // Text boxes
        // 
        TxtStgPositionX.Name = "TxtStgPositionX";
        TxtStgPositionY.Name = "TxtStgPositionY";
        TxtStgLayer.Name = "TxtStgLayer";
        TxtStgRotationAngle.Name = "TxtStgRotationAngle";
        TxtStgScaleFactor.Name = "TxtStgScaleFactor";
        foreach (var textBox in GetStgTextBoxes())
        {
            textBox.BorderStyle = BorderStyle.FixedSingle;
            textBox.TextAlign = HorizontalAlignment.Right;
            textBox.Width = TEXT_BOX_WIDTH;
        }
        // 
        // SrcActor
        // 
        Controls.Add(ChkStgVisible);
        Controls.Add(LblStgPositionX);
        Controls.Add(TxtStgPositionX);
        Controls.Add(LblStgPositionY);
        Controls.Add(TxtStgPositionY);
        Controls.Add(LblStgLayer);
        Controls.Add(TxtStgLayer);
        Controls.Add(LblStgRotationAngle);
        Controls.Add(TxtStgRotationAngle);
        Controls.Add(LblStgScaleFactor);
        Controls.Add(TxtStgScaleFactor);
        ResumeLayout(false);
    }

    #endregion
}
