/*
 * Plain holder for an arrow's line colour, dash style and integer start and end points; it draws
 * nothing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GenIA
{
    public class FlowArrow
    {
        public Color LineColor { get; set; }
        public DashStyle LineStyle { get; set; }
        public Point SourceLocation { get; set; }
        public Point DestinationLocation { get; set; }
        /// <summary>
        /// Defaults to a solid black line with both ends at (0,0).
        /// </summary>
        public FlowArrow()
        {
            LineColor = Color.Black;
            LineStyle = DashStyle.Solid;
            SourceLocation = Point.Empty;
            DestinationLocation = Point.Empty;
        }
        /// <summary>
        /// Sets all four values as given.
        /// </summary>
        public FlowArrow(Color lineColor, DashStyle lineStyle, Point sourceLocation, Point destinationLocation)
        {
            LineColor = lineColor;
            LineStyle = lineStyle;
            SourceLocation = sourceLocation;
            DestinationLocation = destinationLocation;
        }
    }
}
