using System.ComponentModel;
using System.Drawing.Imaging;
using GenIA.Helpers;
using GenIA.Icons;
using GenLib;

namespace GenIA;

/// <summary>
/// The stage: a tool strip (settings and backdrop buttons) over a drawing surface that shows the
/// canvas of the project, scaled to fit while keeping its ratio. The canvas is the backdrop image
/// (drawn by SeqBackdrop and the geometry blocks) with the actors (avatars and objects) on top.
/// </summary>
/// <remarks>
/// Three kinds of coordinates meet here:
/// <list type="bullet">
/// <item><description>Cartesian: what users type and blocks work with. The origin is the centre of
/// the canvas, x grows to the right, y grows upwards, and one unit is DRAWING_SCALE canvas pixels,
/// so the default 1280x720 canvas spans x -64..64 and y -36..36. Actor positions are
/// Cartesian.</description></item>
/// <item><description>World: Cartesian with y negated, i.e. y grows downwards. It is what
/// DrwTransform maps to the canvas (it does not flip y) and what DrwPoint, DrwLine, DrwRectangle
/// and DrwEllipse expect; CartesianToWorld converts.</description></item>
/// <item><description>Canvas: pixels of BackdropImage, origin at its top-left corner. Transform
/// maps world to canvas.</description></item>
/// </list>
/// With DRAWING_SCALE 10 the pen formula of DrwGeometry (width × 0.01 × scale, drawn at scale)
/// gives a line as many canvas pixels wide as the pen's width, so a pencil of thickness 2 draws
/// two pixels.
/// </remarks>
public class Stage : UserControl
{
    #region Constants

    /// <summary>
    /// Canvas pixels per Cartesian unit.
    /// </summary>
    public const float DRAWING_SCALE = 10f;

    /// <summary>
    /// The fastest the timer can tick; used when the settings ask for unlimited frames.
    /// </summary>
    private const int UNLIMITED_FPS_INTERVAL = 1;

    private static readonly Color LetterboxColor = Color.FromArgb(64, 64, 64);

    #endregion

    #region Fields

    private IContainer components;
    private ToolStrip StpStage;
    private ToolStripLabel StpLblStage;
    private ToolStripButton StpBtnStageSettings;
    private ToolStripButton StpBtnStageBackdrop;
    private StageCanvas PnlCanvas;
    private System.Windows.Forms.Timer TmrPaint;

    /// <summary>
    /// Back to front: the first actor is drawn first, the last one on top.
    /// </summary>
    private readonly List<StageActor> _actors = [];
    private readonly HashSet<Keys> _pressedKeys = [];
    private Bitmap _backdropImage;
    private bool _isPaintRequested;
    private int _fps;
    private GraphicsHelper.GraphicsQualities _graphicsQuality = GraphicsHelper.GraphicsQualities.Medium;

    #endregion

    #region Properties and events

    /// <summary>
    /// A click on an actor shown on any stage; static so that the subscribers (the click blocks)
    /// outlive the stage, which each new workspace replaces.
    /// </summary>
    public static event Action<SrcActor> ActorClicked;

    /// <summary>
    /// The flowchart whose run is using the stage (set by a block's Run button and by the
    /// flowchart runner), or null.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SrcFlowchart RunningFlowchart { get; set; }

    /// <summary>
    /// Maps world coordinates to canvas pixels (see the class remarks); kept in step with the
    /// canvas size by DoVisuals and DoResize.
    /// </summary>
    public DrwTransform Transform { get; } = new();

    /// <summary>
    /// The backdrop, a bitmap of the canvas size. SeqBackdrop paints it and the drawing blocks
    /// draw on it (DrawGeometry or DrwGeometry.GetGeometryImage with Transform); call
    /// RequestPaint or ForcePaint after drawing on it directly.
    /// </summary>
    public Image BackdropImage => _backdropImage;

    /// <summary>
    /// The canvas size in use, in pixels.
    /// </summary>
    public Size CanvasSize => _backdropImage?.Size ?? GetCanvasSize();

    /// <summary>
    /// The visible part of the Cartesian plane.
    /// </summary>
    public RectangleF CartesianBounds
    {
        get
        {
            var world = Transform.WorldBounds;
            return new RectangleF(world.Left, -world.Bottom, world.Width, world.Height);
        }
    }

    /// <summary>
    /// The actors, back to front.
    /// </summary>
    public IReadOnlyList<StageActor> Actors => _actors;

    /// <summary>
    /// The keys held down now, as ManageKeypress received them.
    /// </summary>
    public IReadOnlyCollection<Keys> PressedKeys => _pressedKeys.ToList();

    /// <summary>
    /// The quality the stage draws with (SettingsHelper.Stage_GraphicsQuality when last applied).
    /// </summary>
    public GraphicsHelper.GraphicsQualities GraphicsQuality => _graphicsQuality;

    /// <summary>
    /// The control the canvas is shown on; balloons and other overlays go on it.
    /// </summary>
    public Control DrawingSurface => PnlCanvas;

    #endregion

    #region Constructor and disposal

    public Stage()
    {
        InitializeComponent();

        Dock = DockStyle.Fill;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            TmrPaint.Stop();
            components?.Dispose();
            _actors.Clear();
            _backdropImage?.Dispose();
            _backdropImage = null;
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Visuals

    /// <summary>
    /// Builds the stage: icons and texts, the drawing settings, the canvas (a default backdrop
    /// until a SeqBackdrop draws) and the actors of the project.
    /// </summary>
    public void DoVisuals()
    {
        BackColor = LetterboxColor;
        StpLblStage.Image = SmallIcons.Stage;
        StpBtnStageSettings.Image = SmallIcons.Settings;
        StpBtnStageBackdrop.Image = SmallIcons.Backdrop;

        Localize();
        ApplySettings();
        PrepareCanvas();
        RebuildActors();
        RequestPaint();
    }

    /// <summary>
    /// Lays the stage out again after a change of language or of the project's canvas size. A new
    /// canvas size gets a new backdrop image, which the project's SeqBackdrop draws again.
    /// </summary>
    public void DoResize()
    {
        Localize();

        if (PrepareCanvas())
            Program.TheFrmStageBackdropChange?.DrawTheSeqBackdrop();

        RequestPaint();
    }

    public void Localize()
    {
        LocalizationHelper.Localize(nameof(Stage), this);
    }

    /// <summary>
    /// Reads the frame rate and the quality from the settings. With a positive rate the timer
    /// repaints at most that often; otherwise every request repaints at once.
    /// </summary>
    public void ApplySettings()
    {
        _graphicsQuality = SettingsHelper.Stage_GraphicsQuality;
        _fps = SettingsHelper.Stage_Fps;

        TmrPaint.Interval = _fps > 0 ? Math.Max(1, 1000 / _fps) : UNLIMITED_FPS_INTERVAL;
        TmrPaint.Enabled = _fps > 0;
    }

    /// <summary>
    /// The canvas size of the current project, or the default one.
    /// </summary>
    public static Size GetCanvasSize()
    {
        var size = Program.TheFrmMain?.CurrentProject?.CanvasSize?.ToSize() ?? Project.DEFAULT_CANVAS_SIZE.ToSize();
        if (size.Width <= 0 || size.Height <= 0)
            size = Project.DEFAULT_CANVAS_SIZE.ToSize();

        return size;
    }

    /// <summary>
    /// Makes the backdrop image and the transform follow the canvas size of the current project
    /// (a project opened after the stage was made may have another one). Returns true when they
    /// changed; the new image then holds the default backdrop. Blocks that draw the whole
    /// backdrop call it first.
    /// </summary>
    public bool EnsureCanvasSize() => PrepareCanvas();

    private bool PrepareCanvas()
    {
        var size = GetCanvasSize();
        if (_backdropImage != null && _backdropImage.Size == size)
            return false;

        var previous = _backdropImage;
        _backdropImage = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
        previous?.Dispose();

        Transform.UpdateTransform(DRAWING_SCALE, size);
        SeqBackdrop.DrawDefaultBackdrop(this);

        return true;
    }

    #endregion

    #region Painting

    /// <summary>
    /// Asks for a repaint: at the next frame of the timer, or at once with unlimited frames.
    /// Safe from any thread.
    /// </summary>
    public void RequestPaint()
    {
        if (IsDisposed)
            return;

        if (InvokeRequired)
        {
            BeginInvoke(new Action(RequestPaint));
            return;
        }

        if (_fps > 0)
            _isPaintRequested = true;
        else
            PnlCanvas.Invalidate();
    }

    /// <summary>
    /// Repaints now, whatever the frame rate.
    /// </summary>
    public void ForcePaint()
    {
        if (IsDisposed)
            return;

        if (InvokeRequired)
        {
            Invoke(new Action(ForcePaint));
            return;
        }

        _isPaintRequested = false;
        PnlCanvas.Invalidate();
        PnlCanvas.Update();
    }

    private void TmrPaint_Tick(object sender, EventArgs e)
    {
        if (!_isPaintRequested)
            return;

        _isPaintRequested = false;
        PnlCanvas.Invalidate();
    }

    /// <summary>
    /// Where the canvas goes on the drawing surface: as large as fits, centred, with the canvas
    /// ratio.
    /// </summary>
    public Rectangle GetCanvasRectangle()
    {
        var canvas = CanvasSize;
        var area = PnlCanvas.ClientSize;
        if (area.Width <= 0 || area.Height <= 0)
            return Rectangle.Empty;

        float zoom = Math.Min(area.Width / (float)canvas.Width, area.Height / (float)canvas.Height);
        int width = Math.Max(1, (int)(canvas.Width * zoom));
        int height = Math.Max(1, (int)(canvas.Height * zoom));

        return new Rectangle((area.Width - width) / 2, (area.Height - height) / 2, width, height);
    }

    private void PnlCanvas_Paint(object sender, PaintEventArgs e)
    {
        var g = e.Graphics;
        g.Clear(LetterboxColor);

        var rectangle = GetCanvasRectangle();
        if (rectangle.IsEmpty || _backdropImage == null)
            return;

        // The project's canvas changed behind the stage's back (a project was opened): the stage
        // follows it once this paint is over.
        if (_backdropImage.Size != GetCanvasSize())
            BeginInvoke(new Action(DoResize));

        GraphicsHelper.SetGraphicsQualityForImage(g, _graphicsQuality);
        g.DrawImage(_backdropImage, rectangle);

        // The actors are drawn in canvas pixels, scaled like the backdrop.
        var state = g.Save();
        g.SetClip(rectangle);
        g.TranslateTransform(rectangle.X, rectangle.Y);
        float zoom = rectangle.Width / (float)_backdropImage.Width;
        g.ScaleTransform(zoom, zoom);

        foreach (var actor in _actors)
            actor.Draw(g);

        g.Restore(state);
    }

    private void PnlCanvas_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
            return;

        var srcActor = GetActorAt(e.Location);
        if (srcActor != null)
            ActorClicked?.Invoke(srcActor);
    }

    #endregion

    #region Coordinates

    public static PointF CartesianToWorld(PointF point) => new(point.X, -point.Y);

    public static PointF WorldToCartesian(PointF point) => new(point.X, -point.Y);

    public PointF CartesianToCanvas(PointF point) => Transform.TransformPoint(CartesianToWorld(point));

    public PointF CanvasToCartesian(PointF point) => WorldToCartesian(Transform.InverseTransformPoint(point));

    /// <summary>
    /// From the drawing surface's client coordinates to canvas pixels.
    /// </summary>
    public PointF ControlToCanvas(Point point)
    {
        var rectangle = GetCanvasRectangle();
        if (rectangle.IsEmpty)
            return PointF.Empty;

        float zoom = rectangle.Width / (float)CanvasSize.Width;
        return new PointF((point.X - rectangle.X) / zoom, (point.Y - rectangle.Y) / zoom);
    }

    /// <summary>
    /// From canvas pixels to the drawing surface's client coordinates.
    /// </summary>
    public Point CanvasToControl(PointF point)
    {
        var rectangle = GetCanvasRectangle();
        float zoom = rectangle.IsEmpty ? 0f : rectangle.Width / (float)CanvasSize.Width;
        return new Point((int)Math.Round(rectangle.X + point.X * zoom), (int)Math.Round(rectangle.Y + point.Y * zoom));
    }

    /// <summary>
    /// Where a Cartesian point is on the screen (for balloons and windows placed by the stage).
    /// </summary>
    public Point CartesianToScreen(PointF point) => PnlCanvas.PointToScreen(CanvasToControl(CartesianToCanvas(point)));

    #endregion

    #region Backdrop

    /// <summary>
    /// Paints the whole backdrop with one colour.
    /// </summary>
    public void ClearBackdrop(Color color)
    {
        if (_backdropImage == null)
            return;

        using (var g = Graphics.FromImage(_backdropImage))
            g.Clear(color);

        RequestPaint();
    }

    /// <summary>
    /// Draws a point, line, rectangle or ellipse (world coordinates) on the backdrop.
    /// </summary>
    public void DrawGeometry(DrwGeometry drwGeometry)
    {
        if (_backdropImage == null || drwGeometry == null)
            return;

        DrwGeometry.GetGeometryImage(_backdropImage, Transform, drwGeometry, _graphicsQuality);
        RequestPaint();
    }

    #endregion

    #region Actors

    public StageActor FindActor(SrcActor srcActor)
    {
        return _actors.Find(x => x.SrcActor == srcActor);
    }

    /// <summary>
    /// Brings the stage in step with one actor: adds it when it has just been registered, drops it
    /// when it has left its registry (deleted) and reorders the layers. Called by
    /// SrcActor.UpdateStage whenever something shown changes.
    /// </summary>
    public void UpdateActor(SrcActor srcActor)
    {
        if (srcActor == null || IsDisposed)
            return;

        var actor = FindActor(srcActor);
        bool belongsOnStage = !srcActor.IsDisposed && IsRegistered(srcActor);

        if (belongsOnStage && actor == null)
        {
            actor = CreateActor(srcActor);
            if (actor != null)
                _actors.Add(actor);
        }
        else if (!belongsOnStage && actor != null)
        {
            _actors.Remove(actor);
        }

        SortActors();
        RequestPaint();
    }

    /// <summary>
    /// The front-most shown actor at a point of the drawing surface, or null.
    /// </summary>
    public SrcActor GetActorAt(Point controlPoint)
    {
        var canvasPoint = ControlToCanvas(controlPoint);
        for (int i = _actors.Count - 1; i >= 0; i--)
        {
            if (_actors[i].HitTest(canvasPoint))
                return _actors[i].SrcActor;
        }

        return null;
    }

    /// <summary>
    /// Where an actor is drawn, in the drawing surface's client coordinates; empty when hidden.
    /// </summary>
    public Rectangle GetActorControlBounds(SrcActor srcActor)
    {
        var actor = FindActor(srcActor);
        if (actor == null || !actor.IsShown)
            return Rectangle.Empty;

        var bounds = actor.GetCanvasBounds();
        var topLeft = CanvasToControl(bounds.Location);
        var bottomRight = CanvasToControl(new PointF(bounds.Right, bounds.Bottom));
        return Rectangle.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
    }

    private void RebuildActors()
    {
        _actors.Clear();
        foreach (SrcActor srcActor in SrcActAvatar.SrcActAvatars.Cast<SrcActor>().Concat(SrcActObject.SrcActObjects))
        {
            var actor = CreateActor(srcActor);
            if (actor != null)
                _actors.Add(actor);
        }

        SortActors();
    }

    private StageActor CreateActor(SrcActor srcActor)
    {
        return srcActor switch
        {
            SrcActAvatar srcActAvatar => new StgActAvatar(srcActAvatar, this),
            SrcActObject srcActObject => new StgActObject(srcActObject, this),
            _ => null
        };
    }

    private static bool IsRegistered(SrcActor srcActor)
    {
        return srcActor switch
        {
            SrcActAvatar srcActAvatar => SrcActAvatar.SrcActAvatars.Contains(srcActAvatar),
            SrcActObject srcActObject => SrcActObject.SrcActObjects.Contains(srcActObject),
            _ => false
        };
    }

    /// <summary>
    /// Layer 0 is the front: higher layers are drawn first. The sort is stable, so actors on the
    /// same layer keep the order they came in.
    /// </summary>
    private void SortActors()
    {
        var sorted = _actors.OrderByDescending(x => x.Layer).ToList();
        _actors.Clear();
        _actors.AddRange(sorted);
    }

    #endregion

    #region Keys

    /// <summary>
    /// Keeps the set of keys held down, for the blocks to read with IsKeyPressed.
    /// </summary>
    public void ManageKeypress(Keys key, bool pressed)
    {
        if (pressed)
            _pressedKeys.Add(key);
        else
            _pressedKeys.Remove(key);
    }

    public bool IsKeyPressed(Keys key) => _pressedKeys.Contains(key);

    #endregion

    #region Tool strip

    private void StpBtnStageSettings_Click(object sender, EventArgs e)
    {
        using (var frmStageSettings = new FrmStageSettings(this))
        {
            frmStageSettings.StartPosition = FormStartPosition.CenterParent;
            frmStageSettings.ShowDialog(FindForm());
        }

        ApplySettings();
        ForcePaint();
    }

    /// <summary>
    /// Shows the backdrop dialog under the button; closing it draws the new backdrop.
    /// </summary>
    private void StpBtnStageBackdrop_Click(object sender, EventArgs e)
    {
        var frmBackdrop = Program.TheFrmStageBackdropChange;
        if (frmBackdrop == null || frmBackdrop.IsDisposed)
            return;

        if (frmBackdrop.Visible)
        {
            frmBackdrop.Activate();
            return;
        }

        var buttonBounds = StpBtnStageBackdrop.Bounds;
        var location = StpStage.PointToScreen(new Point(buttonBounds.Left, buttonBounds.Bottom));
        var workingArea = Screen.FromControl(this).WorkingArea;
        location.X = Math.Max(workingArea.Left, Math.Min(location.X, workingArea.Right - frmBackdrop.Width));
        frmBackdrop.Location = location;

        var owner = FindForm();
        if (owner != null && frmBackdrop.Owner != owner)
            frmBackdrop.Owner = owner;

        frmBackdrop.Show();
    }

    #endregion

    #region Designer

    private void InitializeComponent()
    {
        components = new Container();
        StpStage = new ToolStrip();
        StpLblStage = new ToolStripLabel();
        StpBtnStageSettings = new ToolStripButton();
        StpBtnStageBackdrop = new ToolStripButton();
        PnlCanvas = new StageCanvas();
        TmrPaint = new System.Windows.Forms.Timer(components);
        StpStage.SuspendLayout();
        SuspendLayout();
        // 
        // StpStage
        // 
        StpStage.GripStyle = ToolStripGripStyle.Hidden;
        StpStage.Items.AddRange(new ToolStripItem[] { StpLblStage, StpBtnStageSettings, StpBtnStageBackdrop });
        StpStage.Name = "StpStage";
        StpStage.Dock = DockStyle.Top;
        StpStage.TabIndex = 0;
        // 
        // StpLblStage
        // 
        StpLblStage.Name = "StpLblStage";
        StpLblStage.Text = "Stage";
        StpLblStage.ImageAlign = ContentAlignment.MiddleLeft;
        // 
        // StpBtnStageSettings
        // 
        StpBtnStageSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnStageSettings.Name = "StpBtnStageSettings";
        StpBtnStageSettings.Click += StpBtnStageSettings_Click;
        // 
        // StpBtnStageBackdrop
        // 
        StpBtnStageBackdrop.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnStageBackdrop.Name = "StpBtnStageBackdrop";
        StpBtnStageBackdrop.Click += StpBtnStageBackdrop_Click;
        // 
        // PnlCanvas
        // 
        PnlCanvas.Dock = DockStyle.Fill;
        PnlCanvas.Name = "PnlCanvas";
        PnlCanvas.TabIndex = 1;
        PnlCanvas.Paint += PnlCanvas_Paint;
        PnlCanvas.MouseClick += PnlCanvas_MouseClick;
        // 
        // TmrPaint
        // 
        TmrPaint.Tick += TmrPaint_Tick;
        // 
        // Stage
        // 
        AutoScaleMode = AutoScaleMode.None;
        // The fill-docked canvas is added first so that the top-docked tool strip takes its band
        // before the canvas fills the rest.
        Controls.Add(PnlCanvas);
        Controls.Add(StpStage);
        Name = "Stage";
        Size = new Size(480, 300);
        StpStage.ResumeLayout(false);
        StpStage.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// A double-buffered surface that paints only through the Paint event, so repainting at many
    /// frames per second does not flicker.
    /// </summary>
    private class StageCanvas : Panel
    {
        public StageCanvas()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }

    #endregion
}
