using GenIA;

namespace GenLib;

/// <summary>
/// An actor as the stage shows it: the stage picture of its source (SrcActor.StgImage) centred on
/// the source's Cartesian position, when the source is visible. The picture already carries the
/// actor's scale and rotation (SrcActor.UpdateStgImage bakes them in), so it is drawn as it is.
/// The stage keeps its actors ordered by layer and draws them one after the other.
/// </summary>
public class StageActor
{
    public SrcActor SrcActor { get; }

    public Stage Stage { get; }

    public float Layer => SrcActor.StgLayer;

    public bool IsShown => SrcActor.StgVisible && !SrcActor.IsDisposed && SrcActor.StgImage != null;

    public StageActor(SrcActor srcActor, Stage stage)
    {
        SrcActor = srcActor ?? throw new ArgumentNullException(nameof(srcActor));
        Stage = stage;
    }

    /// <summary>
    /// Where the picture goes, in canvas pixels.
    /// </summary>
    public RectangleF GetCanvasBounds()
    {
        var image = SrcActor.StgImage;
        if (image == null || Stage == null)
            return RectangleF.Empty;

        var position = SrcActor.StgPosition;
        var centre = Stage.CartesianToCanvas(new PointF(position.X, position.Y));
        return new RectangleF(centre.X - image.Width / 2f, centre.Y - image.Height / 2f, image.Width, image.Height);
    }

    /// <summary>
    /// Draws the actor on a graphics that works in canvas pixels.
    /// </summary>
    public virtual void Draw(Graphics graphics)
    {
        if (!IsShown)
            return;

        try
        {
            graphics.DrawImage(SrcActor.StgImage, GetCanvasBounds());
        }
        catch (ArgumentException)
        {
            // The picture was replaced (and the old one disposed) between the check and the
            // drawing; the repaint that the replacement asks for shows the new one.
        }
    }

    /// <summary>
    /// True when the canvas point falls on a non-transparent pixel of the shown picture.
    /// </summary>
    public virtual bool HitTest(PointF canvasPoint)
    {
        if (!IsShown)
            return false;

        var bounds = GetCanvasBounds();
        if (!bounds.Contains(canvasPoint))
            return false;

        if (SrcActor.StgImage is not Bitmap bitmap)
            return true;

        int x = Math.Min(bitmap.Width - 1, Math.Max(0, (int)(canvasPoint.X - bounds.X)));
        int y = Math.Min(bitmap.Height - 1, Math.Max(0, (int)(canvasPoint.Y - bounds.Y)));
        return bitmap.GetPixel(x, y).A > 0;
    }
}
