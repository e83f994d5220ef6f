namespace GenIA.Helpers {
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;

    /// <summary>
    /// Drawing settings by quality level, and the image operations the controls and the stage share.
    /// </summary>
    public static class GraphicsHelper {
        #region Enums

        /// <summary>
        /// Stored in the settings as a number, so the order of the values is kept.
        /// </summary>
        public enum GraphicsQualities { None, Low, Medium, High, Ultra }

        #endregion Enums

        #region Class Fields

        /// <summary>
        /// The image settings of each level above None.
        /// </summary>
        private static readonly Dictionary<GraphicsQualities, (SmoothingMode Smoothing, InterpolationMode Interpolation, PixelOffsetMode PixelOffset, CompositingQuality Compositing)> _imageQualities = new() {
            [GraphicsQualities.Low] = (SmoothingMode.HighSpeed, InterpolationMode.NearestNeighbor, PixelOffsetMode.HighSpeed, CompositingQuality.HighSpeed),
            [GraphicsQualities.Medium] = (SmoothingMode.AntiAlias, InterpolationMode.Bilinear, PixelOffsetMode.Default, CompositingQuality.Default),
            [GraphicsQualities.High] = (SmoothingMode.AntiAlias, InterpolationMode.HighQualityBilinear, PixelOffsetMode.HighQuality, CompositingQuality.HighQuality),
            [GraphicsQualities.Ultra] = (SmoothingMode.HighQuality, InterpolationMode.HighQualityBicubic, PixelOffsetMode.HighQuality, CompositingQuality.HighQuality)
        };

        #endregion Class Fields

        #region Class Methods

        /// <summary>
        /// None leaves the defaults; each level above it smooths more, Ultra the most.
        /// </summary>
        public static void SetGraphicsQualityForImage(Graphics graphics, GraphicsQualities graphicsQuality) {
            if (!_imageQualities.TryGetValue(graphicsQuality, out var quality)) {
                return;
            }

            graphics.SmoothingMode = quality.Smoothing;
            graphics.InterpolationMode = quality.Interpolation;
            graphics.PixelOffsetMode = quality.PixelOffset;
            graphics.CompositingQuality = quality.Compositing;
        }

        /// <summary>
        /// gridFit fits the glyphs to the pixel grid, for text that must stay crisp at any level.
        /// </summary>
        public static void SetGraphicsQualityForText(Graphics graphics, GraphicsQualities graphicsQuality, bool gridFit) {
            graphics.TextRenderingHint = graphicsQuality switch {
                GraphicsQualities.None => gridFit ? TextRenderingHint.AntiAliasGridFit : TextRenderingHint.AntiAlias,
                GraphicsQualities.Low => gridFit ? TextRenderingHint.SingleBitPerPixelGridFit : TextRenderingHint.SingleBitPerPixel,
                _ => gridFit ? TextRenderingHint.AntiAliasGridFit : TextRenderingHint.AntiAlias
            };
        }

        /// <summary>
        /// A new bitmap of the given size; the source image is left as it is.
        /// </summary>
        public static Image ResizeImage(Image image, Size size) {
            var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), PixelFormat.Format32bppArgb);
            using var graphics = Graphics.FromImage(bitmap);
            SetGraphicsQualityForImage(graphics, GraphicsQualities.High);
            graphics.DrawImage(image, new Rectangle(Point.Empty, bitmap.Size));
            return bitmap;
        }

        public static Image ScaleImage(this Image image, float scaleFactor) {
            return ResizeImage(image, new Size((int)Math.Round(image.Width * scaleFactor), (int)Math.Round(image.Height * scaleFactor)));
        }

        /// <summary>
        /// Rotates clockwise by angle degrees around the centre; the new bitmap grows to hold the
        /// whole rotated image.
        /// </summary>
        public static Image RotateImage(this Image image, float angle) {
            double radians = angle * Math.PI / 180;
            double cos = Math.Abs(Math.Cos(radians)), sin = Math.Abs(Math.Sin(radians));
            var bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(image.Width * cos + image.Height * sin)), Math.Max(1, (int)Math.Ceiling(image.Width * sin + image.Height * cos)), PixelFormat.Format32bppArgb);
            using var graphics = Graphics.FromImage(bitmap);
            SetGraphicsQualityForImage(graphics, GraphicsQualities.High);
            graphics.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
            graphics.RotateTransform(angle);
            graphics.DrawImage(image, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
            return bitmap;
        }

        /// <summary>
        /// True when the segment p1-p2 crosses or lies inside the rectangle.
        /// </summary>
        public static bool LineIntersectsRect(Point p1, Point p2, Rectangle rectangle) {
            if (rectangle.Contains(p1) || rectangle.Contains(p2)) {
                return true;
            }

            Point topLeft = new(rectangle.Left, rectangle.Top), topRight = new(rectangle.Right, rectangle.Top);
            Point bottomLeft = new(rectangle.Left, rectangle.Bottom), bottomRight = new(rectangle.Right, rectangle.Bottom);

            return LinesIntersect(p1, p2, topLeft, topRight) || LinesIntersect(p1, p2, topRight, bottomRight)
                || LinesIntersect(p1, p2, bottomRight, bottomLeft) || LinesIntersect(p1, p2, bottomLeft, topLeft);
        }

        private static bool LinesIntersect(Point a1, Point a2, Point b1, Point b2) {
            long d = (long)(a2.X - a1.X) * (b2.Y - b1.Y) - (long)(a2.Y - a1.Y) * (b2.X - b1.X);
            if (d == 0) {
                return false;
            }

            double r = ((long)(a1.Y - b1.Y) * (b2.X - b1.X) - (long)(a1.X - b1.X) * (b2.Y - b1.Y)) / (double)d;
            double s = ((long)(a1.Y - b1.Y) * (a2.X - a1.X) - (long)(a1.X - b1.X) * (a2.Y - a1.Y)) / (double)d;

            return r >= 0 && r <= 1 && s >= 0 && s <= 1;
        }

        #endregion Class Methods
    }

    /// <summary>
    /// The extension form of GraphicsHelper.SetGraphicsQualityForImage; it cannot sit beside the
    /// plain one, which callers reach by simple name through "using static".
    /// </summary>
    public static class GraphicsExtensions {
        public static void SetGraphicsQualityForImage(this Graphics graphics, GraphicsHelper.GraphicsQualities graphicsQuality) {
            GraphicsHelper.SetGraphicsQualityForImage(graphics, graphicsQuality);
        }
    }
}
