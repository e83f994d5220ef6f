using System.ComponentModel;
using System.Text.Json.Serialization;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA;

/// <summary>
/// Paints the stage backdrop: a background colour, optionally an image covering the canvas, and
/// optionally a Cartesian plane (axes, values along them, and major, minor and micro grids every 10,
/// 5 and 1 units). The project's own backdrop is the block of the backdrop dialog
/// (FrmStageBackdropChange, named THE_SEQ_BACKDROP_NAME); the same block dropped on a flowchart
/// changes the backdrop while the flowchart runs.
/// </summary>
/// <remarks>
/// Each input may stay empty: an empty colour or pencil input draws with the default colour or
/// pencil (DefaultBackColor, DefaultAxisPen, ...), so the default backdrop needs no operand. A
/// pencil's thickness is in canvas pixels, as with the drawing blocks (see Stage).
/// </remarks>
public class SeqBackdrop : FlwSequential
{
    #region Constants

    public const string THE_SEQ_BACKDROP_NAME = "TheSeqBackdrop";

    /// <summary>
    /// Distances between the lines of each grid, in Cartesian units.
    /// </summary>
    public const float MAJOR_GRID_STEP = 10f;
    public const float MINOR_GRID_STEP = 5f;
    public const float MICRO_GRID_STEP = 1f;

    public static Color DefaultBackColor { get; } = Color.White;
    public static Color DefaultAxisColor { get; } = Color.Black;
    public static float DefaultAxisWidth { get; } = 2f;
    public static Color DefaultGridColor { get; } = Color.FromArgb(128, 160, 192);
    public static float DefaultGridWidth { get; } = 1f;
    public static Color DefaultValuesColor { get; } = Color.DimGray;

    /// <summary>
    /// How opaque each grid is drawn with the grid pencil, so the finer grids stay in the
    /// background.
    /// </summary>
    private const int MAJOR_GRID_ALPHA = 255;
    private const int MINOR_GRID_ALPHA = 150;
    private const int MICRO_GRID_ALPHA = 80;

    /// <summary>
    /// Height in canvas pixels of the values' font, and the least room between two values.
    /// </summary>
    private const float VALUES_FONT_HEIGHT = 12f;
    private const float VALUES_MIN_SPACING = 36f;
    private const float VALUES_MIN_READABLE_HEIGHT = 5f;

    /// <summary>
    /// The least distance in pixels between two lines of a grid for it to be drawn.
    /// </summary>
    private const float GRID_MIN_SPACING = 3f;

    private const int PREVIEW_UNSCALED_WIDTH = 160;

    #endregion

    #region Properties

    protected GLabel LblBackColor;
    protected GPanelOperand PnlBackColor;
    protected GCheckBox ChkImage;
    protected GPanelOperand PnlImage;
    protected GLabel LblCartesianPlane;
    protected GCheckBox ChkAxis;
    protected GPanelOperand PnlAxisPencil;
    protected GCheckBox ChkValues;
    protected GPanelOperand PnlValuesColor;
    protected GCheckBox ChkMajorGrid;
    protected GCheckBox ChkMinorGrid;
    protected GCheckBox ChkMicroGrid;
    protected GPanelOperand PnlGridPencil;
    protected GLabel LblPreview;
    protected PictureBox PicPreview;

    private bool _isPlacing;
    private bool _areInputsChanged;

    public static new SeqBackdrop Placeholder { get; set; } = new SeqBackdrop();

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowImage { get => ChkImage.Checked; set => ChkImage.Checked = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowAxis { get => ChkAxis.Checked; set => ChkAxis.Checked = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowValues { get => ChkValues.Checked; set => ChkValues.Checked = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowMajorGrid { get => ChkMajorGrid.Checked; set => ChkMajorGrid.Checked = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowMinorGrid { get => ChkMinorGrid.Checked; set => ChkMinorGrid.Checked = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowMicroGrid { get => ChkMicroGrid.Checked; set => ChkMicroGrid.Checked = value; }

    #endregion

    #region Constructors

    public SeqBackdrop()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The six flags say what is drawn besides the colour; new blocks get (false, true, true,
    /// false, false, true): axes with values over the micro grid.
    /// </summary>
    public SeqBackdrop(string name, float scaleFactor, Point location, Control parent, EditModes editMode, bool isTemporary, bool expanded,
        string destinationMark, FlowControl nextFlowControl,
        bool showImage, bool showAxis, bool showValues, bool showMajorGrid, bool showMinorGrid, bool showMicroGrid)
        : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark, nextFlowControl)
    {
        InitializeComponent();
        SetFlags(showImage, showAxis, showValues, showMajorGrid, showMinorGrid, showMicroGrid);
    }

    [JsonConstructor]
    public SeqBackdrop(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, EditModes editMode, bool expanded,
        string destinationMark, string nextFlowControlName,
        bool showImage, bool showAxis, bool showValues, bool showMajorGrid, bool showMinorGrid, bool showMicroGrid)
        : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark, nextFlowControlName)
    {
        InitializeComponent();
        SetFlags(showImage, showAxis, showValues, showMajorGrid, showMinorGrid, showMicroGrid);
    }

    private void SetFlags(bool showImage, bool showAxis, bool showValues, bool showMajorGrid, bool showMinorGrid, bool showMicroGrid)
    {
        ShowImage = showImage;
        ShowAxis = showAxis;
        ShowValues = showValues;
        ShowMajorGrid = showMajorGrid;
        ShowMinorGrid = showMinorGrid;
        ShowMicroGrid = showMicroGrid;
    }

    #endregion

    #region Json

    public override string ToJson()
    {
        return FlowControlJson.Serialize(this,
            (nameof(ShowImage), ShowImage),
            (nameof(ShowAxis), ShowAxis),
            (nameof(ShowValues), ShowValues),
            (nameof(ShowMajorGrid), ShowMajorGrid),
            (nameof(ShowMinorGrid), ShowMinorGrid),
            (nameof(ShowMicroGrid), ShowMicroGrid));
    }

    /// <summary>
    /// The project's own backdrop goes back to the backdrop dialog, which draws it once the
    /// project is loaded.
    /// </summary>
    public static SeqBackdrop FromJson(string jsonString)
    {
        var seqBackdrop = FlowControlJson.Deserialize<SeqBackdrop>(jsonString);
        if (seqBackdrop?.Name == THE_SEQ_BACKDROP_NAME)
            Program.TheFrmStageBackdropChange?.AttachTheSeqBackdrop(seqBackdrop);

        return seqBackdrop;
    }

    public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
    {
        return strJson;
    }

    #endregion

    #region Operands

    /// <summary>
    /// Gives the colour inputs their default colours as colour operands, so the user sees and
    /// changes them. The pencil inputs stay empty: empty, they draw with the default pencils.
    /// </summary>
    public void CreateDefaultOperands()
    {
        CreateDefaultColor(PnlBackColor, DefaultBackColor);
        CreateDefaultColor(PnlValuesColor, DefaultValuesColor);
        RefreshFromInputs();
    }

    private static void CreateDefaultColor(GPanelOperand panel, Color color)
    {
        if (!panel.IsEmpty)
            return;

        if (panel.CreateOperand(typeof(OpnColor)) is OpnColor opnColor)
            opnColor.SelectedColor = color;
    }

    /// <summary>
    /// Shows the operands again: a drag over a flowchart hides what it drags, and the block may
    /// come back to the dialog with an operand still hidden.
    /// </summary>
    public void MakeOperandsVisible()
    {
        foreach (var panel in GPanelOperand.GetPanels(this))
        {
            panel.Visible = Expanded;
            foreach (Control operand in panel.Controls)
            {
                operand.Visible = true;
                operand.BringToFront();
            }

            panel.Fit();
        }
    }

    /// <summary>
    /// The image input follows its source: a mirror whose image was deleted goes, any other shows
    /// the source as it is now.
    /// </summary>
    public void UpdateMirMedImage()
    {
        if (PnlImage.Operand is OpnMirror mirror)
        {
            bool sourceIsGone = mirror.Source == null || mirror.Source.IsDisposed || !SourceControl.SourceControls.Contains(mirror.Source);
            if (sourceIsGone && !(mirror.Source is SrcMedia { IsInternalMedia: true }))
                PnlImage.DeleteOperand();
            else
                mirror.UpdateFromSource();
        }

        RefreshFromInputs();
    }

    #endregion

    #region Execution

    /// <summary>
    /// Paints the backdrop on the stage's backdrop image.
    /// </summary>
    public override async Task<bool> Run(Stage stage)
    {
        try
        {
            if (stage?.BackdropImage == null)
                return false;

            stage.EnsureCanvasSize();
            DrawBackdrop(stage.BackdropImage, stage.Transform, ReadLook(true), stage.GraphicsQuality);
            stage.RequestPaint();

            return await base.Run(stage);
        }
        catch (Exception ex)
        {
            FlowControlLayout.ShowRunError(this, ex);
            return false;
        }
    }

    /// <summary>
    /// The stage's backdrop before any block has drawn one: what a new SeqBackdrop draws.
    /// </summary>
    public static void DrawDefaultBackdrop(Stage stage)
    {
        if (stage?.BackdropImage == null)
            return;

        DrawBackdrop(stage.BackdropImage, stage.Transform, new BackdropLook(), stage.GraphicsQuality);
    }

    /// <summary>
    /// What the inputs ask for; an empty input gives its default. With throwErrors false a wrong
    /// input also gives its default (for the preview), otherwise its OperandException goes up.
    /// </summary>
    private BackdropLook ReadLook(bool throwErrors)
    {
        var look = new BackdropLook
        {
            ShowImage = ShowImage,
            ShowAxis = ShowAxis,
            ShowValues = ShowValues,
            ShowMajorGrid = ShowMajorGrid,
            ShowMinorGrid = ShowMinorGrid,
            ShowMicroGrid = ShowMicroGrid
        };

        look.BackColor = Read(PnlBackColor, panel => panel.GetColor(), look.BackColor, throwErrors);
        look.ValuesColor = Read(PnlValuesColor, panel => panel.GetColor(), look.ValuesColor, throwErrors);
        (look.AxisColor, look.AxisWidth) = Read(PnlAxisPencil, ReadPencil, (look.AxisColor, look.AxisWidth), throwErrors);
        (look.GridColor, look.GridWidth) = Read(PnlGridPencil, ReadPencil, (look.GridColor, look.GridWidth), throwErrors);
        look.Image = ShowImage ? Read(PnlImage, panel => panel.GetValue() as Image, null, throwErrors) : null;

        if (throwErrors && ShowImage && look.Image == null)
            throw new OperandException(MessageStrings.Image_Missing, PnlImage.Operand);

        return look;
    }

    private static T Read<T>(GPanelOperand panel, Func<GPanelOperand, T> read, T defaultValue, bool throwErrors)
    {
        if (panel.IsEmpty)
            return defaultValue;

        try
        {
            return read(panel);
        }
        catch (Exception) when (!throwErrors)
        {
            // The preview draws what it can: a wrong input shows as its default.
            return defaultValue;
        }
    }

    /// <summary>
    /// A pencil gives its colour and thickness; a colour alone keeps the default thickness.
    /// </summary>
    private static (Color, float) ReadPencil(GPanelOperand panel)
    {
        var value = panel.GetValue();
        if (value is Pen pen)
        {
            // The pencil gives a new pen each time, for the reader to dispose.
            using (pen)
                return (pen.Color, pen.Width);
        }

        if (value is Color color)
            return (color, DefaultGridWidth);

        throw new OperandException(MessageStrings.PanelOperand_Operand_IsInvalid, panel.Operand);
    }

    #endregion

    #region Drawing

    /// <summary>
    /// What a backdrop looks like; a new one is the default look.
    /// </summary>
    public class BackdropLook
    {
        public Color BackColor { get; set; } = DefaultBackColor;
        /// <summary>
        /// Not owned: the caller keeps it.
        /// </summary>
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public bool ShowAxis { get; set; } = true;
        public bool ShowValues { get; set; } = true;
        public bool ShowMajorGrid { get; set; }
        public bool ShowMinorGrid { get; set; }
        public bool ShowMicroGrid { get; set; } = true;
        public Color AxisColor { get; set; } = DefaultAxisColor;
        public float AxisWidth { get; set; } = DefaultAxisWidth;
        public Color GridColor { get; set; } = DefaultGridColor;
        public float GridWidth { get; set; } = DefaultGridWidth;
        public Color ValuesColor { get; set; } = DefaultValuesColor;
    }

    /// <summary>
    /// Paints a backdrop on an image whose world-to-pixel mapping is the transform: the stage's
    /// backdrop (scale Stage.DRAWING_SCALE) or a smaller preview, where widths and fonts shrink
    /// in the same proportion.
    /// </summary>
    public static void DrawBackdrop(Image target, DrwTransform transform, BackdropLook look, GraphicsHelper.GraphicsQualities graphicsQuality)
    {
        using var g = Graphics.FromImage(target);
        GraphicsHelper.SetGraphicsQualityForImage(g, graphicsQuality);
        GraphicsHelper.SetGraphicsQualityForText(g, graphicsQuality, true);

        g.Clear(look.BackColor);

        var page = new RectangleF(0, 0, target.Width, target.Height);
        if (look.ShowImage && look.Image != null)
            DrawImageCovering(g, look.Image, page);

        // Canvas pixels to target pixels: 1 on the stage, less on a preview.
        float zoom = transform.DrawingScale / Stage.DRAWING_SCALE;
        var world = transform.WorldBounds;

        // The finer grids first, each skipping the lines a coarser grid drawn over it will draw.
        var coarser = new List<float>();
        if (look.ShowMajorGrid)
            coarser.Add(MAJOR_GRID_STEP);
        if (look.ShowMinorGrid)
            coarser.Add(MINOR_GRID_STEP);
        if (look.ShowMicroGrid)
            DrawGrid(g, transform, world, MICRO_GRID_STEP, coarser, Color.FromArgb(MICRO_GRID_ALPHA * look.GridColor.A / 255, look.GridColor), look.GridWidth * zoom);
        if (look.ShowMinorGrid)
            DrawGrid(g, transform, world, MINOR_GRID_STEP, coarser.Where(x => x > MINOR_GRID_STEP), Color.FromArgb(MINOR_GRID_ALPHA * look.GridColor.A / 255, look.GridColor), look.GridWidth * zoom);
        if (look.ShowMajorGrid)
            DrawGrid(g, transform, world, MAJOR_GRID_STEP, [], Color.FromArgb(MAJOR_GRID_ALPHA * look.GridColor.A / 255, look.GridColor), look.GridWidth * zoom);

        if (look.ShowAxis)
        {
            using var axisPen = CreatePen(look.AxisColor, look.AxisWidth * zoom);
            g.DrawLine(axisPen, transform.TransformPoint(new PointF(world.Left, 0)), transform.TransformPoint(new PointF(world.Right, 0)));
            g.DrawLine(axisPen, transform.TransformPoint(new PointF(0, world.Top)), transform.TransformPoint(new PointF(0, world.Bottom)));
        }

        if (look.ShowValues)
            DrawValues(g, transform, world, look, zoom);
    }

    /// <summary>
    /// The image fills the page keeping its ratio; what does not fit is cut evenly on both sides.
    /// </summary>
    private static void DrawImageCovering(Graphics g, Image image, RectangleF page)
    {
        if (image.Width <= 0 || image.Height <= 0)
            return;

        float zoom = Math.Max(page.Width / image.Width, page.Height / image.Height);
        float width = image.Width * zoom;
        float height = image.Height * zoom;
        g.DrawImage(image, new RectangleF(page.X + (page.Width - width) / 2, page.Y + (page.Height - height) / 2, width, height));
    }

    private static Pen CreatePen(Color color, float width)
    {
        // Width 0 is GDI+'s one-pixel pen; a thinner one would vanish.
        return new Pen(color, Math.Max(width, 0.5f));
    }

    private static void DrawGrid(Graphics g, DrwTransform transform, RectangleF world, float step, IEnumerable<float> coarserSteps, Color color, float width)
    {
        // Lines closer than this would only tint the page (a small preview of a fine grid).
        if (step * transform.DrawingScale < GRID_MIN_SPACING)
            return;

        var skipped = coarserSteps.ToList();
        using var pen = CreatePen(color, width);

        for (int i = (int)Math.Ceiling(world.Left / step); i * step <= world.Right; i++)
        {
            if (!IsOnCoarserGrid(i * step, skipped))
                g.DrawLine(pen, transform.TransformPoint(new PointF(i * step, world.Top)), transform.TransformPoint(new PointF(i * step, world.Bottom)));
        }

        for (int i = (int)Math.Ceiling(world.Top / step); i * step <= world.Bottom; i++)
        {
            if (!IsOnCoarserGrid(i * step, skipped))
                g.DrawLine(pen, transform.TransformPoint(new PointF(world.Left, i * step)), transform.TransformPoint(new PointF(world.Right, i * step)));
        }
    }

    private static bool IsOnCoarserGrid(float value, List<float> coarserSteps)
    {
        foreach (float step in coarserSteps)
        {
            float ratio = value / step;
            if (Math.Abs(ratio - (float)Math.Round(ratio)) < 0.001f)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Numbers along the axes at every major grid line (farther apart when they would crowd),
    /// with a tick on the axis; y values are Cartesian, so upwards is positive.
    /// </summary>
    private static void DrawValues(Graphics g, DrwTransform transform, RectangleF world, BackdropLook look, float zoom)
    {
        float fontHeight = VALUES_FONT_HEIGHT * zoom;
        if (fontHeight < VALUES_MIN_READABLE_HEIGHT)
            return;

        float step = MAJOR_GRID_STEP;
        while (step * transform.DrawingScale < VALUES_MIN_SPACING * zoom)
            step *= 2;

        using var font = new Font("Segoe UI", fontHeight, FontStyle.Regular, GraphicsUnit.Pixel);
        using var brush = new SolidBrush(look.ValuesColor);
        using var tickPen = CreatePen(look.ShowAxis ? look.AxisColor : look.ValuesColor, (look.ShowAxis ? look.AxisWidth : 1f) * zoom);
        float tick = 4f * zoom;
        float gap = 2f * zoom;
        var origin = transform.TransformPoint(PointF.Empty);

        for (int i = (int)Math.Ceiling(world.Left / step); i * step <= world.Right; i++)
        {
            if (i == 0)
                continue;

            var point = transform.TransformPoint(new PointF(i * step, 0));
            g.DrawLine(tickPen, point.X, point.Y - tick, point.X, point.Y + tick);
            string text = FormatValue(i * step);
            var size = g.MeasureString(text, font);
            g.DrawString(text, font, brush, point.X - size.Width / 2, point.Y + tick + gap);
        }

        for (int i = (int)Math.Ceiling(world.Top / step); i * step <= world.Bottom; i++)
        {
            if (i == 0)
                continue;

            var point = transform.TransformPoint(new PointF(0, i * step));
            g.DrawLine(tickPen, point.X - tick, point.Y, point.X + tick, point.Y);
            // World y grows downwards; the value shown is the Cartesian one.
            string text = FormatValue(-i * step);
            var size = g.MeasureString(text, font);
            g.DrawString(text, font, brush, point.X - tick - gap - size.Width, point.Y - size.Height / 2);
        }

        var zeroSize = g.MeasureString("0", font);
        g.DrawString("0", font, brush, origin.X - gap - zeroSize.Width, origin.Y + gap);
    }

    private static string FormatValue(float value) => value.ToString("0.##", Operand.ValuesCulture);

    /// <summary>
    /// Draws the block's backdrop, small, in its preview.
    /// </summary>
    private void UpdatePreview()
    {
        if (!_isReadyToUse || PicPreview.Width <= 0 || PicPreview.Height <= 0)
            return;

        var canvasSize = Stage.GetCanvasSize();
        var transform = new DrwTransform();
        transform.UpdateTransform(Stage.DRAWING_SCALE * PicPreview.Width / canvasSize.Width, PicPreview.Size);

        var preview = new Bitmap(PicPreview.Width, PicPreview.Height);
        DrawBackdrop(preview, transform, ReadLook(false), SettingsHelper.Stage_GraphicsQuality);

        var previous = PicPreview.Image;
        PicPreview.Image = preview;
        previous?.Dispose();
    }

    #endregion

    #region Events

    private void Chk_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isReadyToUse)
            return;

        HasErrors = CheckHasErrors();
        UpdatePreview();
        Project.SetEditing();
    }

    /// <summary>
    /// An operand joins its input while it is still being built, so the block looks at its inputs
    /// once the operand is complete: at the next message, or when its handle is made.
    /// </summary>
    private void PnlOperand_ControlAddedOrRemoved(object sender, ControlEventArgs e)
    {
        if (!_isReadyToUse)
            return;

        _areInputsChanged = true;
        if (IsHandleCreated)
            BeginInvoke(new Action(RefreshFromInputs));
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);

        if (_areInputsChanged)
            BeginInvoke(new Action(RefreshFromInputs));
    }

    public override void InputChanged() => RefreshFromInputs();

    private void RefreshFromInputs()
    {
        if (IsDisposed || !_isReadyToUse)
            return;

        _areInputsChanged = false;
        HasErrors = CheckHasErrors();
        UpdatePreview();
    }

    #endregion

    #region State

    /// <summary>
    /// Every input may stay empty; the image must be there when it is to be shown.
    /// </summary>
    public override bool CheckHasErrors(bool showMessage = false)
    {
        if (FlowControlLayout.CheckInputsHaveErrors(showMessage, [.. GPanelOperand.GetPanels(this).Select(x => (x, (string)null))]))
            return true;

        if (ShowImage && PnlImage.IsEmpty)
        {
            if (showMessage)
                GeneralHelper.AlertMessage(MessageStrings.Image_Missing);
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

    /// <summary>
    /// In the backdrop dialog the block is not part of a flow: its flow buttons are hidden.
    /// </summary>
    public override void DoEditMode()
    {
        base.DoEditMode();

        bool isInFlow = Parent is not GPanelSeqBackdrop;
        BtnNextFlow.Visible = isInFlow;
        BtnMark.Visible = isInFlow;
        BtnStop.Visible = isInFlow;
        BtnExpandCollapse.Visible = isInFlow;

        if (_isReadyToUse)
            DoResize();
    }

    public override void DoVisuals(bool silent = false)
    {
        base.DoVisuals(silent);

        FlowControlLayout.SetupInputs(this, _scaleFactor);

        ClientSize = CurrentMinimumSize.ToSize();
    }

    /// <summary>
    /// Right of the picture: the inputs in rows, names in a column and inputs lined up after it;
    /// then the preview.
    /// </summary>
    public override void DoResize()
    {
        if (!_isReadyToUse || _isPlacing)
            return;

        _isPlacing = true;
        try
        {
            PlaceContent();
            base.DoResize();
        }
        finally
        {
            _isPlacing = false;
        }
    }

    private void PlaceContent()
    {
        int spc = Spc;
        int left = FlowControlLayout.GetInputsOrigin(spc, BtnMark, PicControl).X;
        var names = new Control[] { LblBackColor, ChkImage, ChkAxis, ChkValues, ChkMajorGrid, ChkMinorGrid, ChkMicroGrid };
        int inputLeft = left + names.Max(x => FlowControlLayout.GetLayoutSize(x).Width) + spc;

        int top = spc;
        top = FlowControlLayout.PlaceRow(top, (LblBackColor, left), (PnlBackColor, inputLeft)) + spc;
        top = FlowControlLayout.PlaceRow(top, (ChkImage, left), (PnlImage, inputLeft)) + spc;
        top = FlowControlLayout.PlaceRow(top, (LblCartesianPlane, left)) + spc;
        top = FlowControlLayout.PlaceRow(top, (ChkAxis, left), (PnlAxisPencil, inputLeft)) + spc;
        top = FlowControlLayout.PlaceRow(top, (ChkValues, left), (PnlValuesColor, inputLeft)) + spc;

        // The three grids share one pencil, beside them.
        int gridsTop = top;
        ChkMajorGrid.Location = new Point(left, gridsTop);
        ChkMinorGrid.Location = new Point(left, ChkMajorGrid.Bottom);
        ChkMicroGrid.Location = new Point(left, ChkMinorGrid.Bottom);
        PnlGridPencil.Location = new Point(inputLeft, Math.Max(gridsTop, gridsTop + (ChkMicroGrid.Bottom - gridsTop - PnlGridPencil.Height) / 2));

        int inputsRight = new Control[] { PnlBackColor, PnlImage, PnlAxisPencil, PnlValuesColor, PnlGridPencil, LblCartesianPlane }.Max(x => x.Right);
        int previewLeft = inputsRight + spc * 2;
        var canvasSize = Stage.GetCanvasSize();
        int previewWidth = (int)(PREVIEW_UNSCALED_WIDTH * _scaleFactor);
        var previewSize = new Size(previewWidth, Math.Max(1, previewWidth * canvasSize.Height / canvasSize.Width));
        FlowControlLayout.PlaceLabel(LblPreview, new Point(previewLeft, spc));
        PicPreview.Location = new Point(previewLeft, LblPreview.Bottom + spc / 2);
        if (PicPreview.Size != previewSize)
        {
            PicPreview.Size = previewSize;
            UpdatePreview();
        }
        else if (PicPreview.Image == null)
        {
            UpdatePreview();
        }
    }

    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            var preview = PicPreview?.Image;
            if (PicPreview != null)
                PicPreview.Image = null;
            preview?.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        LblBackColor = FlowControlLayout.CreateLabel("LblBackColor");
        PnlBackColor = FlowControlLayout.CreateOperandPanel("PnlBackColor");
        ChkImage = new GCheckBox { Name = "ChkImage" };
        PnlImage = FlowControlLayout.CreateOperandPanel("PnlImage");
        LblCartesianPlane = FlowControlLayout.CreateLabel("LblCartesianPlane");
        ChkAxis = new GCheckBox { Name = "ChkAxis" };
        PnlAxisPencil = FlowControlLayout.CreateOperandPanel("PnlAxisPencil");
        ChkValues = new GCheckBox { Name = "ChkValues" };
        PnlValuesColor = FlowControlLayout.CreateOperandPanel("PnlValuesColor");
        ChkMajorGrid = new GCheckBox { Name = "ChkMajorGrid" };
        ChkMinorGrid = new GCheckBox { Name = "ChkMinorGrid" };
        ChkMicroGrid = new GCheckBox { Name = "ChkMicroGrid" };
        PnlGridPencil = FlowControlLayout.CreateOperandPanel("PnlGridPencil");
        LblPreview = FlowControlLayout.CreateLabel("LblPreview");
        PicPreview = new PictureBox { Name = "PicPreview", BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Normal, TabStop = false };
        SuspendLayout();

        // The texts come from the resources (Localize).

        // Every input may stay empty (the default colour or pencil is drawn).
        PnlBackColor.AcceptedTypes = [typeof(OpnColor)];
        PnlValuesColor.AcceptedTypes = [typeof(OpnColor)];
        PnlAxisPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlGridPencil.AcceptedTypes = [typeof(MirPencil)];
        PnlImage.AcceptedTypes = [typeof(MirMedImage)];
        foreach (var panel in new[] { PnlBackColor, PnlImage, PnlAxisPencil, PnlValuesColor, PnlGridPencil })
        {
            panel.IsOptional = true;
            panel.ControlAdded += PnlOperand_ControlAddedOrRemoved;
            panel.ControlRemoved += PnlOperand_ControlAddedOrRemoved;
        }

        foreach (var checkBox in new[] { ChkImage, ChkAxis, ChkValues, ChkMajorGrid, ChkMinorGrid, ChkMicroGrid })
            checkBox.CheckedChanged += Chk_CheckedChanged;

        Controls.Add(LblBackColor);
        Controls.Add(PnlBackColor);
        Controls.Add(ChkImage);
        Controls.Add(PnlImage);
        Controls.Add(LblCartesianPlane);
        Controls.Add(ChkAxis);
        Controls.Add(PnlAxisPencil);
        Controls.Add(ChkValues);
        Controls.Add(PnlValuesColor);
        Controls.Add(ChkMajorGrid);
        Controls.Add(ChkMinorGrid);
        Controls.Add(ChkMicroGrid);
        Controls.Add(PnlGridPencil);
        Controls.Add(LblPreview);
        Controls.Add(PicPreview);
        ResumeLayout(false);
    }

    #endregion
}
