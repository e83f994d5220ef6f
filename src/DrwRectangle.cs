using System.Drawing;

namespace GenIA
{
    class DrwRectangle : DrwGeometry
    {
        public PointF Location { get; set; }
        public SizeF Size { get; set; }
        /// <summary>
        /// Example: lower-left corner (2,5) with size (4,3) gives upper-left corner (2,2).
        /// </summary>
        public DrwRectangle(Pen pen, PointF location, SizeF size) : base(pen)
        {
            this.Pen = pen;

            // The origin of a rectangle is at its lower left corner, but GDI requires the upper left corner. So we subtract the height here.

            this.Location = new PointF(location.X, location.Y - size.Height);
            this.Size = new SizeF(size.Width, size.Height);
        }
    }
}
