using System.Drawing;

namespace GenIA
{
    /// <summary>
    /// Ellipse built from a center point and two radii. Location and Size hold GDI's bounding box,
    /// not the values passed in.
    /// </summary>
    class DrwEllipse : DrwGeometry
    {
        public PointF Location { get; set; }
        public SizeF Size { get; set; }
        public DrwEllipse(Pen pen, PointF location, SizeF size) : base(pen)
        {
            // https://www.wikipedia.org/wiki/ellipse  --  https://de.wikipedia.org/wiki/Ellipse

            this.Pen = pen;

            // The origin of an ellipse is at its center, but GDI requires the upper left corner. So we subtract the width and the height here.

            this.Location = new PointF(location.X - size.Width, location.Y - size.Height);

            // Multiply width and height by two to set the correct size.

            this.Size = new SizeF(size.Width * 2, size.Height * 2);
        }
    }
}
