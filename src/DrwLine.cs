/*
 * Line segment from Point1 to Point2, which GetGeometryImage draws with its scaled pen.
 */
using System.Drawing;

namespace GenIA
{
    class DrwLine : DrwGeometry
    {
        public PointF Point1 { get; set; }
        public PointF Point2 { get; set; }
        public DrwLine(Pen pen, PointF point1, PointF point2) : base(pen)
        {
            this.Pen = pen;
            this.Point1 = point1;
            this.Point2 = point2;
        }
    }
}
