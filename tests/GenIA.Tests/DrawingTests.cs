/*
 * Checks how DrwTransform maps world coordinates to page pixels and how shapes render through it.
 * UpdateTransform sets a scale and page size with the world origin at the page centre. The shape
 * constructors turn their points into a GDI corner and size. GetGeometryImage draws one shape
 * through the transform onto a transparent 32-bit bitmap, and the tests read single pixels back.
 */
using System.Drawing.Imaging;
using GenIA;
using GenIA.Helpers;

namespace GenIA.Tests;

public class DrawingTests
{
    private static DrwTransform Transform(float scale, float width, float height)
    {
        var transform = new DrwTransform();
        transform.UpdateTransform(scale, new SizeF(width, height));
        return transform;
    }

    [Fact]
    public void WorldMapsToPageWithOriginInTheCentre()
    {
        var transform = Transform(2, 800, 600);

        // The page centre is (400, 300), so x = 400 + 2 × 10 = 420 and y = 300 + 2 × (-5) = 290:
        // world y runs the same way as page y.
        Assert.Equal(new PointF(420, 290), transform.TransformPoint(new PointF(10, -5)));
        Assert.Equal(new PointF(10, -5), transform.InverseTransformPoint(new PointF(420, 290)));
        // The world bounds are the page divided by the scale, 400 by 300, centred on the origin.
        Assert.Equal(new RectangleF(-200, -150, 400, 300), transform.WorldBounds);
    }

    [Fact]
    public void RectangleAndEllipseGiveGdiUpperLeftCorner()
    {
        var rectangle = new DrwRectangle(null, new PointF(2, 5), new SizeF(4, 3));
        var ellipse = new DrwEllipse(null, new PointF(5, 5), new SizeF(2, 3));

        // The rectangle's corner is the given point less the height: (2, 5 - 3).
        Assert.Equal(new PointF(2, 2), rectangle.Location);
        Assert.Equal(new SizeF(4, 3), rectangle.Size);
        // The ellipse is given by its centre and radii: the corner is (5 - 2, 5 - 3) and the size
        // is twice the radii.
        Assert.Equal(new PointF(3, 2), ellipse.Location);
        Assert.Equal(new SizeF(4, 6), ellipse.Size);
    }

    public static IEnumerable<object[]> Geometries()
    {
        var pen = new Pen(Color.Red, 10);
        // Scale 10 on a 200x200 page: world (x, y) is page (100 + 10x, 100 + 10y); pen width 10 is 1 world unit, 10 px.
        yield return new object[] { new DrwPoint(pen, new PointF(2, 3)), new Point(120, 130), new Point(150, 150) };
        yield return new object[] { new DrwLine(pen, new PointF(-5, 0), new PointF(5, 0)), new Point(100, 100), new Point(100, 150) };
        // Only the outline is drawn: the right edge at world x 5 is page x 150, while the centre
        // stays clear.
        yield return new object[] { new DrwRectangle(pen, new PointF(-5, 5), new SizeF(10, 10)), new Point(150, 100), new Point(100, 100) };
        // A circle of radius 50 px around the page centre: its top at y 50 is painted.
        yield return new object[] { new DrwEllipse(pen, new PointF(0, 0), new SizeF(5, 5)), new Point(100, 50), new Point(100, 100) };
    }

    [Theory]
    [MemberData(nameof(Geometries))]
    public void GeometryImageDrawsWithThePenInWorldCoordinates(DrwGeometry geometry, Point painted, Point untouched)
    {
        var image = new Bitmap(200, 200, PixelFormat.Format32bppArgb);

        var result = (Bitmap)DrwGeometry.GetGeometryImage(image, Transform(10, 200, 200), geometry, GraphicsHelper.GraphicsQualities.None);

        Assert.Same(image, result);
        Assert.Equal(Color.Red.ToArgb(), result.GetPixel(painted.X, painted.Y).ToArgb());
        // A new Format32bppArgb bitmap is fully transparent, so alpha 0 means nothing was drawn
        // there.
        Assert.Equal(0, result.GetPixel(untouched.X, untouched.Y).A);
    }

    [Fact]
    public void GeometryWithoutPenDrawsThinWhiteLine()
    {
        var image = new Bitmap(200, 200, PixelFormat.Format32bppArgb);

        DrwGeometry.GetGeometryImage(image, Transform(10, 200, 200), new DrwLine(null, new PointF(-5, 0), new PointF(5, 0)), GraphicsHelper.GraphicsQualities.None);

        // A width of 0 is one pixel wide whatever the scale.
        Assert.Equal(1, Enumerable.Range(95, 10).Count(y => image.GetPixel(100, y).A != 0));
    }
}
