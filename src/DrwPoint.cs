/*
 * Single world point, drawn by GetGeometryImage as a dot one pen width across.
 */
using System.Drawing;

namespace GenIA
{
    class DrwPoint : DrwGeometry
    {
        public PointF Point { get; set; }
        public DrwPoint(Pen pen, PointF point) : base(pen)
        {
            this.Pen = pen;
            this.Point = point;
        }
    }
}
