/*
 * Maps world coordinates to page coordinates and back. UpdateTransform rebuilds the forward
 * matrix, its inverse and the visible world rectangle together, so it must run before either point
 * method.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GenIA
{
    public class DrwTransform
    {
        public Matrix Transform { get; set; }
        public Matrix InverseTransform { get; set; }
        public float DrawingScale { get; set; }
        /// <summary>
        /// Visible world area: at scale 2 on an 800x600 page it starts at (-200,-150) and is
        /// 400x300.
        /// </summary>
        public RectangleF WorldBounds { get; set; }
        public SizeF PageSize { get; set; }
        public PointF InverseTransformPoint(PointF point)
        {
            PointF[] pts = new PointF[] { point };

            InverseTransform.TransformPoints(pts);

            return pts[0];
        }
        public PointF TransformPoint(PointF point)
        {
            PointF[] pts = new PointF[] { point };

            Transform.TransformPoints(pts);

            return pts[0];
        }
        public void UpdateTransform(float drawingScale, SizeF pageSize)
        {
            this.DrawingScale = drawingScale;
            this.PageSize = pageSize;

            Transform ??= new Matrix();

            Transform.Reset();
            Transform.Scale(this.DrawingScale, this.DrawingScale);

            // Set the origin to the center of the page:

            float tx = this.PageSize.Width / 2;
            float ty = this.PageSize.Height / 2;

            // Appended after the scale, so world points are scaled about the origin and then
            // shifted to the page centre: at scale 2 on an 800x600 page, world (10,-5) becomes
            // (420,290).
            Transform.Translate(tx, ty, MatrixOrder.Append);

            // Compute reverse coordinate transformation.

            InverseTransform?.Dispose();
            InverseTransform = Transform.Clone();

            // Needs a nonzero DrawingScale for the inverse to exist.
            InverseTransform.Invert();

            // Rectangle that includes all visible world coordinates bounds.

            WorldBounds = new RectangleF(-tx / DrawingScale, -ty / DrawingScale, (tx * 2) / DrawingScale, (ty * 2) / DrawingScale);
        }
    }
}
