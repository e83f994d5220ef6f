/*
 * Provides WinForms controls that share one scaling and edit-mode scheme. Each control keeps an
 * unscaled size and font, and DoScale multiplies them by a factor and applies the result.
 * DoEditMode stores a ProgControl edit mode, and the input controls are enabled only at Edit or
 * above. Setup only records the factor, plus an optional base font, image or text, so nothing
 * changes on screen until a later DoScale call. GButton can draw a text string into its background
 * bitmap, GLabel asks a parent ProgControl to lay out again when its auto-size changes, and
 * GPanelContainer deletes or unselects the ProgControl children it holds.
 */
namespace GenIA.GFormControls;

using GenIA.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class GButton : Button
{
    protected ProgControl.EditModes _editMode;
    protected string? _imageText;
    /// <summary>
    /// -1 means the factor was never set, and ScaleFactor then reads it as 1 so the size
    /// calculations still work before Setup or DoScale runs.
    /// </summary>
    protected float _scaleFactor = -1;
    /// <summary>
    /// The original image is kept so that each rescale resizes from it, not from a copy that was
    /// already resized.
    /// </summary>
    private Image? _unscaledBackgroundImage;
    protected Size _unscaledSize;
    private Font _unscaledFont = new("Segoe UI", 10f, FontStyle.Regular, GraphicsUnit.Point);
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public ProgControl? Placeholder { get; set; }
    public ProgControl.EditModes EditMode { get => _editMode; }
    /// <summary>
    /// Assigning text draws it at once into a bitmap at the current ScaleFactor, and that bitmap
    /// also becomes the unscaled image. After that, DoScale draws the text again instead of
    /// resizing this bitmap.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string? ImageText { get => _imageText; set {
            _imageText = value;
            BackgroundImage = _unscaledBackgroundImage = GetImageFromText();
        }
    }
    /// <summary>
    /// This depends on the order of EditModes: any mode declared at or after Edit counts as
    /// editable.
    /// </summary>
    public bool IsEditable { get => _editMode >= ProgControl.EditModes.Edit; }
    public bool IsSetVisible { get => GeneralHelper.IsSetVisible(this); }
    public float ScaleFactor { get { return _scaleFactor != -1 ? _scaleFactor : 1f; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Image? UnscaledBackgroundImage {
        get { return _unscaledBackgroundImage; }
        // The value is cloned so that later changes to the caller's image do not reach this
        // button. DoScale then runs right away so the shown image matches the current factor.
        set { BackgroundImage = _unscaledBackgroundImage = value == null ? null : (Image)value.Clone(); DoScale(ScaleFactor); }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size UnscaledSize { get { return _unscaledSize; } set { _unscaledSize = value; } }
    public GButton() {
        BackColor = Color.Transparent;
        BackgroundImageLayout = ImageLayout.Center;
        FlatStyle = FlatStyle.Flat;
        FlatAppearance.BorderSize = 0;
        Font = _unscaledFont;
        UseVisualStyleBackColor = false;
    }

    public void DoEditMode(ProgControl.EditModes editMode) {
        _editMode = editMode;
        // A disabled button raises no Click, so the button does nothing in modes below Edit.
        Enabled = _editMode >= ProgControl.EditModes.Edit;
    }

    /// <summary>
    /// Example: an unscaled size of 40x30 with factor 1.5 gives 60x45 and a 15 pt font from the 10
    /// pt base. ToSize truncates fractions, so 45x45 at 1.25 becomes 56x56.
    /// </summary>
    public void DoScale(float scaleFactor) {
        _scaleFactor = scaleFactor;
        SizeF scaledSize = new(_unscaledSize.Width * scaleFactor, _unscaledSize.Height * scaleFactor);
        // Text buttons are drawn again at the new scale, and image buttons resize the kept
        // original. With neither text nor image, the background is cleared.
        if (_imageText == null) {
            BackgroundImage = _unscaledBackgroundImage == null ? null : GraphicsHelper.ResizeImage(_unscaledBackgroundImage, scaledSize.ToSize());
        } else {
            BackgroundImage = GetImageFromText();
        }
        Font = new(_unscaledFont.FontFamily, _unscaledFont.Size * _scaleFactor, _unscaledFont.Style);
        Size = scaledSize.ToSize();
    }

    /// <summary>
    /// Only records the factor and the image, without cloning the image. Nothing is resized until
    /// DoScale runs.
    /// </summary>
    public void Setup(float scaleFactor, Image? backgroundImage) {
        _scaleFactor = scaleFactor;
        BackgroundImage = _unscaledBackgroundImage = backgroundImage;
    }

    /// <summary>
    /// Stores the text and an optional base font without drawing anything. The next DoScale draws
    /// the text bitmap and sets the scaled font.
    /// </summary>
    public void Setup(float scaleFactor, string text, Font? unscaledFont = null) {
        _scaleFactor = scaleFactor;
        if (unscaledFont != null)
            _unscaledFont = unscaledFont;
        _imageText = text;
    }

    /// <summary>
    /// Draws the text in black, 3 scaled pixels from the top-left corner, on a transparent bitmap.
    /// The bitmap size is the unscaled size times the factor, cast to int, so 45x45 at 1.5 gives
    /// 67x67. The unscaled size must be nonzero, because a Bitmap cannot have zero width or height.
    /// </summary>
    private Image GetImageFromText() {
        using Font scaledFont = new(_unscaledFont.FontFamily, _unscaledFont.Size * ScaleFactor, _unscaledFont.Style);

        Bitmap bmp = new((int)(_unscaledSize.Width * ScaleFactor), (int)(_unscaledSize.Height * ScaleFactor));
        Graphics graph = Graphics.FromImage(bmp);
        GraphicsHelper.SetGraphicsQualityForText(graph, GraphicsHelper.GraphicsQualities.None, false);

        graph.DrawString(_imageText, scaledFont, Brushes.Black, 3 * ScaleFactor, 3 * ScaleFactor);

        graph.Save();
        graph.Dispose();

        return bmp;
    }
}

/// <summary>
/// Starts from ProgControl.ControlsSizeLarge as the unscaled size and also reports it to the
/// designer as DefaultSize. The Medium and Small buttons do the same with their own sizes.
/// </summary>
public class GButtonLarge : GButton
{
    public GButtonLarge() : base() {
        this._unscaledSize = ProgControl.ControlsSizeLarge;
    }

    protected override Size DefaultSize => ProgControl.ControlsSizeLarge;
}

public class GButtonMedium : GButton
{
    public GButtonMedium() : base() {
        this._unscaledSize = ProgControl.ControlsSizeMedium;
    }

    protected override Size DefaultSize => ProgControl.ControlsSizeMedium;
}

public class GButtonSmall : GButton
{
    public GButtonSmall(): base() {
        this._unscaledSize = ProgControl.ControlsSizeSmall;
    }

    protected override Size DefaultSize => ProgControl.ControlsSizeSmall;
}

/// <summary>
/// Only the font is scaled. With AutoSize on, the box's size follows the font, so _unscaledSize is
/// never read here.
/// </summary>
public class GCheckBox : CheckBox
{
    protected ProgControl.EditModes _editMode;
    protected float _scaleFactor = -1;
    protected Size _unscaledSize;
    private Font _unscaledFont = new("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point);
    public ProgControl.EditModes EditMode { get => _editMode; }
    public bool IsEditable { get => _editMode >= ProgControl.EditModes.Edit; }
    public bool IsSetVisible { get => GeneralHelper.IsSetVisible(this); }
    public float ScaleFactor { get { return _scaleFactor != -1 ? _scaleFactor : 1f; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size UnscaledSize { get { return _unscaledSize; } set { _unscaledSize = value; } }
    public GCheckBox() {
        AutoSize = true;
        BackColor = Color.Transparent;
    }

    public void DoEditMode(ProgControl.EditModes editMode) {
        _editMode = editMode;
        Enabled = _editMode >= ProgControl.EditModes.Edit;
    }

    public void DoScale(float scaleFactor) {
        _scaleFactor = scaleFactor;
        Font = new(_unscaledFont.FontFamily, _unscaledFont.Size * _scaleFactor, _unscaledFont.Style);
    }

    public void Setup(float scaleFactor, Font? unscaledFont = null) {
        _scaleFactor = scaleFactor;
        if (unscaledFont != null)
            _unscaledFont = unscaledFont;
    }
}

public class GComboBox : ComboBox
{
    protected ProgControl.EditModes _editMode;
    protected float _scaleFactor = -1;
    protected Size _unscaledSize;
    private Font _unscaledFont = new("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point);
    public ProgControl.EditModes EditMode { get => _editMode; }
    public bool IsEditable { get => _editMode >= ProgControl.EditModes.Edit; }
    public bool IsSetVisible { get => GeneralHelper.IsSetVisible(this); }
    public float ScaleFactor { get { return _scaleFactor != -1 ? _scaleFactor : 1f; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size UnscaledSize { get { return _unscaledSize; } set { _unscaledSize = value; } }
    public GComboBox() {
        BackColor = Color.White;
        FormattingEnabled = true;
        // Every text change, whether typed or set in code, calls Project.SetEditing(false).
        TextChanged += GComboBox_TextChanged;
    }

    private void GComboBox_TextChanged(object? sender, EventArgs e) {
        Project.SetEditing(false);
    }

    public void DoEditMode(ProgControl.EditModes editMode) {
        _editMode = editMode;
        Enabled = _editMode >= ProgControl.EditModes.Edit;
    }

    /// <summary>
    /// Sets the font and the width from the unscaled values, and the height then follows the font.
    /// </summary>
    public void DoScale(float scaleFactor) {
        _scaleFactor = scaleFactor;
        Font = new(_unscaledFont.FontFamily, _unscaledFont.Size * _scaleFactor, _unscaledFont.Style);
        Width = (int)(_unscaledSize.Width * _scaleFactor);
    }

    public void Setup(float scaleFactor, Font? unscaledFont = null) {
        _scaleFactor = scaleFactor;
        if (unscaledFont != null)
            _unscaledFont = unscaledFont;
    }
}

/// <summary>
/// AutoSize lets the label grow with its scaled font. The handler below passes each size change on
/// to a parent ProgControl.
/// </summary>
public class GLabel : Label
{
    protected ProgControl.EditModes _editMode;
    protected float _scaleFactor = -1;
    protected Size _unscaledSize;
    private Font _unscaledFont = new("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point);
    public ProgControl.EditModes EditMode { get => _editMode; }
    public bool IsEditable { get => _editMode >= ProgControl.EditModes.Edit; }
    public bool IsSetVisible { get => GeneralHelper.IsSetVisible(this); }
    public float ScaleFactor { get { return _scaleFactor != -1 ? _scaleFactor : 1f; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size UnscaledSize { get { return _unscaledSize; } set { _unscaledSize = value; } }

    public GLabel() {
        AutoSize = true;
        BackColor = Color.Transparent;
        SizeChanged += GLabel_SizeChanged;
    }

    private void GLabel_SizeChanged(object? sender, EventArgs e) {
        // Only a ProgControl parent is told about the change; other parents are ignored.
        if (Parent is ProgControl parentControl) {
            parentControl.DoResize();
        }
    }

    /// <summary>
    /// Labels stay enabled in every mode, and only the mode is recorded.
    /// </summary>
    public void DoEditMode(ProgControl.EditModes editMode) {
        _editMode = editMode;
    }

    public void DoScale(float scaleFactor) {
        _scaleFactor = scaleFactor;
        Font = new(_unscaledFont.FontFamily, _unscaledFont.Size * _scaleFactor, _unscaledFont.Style);
    }

    public void Setup(float scaleFactor, Font? unscaledFont = null) {
        _scaleFactor = scaleFactor;
        if (unscaledFont != null)
            _unscaledFont = unscaledFont;
    }
}

public class GPanel : Panel
{
    protected ProgControl.EditModes _editMode;
    protected float _scaleFactor = -1;
    protected Size _unscaledSize;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual ProgControl.EditModes EditMode { get => _editMode; set { _editMode = value; } }
    public bool IsEditable { get => _editMode >= ProgControl.EditModes.Edit; }
    public bool IsSetVisible { get => GeneralHelper.IsSetVisible(this); }
    public float ScaleFactor { get { return _scaleFactor != -1 ? _scaleFactor : 1f; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size UnscaledSize { get { return _unscaledSize; } set { _unscaledSize = value; } }
    /// <summary>
    /// Starts at the large control size and paints double-buffered to avoid flicker. DoScale is an
    /// empty virtual hook here.
    /// </summary>
    public GPanel() {
        ClientSize = ProgControl.ControlsSizeLarge;
        DoubleBuffered = true;
        ResizeRedraw = true;
        SetStyle(ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
    }

    public virtual void DoEditMode(ProgControl.EditModes editMode) {
        this._editMode = editMode;
    }

    public virtual void DoScale(float scaleFactor) { }
}

public class GPanelContainer : GPanel
{
    public GPanelContainer() {
    }

    /// <summary>
    /// With selectedByUser false, every ProgControl child is deleted, SeqStart and SeqEnd included.
    /// With true, only selected children are deleted; a selected SeqStart or SeqEnd is only
    /// unselected, reported through removedSeq, and left out of the returned count.
    /// </summary>
    public (int children, bool removedSeq) DeleteChildren(bool selectedByUser = false) {
        bool removedSeq = false;
        // The targets are gathered first, so the loop over Controls finishes before any Delete
        // runs.
        List<ProgControl> children = new();
        foreach (Control control in Controls) {
            if (control is ProgControl progControl) {
                if (!selectedByUser || (selectedByUser && progControl.IsSelected)) {
                    progControl.IsSelected = false;
                    if (selectedByUser && (control is SeqStart || control is SeqEnd)) {
                        removedSeq = true;
                    } else {
                        children.Add(progControl);
                    }
                }
            }
        }

        int childrenCount = children.Count;
        // Works from the end of the list, calling Delete and then DeletePost on each child, so
        // children A, B and C are handled as C, B, A.
        while (children.Count > 0) {
            children[children.Count - 1].Delete();
            children[children.Count - 1].DeletePost();
            children.Remove(children[children.Count - 1]);
        }
        return (childrenCount, removedSeq);
    }

    /// <summary>
    /// A null exceptControl spares no child.
    /// </summary>
    public void UnselectAll(ProgControl? exceptControl = null) {
        foreach (Control control in Controls) {
            if (control != exceptControl && control is ProgControl progControl) {
                progControl.IsSelected = false;
            }
        }
    }
}
