using GenIA.GFormControls;
using GenIA.Icons;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GenIA.Helpers
{
    /// <summary>
    /// The program's own cursors (grab on the toolbox, the picture of the dragged block) and the
    /// wait cursor.
    /// </summary>
    /// <remarks>
    /// A cursor is built from a bitmap with a hot spot. On Windows this is the usual icon made by
    /// Bitmap.GetHicon turned into a cursor with the hot spot. Mono cannot use that handle (its
    /// cursors are X11 cursors), so on X11 a full-colour cursor is made through libXcursor on
    /// Mono's own display connection; if that library is missing, Mono's internal two-colour
    /// cursor maker draws the image in black and white. An image with no visible pixel (the
    /// placeholder art) would hide the pointer, so a standard cursor is used instead.
    /// </remarks>
    public static class CursorsHelper
    {
        #region Properties

        private static Cursor _grabCursor;

        /// <summary>
        /// Shown over the toolbox buttons: they can be grabbed and dragged onto a flowchart.
        /// </summary>
        public static Cursor GrabCursor
        {
            get
            {
                if (_grabCursor == null)
                {
                    var image = CursorIcons.Grab;
                    _grabCursor = CreateCursor(image, new Point(image.Width / 2, image.Height / 2), false) ?? Cursors.Hand;
                }
                return _grabCursor;
            }
        }

        /// <summary>
        /// The cursor shown while something is dragged (the drag feedback reads it).
        /// </summary>
        public static Cursor DragCursor { get; set; } = Cursors.SizeAll;

        /// <summary>
        /// The cursor the drag shows again while it is over a place that accepts the drop.
        /// </summary>
        public static Cursor DragCursorOK { get; set; } = Cursors.SizeAll;

        #endregion

        #region Methods

        /// <summary>
        /// Shows the wait cursor (or the normal one again) over the control and its children, or
        /// over the whole application when no control is given. The current cursor changes at
        /// once, since the work that follows usually keeps the message loop busy.
        /// </summary>
        /// <remarks>
        /// Cursor.Current lasts until the mouse moves on Windows, but on Mono it overrides every
        /// window's cursor until it is cleared, so there it is cleared (null) instead of set to
        /// the default arrow, which would hide the controls' own cursors.
        /// </remarks>
        public static void SetWait(bool wait, Control control = null)
        {
            if (control == null || control.IsDisposed)
                Application.UseWaitCursor = wait;
            else
                control.UseWaitCursor = wait;

            if (wait)
                Cursor.Current = Cursors.WaitCursor;
            else
                Cursor.Current = GeneralHelper.IsWindows ? Cursors.Default : null;
        }

        /// <summary>
        /// A cursor showing the toolbox button as it looks, with the hot spot where the mouse
        /// grabbed it, so the block seems to be carried by the pointer. Falls back to the
        /// standard drag cursor when no picture cursor can be made.
        /// </summary>
        public static Cursor CreateCursorFromToolboxButton(GButton button, Point hotSpot)
        {
            using var image = GetButtonImage(button);
            var cursor = CreateCursor(image, hotSpot, true);

            return cursor ?? Cursors.SizeAll;
        }

        /// <summary>
        /// The button painted into a bitmap, slightly see-through and outlined, so the place under
        /// it stays visible and the picture is seen on any background.
        /// </summary>
        private static Bitmap GetButtonImage(GButton button)
        {
            var size = new Size(Math.Max(1, button.Width), Math.Max(1, button.Height));
            var painted = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            try
            {
                button.DrawToBitmap(painted, new Rectangle(Point.Empty, size));
            }
            catch (Exception)
            {
                // Some platforms cannot paint a control off screen: compose its pictures instead.
                using var graphics = Graphics.FromImage(painted);
                graphics.Clear(button.Parent?.BackColor ?? SystemColors.Control);
                foreach (var picture in new[] { button.BackgroundImage, button.Image })
                {
                    if (picture != null)
                        graphics.DrawImage(picture, (size.Width - picture.Width) / 2, (size.Height - picture.Height) / 2, picture.Width, picture.Height);
                }
            }

            var image = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(image))
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = 0.8f });
                graphics.Clear(Color.Transparent);
                graphics.DrawImage(painted, new Rectangle(Point.Empty, size), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, attributes);
                using var pen = new Pen(Color.FromArgb(200, Color.DimGray));
                graphics.DrawRectangle(pen, 0, 0, size.Width - 1, size.Height - 1);
            }
            painted.Dispose();

            return image;
        }

        /// <summary>
        /// A cursor from the image, or null when this platform cannot make one or the image has no
        /// visible pixel. With replacePrevious, the previous cursor made that way is released
        /// first (each toolbox drag makes a new one, and their native handles would pile up).
        /// </summary>
        private static Cursor CreateCursor(Bitmap image, Point hotSpot, bool replacePrevious)
        {
            if (image == null || !HasVisiblePixels(image))
                return null;

            hotSpot = new Point(Math.Max(0, Math.Min(image.Width - 1, hotSpot.X)), Math.Max(0, Math.Min(image.Height - 1, hotSpot.Y)));

            try
            {
                IntPtr handle;
                Action release = null;
                if (GeneralHelper.IsWindows)
                {
                    var windowsCursor = handle = CreateWindowsCursor(image, hotSpot);
                    release = () => DestroyIcon(windowsCursor);
                }
                else
                {
                    IntPtr display = IntPtr.Zero;
                    try
                    {
                        handle = CreateX11ArgbCursor(image, hotSpot, out display);
                    }
                    catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                    {
                        handle = IntPtr.Zero;
                    }

                    if (handle != IntPtr.Zero)
                    {
                        var x11Cursor = handle;
                        release = () => XFreeCursor(display, x11Cursor);
                    }
                    else
                    {
                        // Mono's own cursors belong to Mono: nothing to release.
                        handle = CreateMonoTwoColourCursor(image, hotSpot);
                    }
                }
                if (handle == IntPtr.Zero)
                    return null;

                if (replacePrevious)
                {
                    _releasePreviousCursor?.Invoke();
                    _releasePreviousCursor = release;
                }

                return new Cursor(handle);
            }
            catch (Exception)
            {
                // No native cursor support here (missing library or internals): the caller uses a
                // standard cursor.
                return null;
            }
        }

        private static Action _releasePreviousCursor;

        private static bool HasVisiblePixels(Bitmap image)
        {
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    if (image.GetPixel(x, y).A >= 32)
                        return true;

            return false;
        }

        #endregion

        #region Windows

        [StructLayout(LayoutKind.Sequential)]
        private struct ICONINFO
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        private static IntPtr CreateWindowsCursor(Bitmap image, Point hotSpot)
        {
            var icon = image.GetHicon();
            try
            {
                if (!GetIconInfo(icon, out var iconInfo))
                    return IntPtr.Zero;

                iconInfo.fIcon = false;
                iconInfo.xHotspot = hotSpot.X;
                iconInfo.yHotspot = hotSpot.Y;
                var cursor = CreateIconIndirect(ref iconInfo);
                DeleteObject(iconInfo.hbmMask);
                DeleteObject(iconInfo.hbmColor);

                return cursor;
            }
            finally
            {
                DestroyIcon(icon);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool GetIconInfo(IntPtr hIcon, out ICONINFO iconInfo);
        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconIndirect(ref ICONINFO iconInfo);
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #endregion

        #region Mono (X11)

        /// <summary>
        /// The head of libXcursor's XcursorImage; pixels are premultiplied ARGB, one uint each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct XcursorImage
        {
            public uint version;
            public uint size;
            public uint width;
            public uint height;
            public uint xhot;
            public uint yhot;
            public uint delay;
            public IntPtr pixels;
        }

        /// <summary>
        /// A full-colour X cursor made on the display connection of Mono's X11 driver; zero when
        /// Mono does not run on X11.
        /// </summary>
        private static IntPtr CreateX11ArgbCursor(Bitmap image, Point hotSpot, out IntPtr display)
        {
            display = GeneralHelper.MonoX11Display;
            if (display == IntPtr.Zero)
                return IntPtr.Zero;

            var xcursorImage = XcursorImageCreate(image.Width, image.Height);
            if (xcursorImage == IntPtr.Zero)
                return IntPtr.Zero;
            try
            {
                var header = Marshal.PtrToStructure<XcursorImage>(xcursorImage);
                header.xhot = (uint)hotSpot.X;
                header.yhot = (uint)hotSpot.Y;
                Marshal.StructureToPtr(header, xcursorImage, false);

                // GDI+'s premultiplied ARGB pixels are laid out as Xcursor wants them.
                var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
                try
                {
                    var row = new int[image.Width];
                    for (int y = 0; y < image.Height; y++)
                    {
                        Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                        Marshal.Copy(row, 0, header.pixels + y * image.Width * 4, row.Length);
                    }
                }
                finally
                {
                    image.UnlockBits(data);
                }

                return XcursorImageLoadCursor(display, xcursorImage);
            }
            finally
            {
                XcursorImageDestroy(xcursorImage);
            }
        }

        /// <summary>
        /// Mono's internal XplatUI.DefineCursor makes two-colour cursors: a pixel is see-through
        /// where the mask has the mask colour, else white where the shape has the cursor colour
        /// and black elsewhere. Light pixels become white and dark ones black. Its width must be
        /// a multiple of 8.
        /// </summary>
        private static IntPtr CreateMonoTwoColourCursor(Bitmap image, Point hotSpot)
        {
            var defineCursor = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")?
                .GetMethod("DefineCursor", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (defineCursor == null)
                return IntPtr.Zero;

            int width = (image.Width + 7) / 8 * 8;
            var white = Color.FromArgb(255, 255, 255);
            var black = Color.FromArgb(0, 0, 0);
            using var shape = new Bitmap(width, image.Height);
            using var mask = new Bitmap(width, image.Height);
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    var pixel = x < image.Width ? image.GetPixel(x, y) : Color.Transparent;
                    bool visible = pixel.A >= 128;
                    mask.SetPixel(x, y, visible ? black : white);
                    shape.SetPixel(x, y, visible && pixel.GetBrightness() >= 0.5f ? white : black);
                }
            }

            return (IntPtr)defineCursor.Invoke(null, new object[] { shape, mask, white, white, hotSpot.X, hotSpot.Y });
        }

        [DllImport("libXcursor.so.1")]
        private static extern IntPtr XcursorImageCreate(int width, int height);
        [DllImport("libXcursor.so.1")]
        private static extern void XcursorImageDestroy(IntPtr image);
        [DllImport("libXcursor.so.1")]
        private static extern IntPtr XcursorImageLoadCursor(IntPtr display, IntPtr image);
        [DllImport("libX11")]
        private static extern int XFreeCursor(IntPtr display, IntPtr cursor);

        #endregion
    }
}
