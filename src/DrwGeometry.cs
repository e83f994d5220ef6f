/*
 * Draws one geometry object onto an existing image in world coordinates. GetGeometryImage puts the
 * DrwTransform matrix on a Graphics for the image, derives a round-capped pen, and picks the
 * drawing call by the object's runtime subtype; other subtypes draw nothing. The image is changed
 * in place and returned, so UpdateTransform must have run first.
 */
using GenIA.Helpers;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GenIA
{
    public class DrwGeometry
    {
        public Pen Pen { get; set; }
        public DrwGeometry(Pen pen)
        {
            this.Pen = pen;
        }
        public static Image GetGeometryImage(Image backdropImage, DrwTransform drwTransform, DrwGeometry drwGeometry, GraphicsHelper.GraphicsQualities graphicsQuality)
        {
            Graphics graphics = Graphics.FromImage(backdropImage);

            graphics.Transform = drwTransform.Transform;

            GraphicsHelper.SetGraphicsQualityForImage(graphics, graphicsQuality);

            GraphicsHelper.SetGraphicsQualityForText(graphics, graphicsQuality, true);

            Pen currentPen;

            if (drwGeometry.Pen == null)
            {
                currentPen = new Pen(Color.White, 0);
            }
            else
            {
                // The width is multiplied by 0.01 and by the drawing scale, e.g. width 50 at scale
                // 2 gives 1; the Graphics transform then applies the scale once more when drawing.
                currentPen = new Pen(drwGeometry.Pen.Color, (drwGeometry.Pen.Width * 0.01f * drwTransform.DrawingScale))
                {
                    StartCap = LineCap.Round,
                    EndCap = LineCap.Round
                };
            }

            if (drwGeometry is DrwPoint geometryPoint)
            {
                using Brush penBrush = new SolidBrush(currentPen.Color);

                // A point becomes a filled circle one pen width across, centred on it: width 1 at
                // (3,4) fills a 1x1 box from (2.5,3.5).
                graphics.FillEllipse(penBrush, new RectangleF(geometryPoint.Point.X - 0.5f * currentPen.Width, geometryPoint.Point.Y - 0.5f * currentPen.Width, 1f * currentPen.Width, 1f * currentPen.Width));
            }
            else if (drwGeometry is DrwLine geometryLine)
            {
                graphics.DrawLine(currentPen, geometryLine.Point1, geometryLine.Point2);
            }
            else if (drwGeometry is DrwRectangle geometryRectangle)
            {
                graphics.DrawRectangle(currentPen, geometryRectangle.Location.X, geometryRectangle.Location.Y, geometryRectangle.Size.Width, geometryRectangle.Size.Height);
            }
            else if (drwGeometry is DrwEllipse geometryEllipse)
            {
                graphics.DrawEllipse(currentPen, new RectangleF(geometryEllipse.Location, geometryEllipse.Size));
            }

            currentPen.Dispose();
            graphics.Dispose();
            return backdropImage;
        }
    }
}
