/*
 * Draws a hidden, transparent user control shaped as a comic-style balloon around a panel of child
 * controls. DoComplement creates the panel. DoResize then fits the panel to its controls, grows
 * the control by fixed margins plus room for a tip on the chosen side, and renders the balloon
 * once into a cached bitmap that DialogBox_Paint copies at 0,0. The static drawing methods trace a
 * clockwise rounded-rectangle path with an optional triangular speech tip, fill and outline it,
 * and for thought balloons add three shrinking circles on the tip side. Terminate hides the
 * control and cancels the pending TaskCompletionSource.
 */
using GenIA.GFormControls;
using GenIA.Helpers;
using static GenIA.Helpers.GraphicsHelper;
using static GenIA.Helpers.SettingsHelper;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace GenIA
{
    /// <summary>
    /// Its layout depends on DialogType and BalloonTipPosition being set before DoResize runs,
    /// because DoResize reads both to size the control and draw the bitmap.
    /// </summary>
    public class DialogBox : UserControl
    {
        /// <summary>
        /// Hidden from designer serialization, so the value DoResize assigns (empty or
        /// _defaultTipSize) is never written into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size BalloonTipSize { get; set; }
        /// <summary>
        /// Width and height swap roles by side. For top and bottom tips, 20 is the base along the
        /// edge and 15 is how far the apex reaches out. For left and right tips, 20 is the outward
        /// reach and 15 is the base, and DoResize reserves matching room.
        /// </summary>
        private readonly Size _defaultTipSize = new(20, 15);
        /// <summary>
        /// Gives 28-pixel arc squares in CreateBalloonPath and sets how far corner-anchored tips
        /// and think circles sit from each corner.
        /// </summary>
        private const int BALLOON_CORNER_RADIUS = 14;
        /// <summary>
        /// Only cancelled here, in Terminate; the IsCompleted check there allows it to be already
        /// finished.
        /// </summary>
        protected TaskCompletionSource<object> _tcs;
        /// <summary>
        /// Balloon body in control coordinates, rebuilt by every DoResize.
        /// </summary>
        protected Rectangle _balloonRectangle;
        /// <summary>
        /// Owned by this control: DoResize disposes the old bitmap before replacing it, and Dispose
        /// releases the last one.
        /// </summary>
        protected Image _balloonImage;
        /// <summary>
        /// Created by DoComplement; DoResize reads its child-control bounds, so DoComplement must
        /// run first.
        /// </summary>
        protected GPanel PnlControls;
        private IContainer components;
        /// <summary>
        /// Static, so one value is shared by every DialogBox and derived instance.
        /// </summary>
        protected static Form SuspendBetweenForms { get; set; }

        protected DialogTypes DialogType { get; set; }
        protected BalloonTipPositions BalloonTipPosition { get; set; }
        protected Font DialogFont { get; set; }

        /// <summary>
        /// Starts hidden with a transparent background so only the opaque pixels of the balloon
        /// bitmap show.
        /// </summary>
        protected virtual void DoComplement()
        {
            BackColor = Color.Transparent;
            Visible = false;

            PnlControls = new();
            PnlControls.Name = "PnlControls";
            PnlControls.BackColor = Color.Transparent;
            PnlControls.BorderStyle = BorderStyle.None;
            // Setting Parent adds the panel to this control's Controls collection.
            PnlControls.Parent = this;
        }
        /// <summary>
        /// No offset is needed because the bitmap is laid out in control coordinates. DoResize must
        /// have created _balloonImage before the first paint, since DrawImage throws on a null
        /// image.
        /// </summary>
        protected void DialogBox_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(_balloonImage, 0, 0);
        }
        protected virtual void DoResize()
        {
            // Fits the panel to its child controls before any margin is computed, so every size
            // and location below depends on this result.
            PnlControls.ClientSize = PnlControls.GetControlsBounds(true);


            // Each side gets a 1-pixel border strip plus 9 pixels of balloon padding. For example,
            // a 100x40 panel with no tip gives ClientSize 120x60 and panel location 10,10.
            int borderSpaceSize = 1;
            int balloonSpaceSize = 9;
            // DialogTypes.None draws no tip, so no tip space is reserved whatever
            // BalloonTipPosition holds.
            if (DialogType is DialogTypes.None)
            {
                BalloonTipSize = Size.Empty;
                ClientSize = new(borderSpaceSize + balloonSpaceSize + PnlControls.Width + balloonSpaceSize + borderSpaceSize, borderSpaceSize + balloonSpaceSize + PnlControls.Height + balloonSpaceSize + borderSpaceSize);
                PnlControls.Location = new(borderSpaceSize + balloonSpaceSize, borderSpaceSize + balloonSpaceSize);
            }
            else
            {
                // Speak and Think reserve the same tip area; only what is drawn in it differs.
                BalloonTipSize = _defaultTipSize;

                // Left tips widen the control and push the panel right. With a 100x40 panel and a
                // 20x15 tip this gives ClientSize 140x60, panel at 30,10 and body 21,1,118,58,
                // leaving x 1 to 20 for the tip.
                if (BalloonTipPosition == BalloonTipPositions.LeftTop || BalloonTipPosition == BalloonTipPositions.LeftMiddle || BalloonTipPosition == BalloonTipPositions.LeftBottom)
                {
                    ClientSize = new(borderSpaceSize + BalloonTipSize.Width + balloonSpaceSize + PnlControls.Width + balloonSpaceSize + borderSpaceSize, borderSpaceSize + balloonSpaceSize + PnlControls.Height + balloonSpaceSize + borderSpaceSize);
                    PnlControls.Location = new(borderSpaceSize + BalloonTipSize.Width + balloonSpaceSize, borderSpaceSize + balloonSpaceSize);
                }
                else if (BalloonTipPosition == BalloonTipPositions.RightTop || BalloonTipPosition == BalloonTipPositions.RightMiddle || BalloonTipPosition == BalloonTipPositions.RightBottom)
                {
                    // Right tips widen the control by the same amount but keep the panel at 10,10,
                    // so the extra 20 pixels lie past the body's right edge.
                    ClientSize = new(borderSpaceSize + BalloonTipSize.Width + balloonSpaceSize + PnlControls.Width + balloonSpaceSize + borderSpaceSize, borderSpaceSize + balloonSpaceSize + PnlControls.Height + balloonSpaceSize + borderSpaceSize);
                    PnlControls.Location = new(borderSpaceSize + balloonSpaceSize, borderSpaceSize + balloonSpaceSize);
                }
                else if (BalloonTipPosition == BalloonTipPositions.TopLeft || BalloonTipPosition == BalloonTipPositions.TopCenter || BalloonTipPosition == BalloonTipPositions.TopRight)
                {
                    // Top tips add the tip height and move the panel down. With a 100x40 panel the
                    // body becomes 1,16,118,58 and the tip apex reaches y 1.
                    ClientSize = new(borderSpaceSize + balloonSpaceSize + PnlControls.Width + balloonSpaceSize + borderSpaceSize, borderSpaceSize + BalloonTipSize.Height + balloonSpaceSize + PnlControls.Height + balloonSpaceSize + borderSpaceSize);
                    PnlControls.Location = new(borderSpaceSize + balloonSpaceSize, borderSpaceSize + BalloonTipSize.Height + balloonSpaceSize);
                }
                else
                {
                    // Reached for bottom positions and also for BalloonTipPositions.None; the tip
                    // height is added below the body and the panel stays at 10,10.
                    ClientSize = new(borderSpaceSize + balloonSpaceSize + PnlControls.Width + balloonSpaceSize + borderSpaceSize, borderSpaceSize + BalloonTipSize.Height + balloonSpaceSize + PnlControls.Height + balloonSpaceSize + borderSpaceSize);
                    PnlControls.Location = new(borderSpaceSize + balloonSpaceSize, borderSpaceSize + balloonSpaceSize);
                }
            }

            // The body is the panel grown by balloonSpaceSize on each side. It is in control
            // coordinates, which is why the image is later drawn at 0,0. The previous image is
            // released.
            _balloonRectangle = new(PnlControls.Left - balloonSpaceSize, PnlControls.Top - balloonSpaceSize, PnlControls.Width + (balloonSpaceSize * 2), PnlControls.Height + (balloonSpaceSize * 2));
            _balloonImage?.Dispose();
            // The balloon is rendered once per resize rather than on every paint, using the shared
            // Stage_GraphicsQuality setting.
            _balloonImage = CreateBalloonImage(_balloonRectangle, BalloonTipSize, DialogType, BalloonTipPosition, Stage_GraphicsQuality);
        }

        /// <summary>
        /// Builds a 32-bit ARGB bitmap, clears it to transparent and draws the balloon with a black
        /// 1-pixel outline and ivory fill. The returned image belongs to the caller, which must
        /// dispose it.
        /// </summary>
        public static Image CreateBalloonImage(Rectangle balloonRectangle, Size balloonTipSize, DialogTypes dialogType, BalloonTipPositions balloonTipPosition, GraphicsQualities graphicsQuality)
        {
            // The size is the body size plus the tip size plus 5 pixels; the body rectangle itself
            // sits offset from 0,0. Example: body 21,1,118,58 with a 20x15 tip gives a 143x78
            // bitmap, whose right edge lies past the body's right edge at 139.
            var balloonImage = new Bitmap(balloonRectangle.Width + balloonTipSize.Width + (2 * 2) + 1, balloonRectangle.Height + balloonTipSize.Height + (2 * 2) + 1, PixelFormat.Format32bppArgb);
            var graphics = Graphics.FromImage(balloonImage);
            SetGraphicsQualityForImage(graphics, graphicsQuality);
            // Pixels outside the path stay transparent, which lets the parent show around the
            // rounded corners and the tip.
            graphics.Clear(Color.Transparent);
            using (var pen = new Pen(Color.Black) { Width = 1F })
            {
                using (var brush = new SolidBrush(Color.Ivory))
                {
                    DrawBalloon(graphics, balloonRectangle, pen, brush, BALLOON_CORNER_RADIUS, balloonTipSize, dialogType, balloonTipPosition);
                    // The Graphics is released before returning; the pen and brush are disposed as
                    // the using blocks unwind after the return value is taken.
                    graphics.Dispose();
                    return balloonImage;
                }
            }
        }
        /// <summary>
        /// Traces the outline clockwise from the top-left corner: four quarter arcs, each followed
        /// by an optional tip on the next edge. GraphicsPath joins each new segment to the previous
        /// end point with a straight line, so straight edges are never added explicitly. Each tip
        /// is two lines forming a triangle, listed in clockwise order so the outline does not cross
        /// itself.
        /// </summary>
        private static GraphicsPath CreateBalloonPath(Rectangle bodyBounds, int cornerRadius, bool drawSpeakTip, Size tipSize, BalloonTipPositions balloonTipPosition)
        {
            // One square with sides of 2*cornerRadius is reused for all four arcs by moving its X
            // and Y in turn: top-left, top-right, bottom-right, bottom-left.
            int diameter = cornerRadius * 2;
            GraphicsPath path = new GraphicsPath();
            Rectangle arc = new Rectangle(bodyBounds.Location, new Size(diameter, diameter));

            // Top left corner
            path.AddArc(arc, 180, 90);
            if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.TopLeft)
            {//speakLine
                // The base runs from Left+radius to Left+radius+tip width, with the apex one tip
                // height above the top edge at the base's midpoint.
                path.AddLine(bodyBounds.Left + cornerRadius, bodyBounds.Top, bodyBounds.Left + cornerRadius + tipSize.Width / 2, bodyBounds.Top - tipSize.Height);
                path.AddLine(bodyBounds.Left + cornerRadius + tipSize.Width / 2, bodyBounds.Top - tipSize.Height, bodyBounds.Left + cornerRadius + tipSize.Width, bodyBounds.Top);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.TopCenter)
            {//speakLine
                // With body 1,16,118,58 and a 20x15 tip, the base spans x 50 to 70 and the apex
                // sits at 60,1.
                path.AddLine(bodyBounds.Left + (bodyBounds.Width / 2) - (tipSize.Width / 2), bodyBounds.Top, bodyBounds.Left + (bodyBounds.Width / 2), bodyBounds.Top - tipSize.Height);
                path.AddLine(bodyBounds.Left + (bodyBounds.Width / 2), bodyBounds.Top - tipSize.Height, bodyBounds.Left + (bodyBounds.Width / 2) + tipSize.Width / 2, bodyBounds.Top);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.TopRight)
            {//speakLine
                path.AddLine(bodyBounds.Right - cornerRadius - tipSize.Width, bodyBounds.Top, bodyBounds.Right - cornerRadius - tipSize.Width / 2, bodyBounds.Top - tipSize.Height);
                path.AddLine(bodyBounds.Right - cornerRadius - tipSize.Width / 2, bodyBounds.Top - tipSize.Height, bodyBounds.Right - cornerRadius, bodyBounds.Top);
            }


            // Top right corner
            arc.X = bodyBounds.Right - diameter;
            // Sweeps from 270 to 360 degrees, ending on the right edge at Top+radius, where the
            // right-side tips begin.
            path.AddArc(arc, 270, 90);
            if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.RightTop)
            {//speakLine
                // Right tips reach one tip width outward and use the tip height as the base along
                // the edge, matching the horizontal room DoResize reserves.
                path.AddLine(bodyBounds.Right, bodyBounds.Top + cornerRadius, bodyBounds.Right + tipSize.Width, bodyBounds.Top + cornerRadius + tipSize.Height / 2);
                path.AddLine(bodyBounds.Right + tipSize.Width, bodyBounds.Top + cornerRadius + tipSize.Height / 2, bodyBounds.Right, bodyBounds.Top + cornerRadius + tipSize.Height);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.RightMiddle)
            {//speakLine
                path.AddLine(bodyBounds.Right, bodyBounds.Top + (bodyBounds.Height / 2) - (tipSize.Height / 2), bodyBounds.Right + tipSize.Width, bodyBounds.Top + (bodyBounds.Height / 2));
                path.AddLine(bodyBounds.Right + tipSize.Width, bodyBounds.Top + (bodyBounds.Height / 2), bodyBounds.Right, bodyBounds.Top + (bodyBounds.Height / 2) + tipSize.Height / 2);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.RightBottom)
            {//speakLine
                path.AddLine(bodyBounds.Right, bodyBounds.Bottom - cornerRadius - tipSize.Height, bodyBounds.Right + tipSize.Width, bodyBounds.Bottom - cornerRadius - tipSize.Height / 2);
                path.AddLine(bodyBounds.Right + tipSize.Width, bodyBounds.Bottom - cornerRadius - tipSize.Height / 2, bodyBounds.Right, bodyBounds.Bottom - cornerRadius);
            }


            // Bottom right corner
            arc.Y = bodyBounds.Bottom - diameter;
            // Ends on the bottom edge at Right-radius; bottom tips are listed right to left to
            // keep the clockwise order.
            path.AddArc(arc, 0, 90);
            if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.BottomRight)
            {//speakLine
                path.AddLine(bodyBounds.Right - cornerRadius, bodyBounds.Bottom, bodyBounds.Right - cornerRadius - tipSize.Width / 2, bodyBounds.Bottom + tipSize.Height);
                path.AddLine(bodyBounds.Right - cornerRadius - tipSize.Width / 2, bodyBounds.Bottom + tipSize.Height, bodyBounds.Right - cornerRadius - tipSize.Width, bodyBounds.Bottom);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.BottomCenter)
            {//speakLine
                // The midpoint here is measured back from Right rather than forward from Left,
                // with the base starting half a tip width to its right.
                path.AddLine(bodyBounds.Right - (bodyBounds.Width / 2) + (tipSize.Width / 2), bodyBounds.Bottom, bodyBounds.Right - (bodyBounds.Width / 2), bodyBounds.Bottom + tipSize.Height);
                path.AddLine(bodyBounds.Right - (bodyBounds.Width / 2), bodyBounds.Bottom + tipSize.Height, bodyBounds.Right - (bodyBounds.Width / 2) - (tipSize.Width / 2), bodyBounds.Bottom);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.BottomLeft)
            {//speakLine
                path.AddLine(bodyBounds.Left + cornerRadius + tipSize.Width, bodyBounds.Bottom, bodyBounds.Left + cornerRadius + tipSize.Width / 2, bodyBounds.Bottom + tipSize.Height);
                path.AddLine(bodyBounds.Left + cornerRadius + tipSize.Width / 2, bodyBounds.Bottom + tipSize.Height, bodyBounds.Left + cornerRadius, bodyBounds.Bottom);
            }


            // Bottom left corner
            arc.X = bodyBounds.Left;
            // The last arc sweeps 90 to 180 degrees, ending on the left edge at Bottom-radius;
            // left tips run bottom to top.
            path.AddArc(arc, 90, 90);
            if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.LeftBottom)
            {//speakLine
                path.AddLine(bodyBounds.Left, bodyBounds.Bottom - cornerRadius, bodyBounds.Left - tipSize.Width, bodyBounds.Bottom - cornerRadius - tipSize.Height / 2);
                path.AddLine(bodyBounds.Left - tipSize.Width, bodyBounds.Bottom - cornerRadius - tipSize.Height / 2, bodyBounds.Left, bodyBounds.Bottom - cornerRadius - tipSize.Height);
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.LeftMiddle)
            {//speakLine
                path.AddLine(bodyBounds.Left, bodyBounds.Bottom - (bodyBounds.Height / 2) + (tipSize.Height / 2), bodyBounds.Left - tipSize.Width, bodyBounds.Bottom - (bodyBounds.Height / 2));
                path.AddLine(bodyBounds.Left - tipSize.Width, bodyBounds.Bottom - (bodyBounds.Height / 2), bodyBounds.Left, bodyBounds.Bottom - (bodyBounds.Height / 2) - (tipSize.Height / 2));
            }
            else if (drawSpeakTip && balloonTipPosition == BalloonTipPositions.LeftTop)
            {//speakLine
                path.AddLine(bodyBounds.Left, bodyBounds.Top + cornerRadius + tipSize.Height, bodyBounds.Left - tipSize.Width, bodyBounds.Top + cornerRadius + tipSize.Height / 2);
                path.AddLine(bodyBounds.Left - tipSize.Width, bodyBounds.Top + cornerRadius + tipSize.Height / 2, bodyBounds.Left, bodyBounds.Top + cornerRadius);
            }


            // Joins the last point back to the start of the first arc, which forms the left edge.
            path.CloseFigure();

            return path;
        }
        /// <summary>
        /// Fills before stroking so the outline stays on top. Only Speak puts the triangular tip
        /// into the path; Think adds separate circles afterwards; None draws just the rounded body.
        /// </summary>
        public static void DrawBalloon(Graphics gfx, Rectangle bounds, Pen borderPen, SolidBrush fillBrush, int cornerRadius, Size tipSize, DialogTypes tipType, BalloonTipPositions tipPosition)
        {
            using (GraphicsPath path = CreateBalloonPath(bounds, cornerRadius, tipType is DialogTypes.Speak, tipSize, tipPosition))
            {
                gfx.FillPath(fillBrush, path);
                gfx.DrawPath(borderPen, path);

                if (tipType is DialogTypes.Think)
                    DrawThinkCirclesTip(gfx, bounds, borderPen, fillBrush, cornerRadius, tipSize, tipPosition);
            }
        }
        /// <summary>
        /// Draws three circles that step away from the body on the tip side, each with half the
        /// diameter of the one before, using integer division. For top and bottom the first
        /// diameter is the tip width; for left and right it is the tip height. The gap is whatever
        /// the other tip dimension leaves after the three diameters, split three ways.
        /// </summary>
        private static void DrawThinkCirclesTip(Graphics gfx, Rectangle bodyBounds, Pen borderPen, SolidBrush fillBrush, int cornerRadius, Size tipSize, BalloonTipPositions balloonTipPosition)
        {
            Rectangle bigEllipseBounds = new(0, 0, 0, 0);
            Rectangle mediumEllipseBounds = new(0, 0, 0, 0);
            Rectangle smallEllipseBounds = new(0, 0, 0, 0);

            // Holds the coordinate the circles line up on: an x value for top and bottom, a y
            // value for left and right. It matches the speech-tip apex for the same position.
            int tipCenter;
            if (balloonTipPosition is BalloonTipPositions.TopLeft or BalloonTipPositions.TopCenter or BalloonTipPositions.TopRight)
            {
                if (balloonTipPosition is BalloonTipPositions.TopLeft)
                    tipCenter = bodyBounds.Left + cornerRadius + tipSize.Width / 2;
                else if (balloonTipPosition is BalloonTipPositions.TopCenter)
                    tipCenter = bodyBounds.Left + bodyBounds.Width / 2;
                else tipCenter = bodyBounds.Right - cornerRadius - (tipSize.Width / 2);

                int diametro = tipSize.Width;
                // With the default 20x15 tip, the diameters are 20, 10 and 5, and the gap is (15 -
                // 35) / 3, which integer division makes -6, so each circle overlaps the shape
                // before it by 6 pixels.
                int espacioEntreEllipses = (tipSize.Height - (diametro + (diametro / 2) + (diametro / 4))) / 3;

                bigEllipseBounds.Size = new(diametro, diametro);
                // Circles above the body: each sits one diameter plus the gap above the previous
                // shape's top.
                bigEllipseBounds.Location = new(tipCenter - diametro / 2, bodyBounds.Top - diametro - espacioEntreEllipses);
                diametro /= 2;

                mediumEllipseBounds.Size = new(diametro, diametro);
                mediumEllipseBounds.Location = new(tipCenter - diametro / 2, bigEllipseBounds.Top - diametro - espacioEntreEllipses);
                diametro /= 2;

                smallEllipseBounds.Size = new(diametro, diametro);
                smallEllipseBounds.Location = new(tipCenter - diametro / 2, mediumEllipseBounds.Top - diametro - espacioEntreEllipses);
            }
            else if (balloonTipPosition is BalloonTipPositions.BottomLeft or BalloonTipPositions.BottomCenter or BalloonTipPositions.BottomRight)
            {
                if (balloonTipPosition is BalloonTipPositions.BottomLeft)
                    tipCenter = bodyBounds.Left + cornerRadius + tipSize.Width / 2;
                else if (balloonTipPosition is BalloonTipPositions.BottomCenter)
                    tipCenter = bodyBounds.Left + bodyBounds.Width / 2;
                else tipCenter = bodyBounds.Right - cornerRadius - (tipSize.Width / 2);

                int diametro = tipSize.Width;
                int espacioEntreEllipses = (tipSize.Height - (diametro + (diametro / 2) + (diametro / 4))) / 3;

                bigEllipseBounds.Size = new(diametro, diametro);
                // Circles below the body: each starts one gap below the previous shape's bottom.
                bigEllipseBounds.Location = new(tipCenter - diametro / 2, bodyBounds.Bottom + espacioEntreEllipses);
                diametro /= 2;

                mediumEllipseBounds.Size = new(diametro, diametro);
                mediumEllipseBounds.Location = new(tipCenter - diametro / 2, bigEllipseBounds.Bottom + espacioEntreEllipses);
                diametro /= 2;

                smallEllipseBounds.Size = new(diametro, diametro);
                smallEllipseBounds.Location = new(tipCenter - diametro / 2, mediumEllipseBounds.Bottom + espacioEntreEllipses);
            }
            else if (balloonTipPosition is BalloonTipPositions.LeftTop or BalloonTipPositions.LeftMiddle or BalloonTipPositions.LeftBottom)
            {
                if (balloonTipPosition is BalloonTipPositions.LeftTop)
                    tipCenter = bodyBounds.Top + cornerRadius + tipSize.Height / 2;
                else if (balloonTipPosition is BalloonTipPositions.LeftMiddle)
                    tipCenter = bodyBounds.Top + bodyBounds.Height / 2;
                else tipCenter = bodyBounds.Bottom - cornerRadius - (tipSize.Height / 2);

                int diametro = tipSize.Height;
                // With the default 20x15 tip, the side diameters are 15, 7 and 3, and the gap is
                // (20 - 25) / 3, which integer division makes -1.
                int espacioEntreEllipses = (tipSize.Width - (diametro + (diametro / 2) + (diametro / 4))) / 3;

                bigEllipseBounds.Size = new(diametro, diametro);
                // Circles left of the body: each sits one diameter plus the gap left of the
                // previous shape's left edge.
                bigEllipseBounds.Location = new(bodyBounds.Left - diametro - espacioEntreEllipses, tipCenter - diametro / 2);
                diametro /= 2;

                mediumEllipseBounds.Size = new(diametro, diametro);
                mediumEllipseBounds.Location = new(bigEllipseBounds.Left - diametro - espacioEntreEllipses, tipCenter - diametro / 2);
                diametro /= 2;

                smallEllipseBounds.Size = new(diametro, diametro);
                smallEllipseBounds.Location = new(mediumEllipseBounds.Left - diametro - espacioEntreEllipses, tipCenter - diametro / 2);
            }
            else
            {
                // Also reached for BalloonTipPositions.None, which is then drawn like RightBottom.
                if (balloonTipPosition is BalloonTipPositions.RightTop)
                    tipCenter = bodyBounds.Top + cornerRadius + tipSize.Height / 2;
                else if (balloonTipPosition is BalloonTipPositions.RightMiddle)
                    tipCenter = bodyBounds.Top + bodyBounds.Height / 2;
                else tipCenter = bodyBounds.Bottom - cornerRadius - (tipSize.Height / 2);

                int diametro = tipSize.Height;
                int espacioEntreEllipses = (tipSize.Width - (diametro + (diametro / 2) + (diametro / 4))) / 3;

                bigEllipseBounds.Size = new(diametro, diametro);
                bigEllipseBounds.Location = new(bodyBounds.Right + espacioEntreEllipses, tipCenter - diametro / 2);
                diametro /= 2;

                mediumEllipseBounds.Size = new(diametro, diametro);
                mediumEllipseBounds.Location = new(bigEllipseBounds.Right + espacioEntreEllipses, tipCenter - diametro / 2);
                diametro /= 2;

                smallEllipseBounds.Size = new(diametro, diametro);
                smallEllipseBounds.Location = new(mediumEllipseBounds.Right + espacioEntreEllipses, tipCenter - diametro / 2);
            }

            // Each circle is filled and outlined before the next, so a later fill covers any
            // overlapping part of an earlier outline.
            gfx.FillEllipse(fillBrush, bigEllipseBounds);
            gfx.DrawEllipse(borderPen, bigEllipseBounds);
            gfx.FillEllipse(fillBrush, mediumEllipseBounds);
            gfx.DrawEllipse(borderPen, mediumEllipseBounds);
            gfx.FillEllipse(fillBrush, smallEllipseBounds);
            gfx.DrawEllipse(borderPen, smallEllipseBounds);
        }
        /// <summary>
        /// Hides first, then cancels, so any code awaiting _tcs.Task receives a
        /// TaskCanceledException. A second call only hides again.
        /// </summary>
        public void Terminate()
        {
            Hide();
            // SetCanceled throws InvalidOperationException on a task that has already completed,
            // so the check avoids that when a result was set earlier or Terminate runs twice.
            if (_tcs != null && !_tcs.Task.IsCompleted)
                _tcs.SetCanceled();
        }
        /// <summary>
        /// The designer container and the cached bitmap are released only on explicit disposal, not
        /// on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
                _balloonImage?.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-style defaults: font auto-scaling, a transparent background and a 205x79
        /// starting size, which DoResize overwrites when it sets ClientSize. ResumeLayout(false)
        /// skips the immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Name = "DialogBox";
            Size = new Size(205, 79);
            ResumeLayout(false);
        }

        /// <summary>
        /// (None, Left, Right)
        /// </summary>
        public enum BalloonPositions
        {
            None = 0,
            Left = 1,
            Right = 2
        }

        /// <summary>
        /// Values run clockwise from the top-left, in the same order CreateBalloonPath visits the
        /// edges.
        /// </summary>
        public enum BalloonTipPositions
        {
            None = 0,
            TopLeft = 1,
            TopCenter = 2,
            TopRight = 3,
            RightTop = 4,
            RightMiddle = 5,
            RightBottom = 6,
            BottomRight = 7,
            BottomCenter = 8,
            BottomLeft = 9,
            LeftBottom = 10,
            LeftMiddle = 11,
            LeftTop = 12,
        }

        /// <summary>
        /// (None, Speak, Think)
        /// </summary>
        public enum DialogTypes
        {
            /// <summary>
            /// None gives a plain rounded box with no reserved tip space, Speak adds a triangle to
            /// the outline, and Think adds three circles.
            /// </summary>
            None = 0,
            Speak = 1,
            Think = 2
        }
    }
}
