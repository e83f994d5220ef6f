using System.Reflection;
using System.Runtime.InteropServices;

namespace GenIA.Helpers
{
    /// <summary>
    /// Application-wide facts (version, description, start-up state) and small helpers shared by
    /// every form: messages through the Genie, string and layout checks, dialog placement.
    /// </summary>
    public static class GeneralHelper
    {
        #region Properties

        /// <summary>
        /// True from the start of the process until FrmMain_Shown has created the starting
        /// project; Project.SetEditing ignores the edits made while the workspace is being built.
        /// </summary>
        public static bool AppIsStarting { get; set; } = true;

        /// <summary>
        /// The version of the program (the assembly version, set by the project file), which is
        /// also the version written into saved projects.
        /// </summary>
        public static Version AppVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version;

        /// <summary>
        /// The assembly's description (the project file's Description), or its title when it has
        /// none.
        /// </summary>
        public static string AppDescription
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                var description = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
                if (description.IsValidString())
                    return description;

                var title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
                return title.IsValidString() ? title : assembly.GetName().Name;
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Tells the user something that needs no decision: the Genie shows it with a Continue
        /// button and waits until it is pressed.
        /// </summary>
        public static void AlertMessage(string message)
        {
            FrmGenie.Show(message, FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
        }

        /// <summary>
        /// Shows or updates the activity window (Program.TheFrmGenie) while a long task runs. With
        /// no message the window is hidden. A progress of -1 leaves the bar as it is; any other
        /// value moves it (the bar's range is set by FrmGenie.SetProgressBar).
        /// </summary>
        public static void ShowActivityMessage(string message = null, int progress = -1)
        {
            var frmGenie = Program.TheFrmGenie;
            if (frmGenie == null || frmGenie.IsDisposed)
                return;

            if (frmGenie.InvokeRequired)
            {
                frmGenie.BeginInvoke(new Action(() => frmGenie.ShowActivity(message, progress)));
                return;
            }

            frmGenie.ShowActivity(message, progress);
        }

        #endregion

        #region Checks

        public static bool IsValidString(this string s) => !string.IsNullOrWhiteSpace(s);

        /// <summary>
        /// The smallest size, measured from the control's client origin, that holds every child
        /// control, plus the margin on the right and bottom sides.
        /// </summary>
        /// <param name="onlySetVisible">True counts only children whose own Visible flag is set
        /// (see IsSetVisible), so a form or balloon that is not shown yet is measured as it will
        /// look; false counts every child, hidden or not.</param>
        public static Size GetControlsBounds(this Control control, bool onlySetVisible, int margin = 0)
        {
            int right = 0, bottom = 0;
            foreach (Control child in control.Controls)
            {
                if (onlySetVisible && !IsSetVisible(child))
                    continue;

                right = Math.Max(right, child.Right);
                bottom = Math.Max(bottom, child.Bottom);
            }

            return new Size(right + margin, bottom + margin);
        }

        /// <summary>
        /// "2.1" for version 2.1.0.0 and two fields. A null version means the program's version.
        /// Fields the version does not define count as 0.
        /// </summary>
        public static string SemanticVersionString(Version version, int fieldCount)
        {
            version ??= AppVersion;
            int[] fields = { version.Major, version.Minor, Math.Max(0, version.Build), Math.Max(0, version.Revision) };
            fieldCount = Math.Max(1, Math.Min(fields.Length, fieldCount));

            return string.Join(".", fields.Take(fieldCount));
        }

        private static readonly MethodInfo _getStateMethod =
            typeof(Control).GetMethod("GetState", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
        private static readonly FieldInfo _isVisibleField =
            typeof(Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// .NET Framework's Control.STATE_VISIBLE bit.
        /// </summary>
        private const int STATE_VISIBLE = 0x2;

        /// <summary>
        /// The control's own Visible flag, as last set. Control.Visible also reads false while any
        /// parent is hidden (or the form is not shown yet), which is not what a layout computed
        /// ahead of showing needs. .NET keeps the flag in the internal state bits, Mono in the
        /// is_visible field; Visible is the last resort.
        /// </summary>
        public static bool IsSetVisible(Control control)
        {
            if (_getStateMethod != null)
                return (bool)_getStateMethod.Invoke(control, new object[] { STATE_VISIBLE });
            if (_isVisibleField != null)
                return (bool)_isVisibleField.GetValue(control);

            return control.Visible;
        }

        #endregion

        #region Dialog centring

        /// <summary>
        /// How long ForceCenterDialog looks for the dialog before giving up.
        /// </summary>
        private const int FORCE_CENTER_TIMEOUT_MS = 3000;
        private static System.Windows.Forms.Timer _centerDialogTimer;

        /// <summary>
        /// Makes the next common dialog (Open/SaveFileDialog) appear centred on the main window.
        /// Call it just before ShowDialog. A timer is started now; its ticks are dispatched by the
        /// dialog's own modal loop, so the dialog is found as soon as it exists and moved over the
        /// main window. On Windows the dialog is a native "#32770" window of this thread; on Mono it
        /// is a managed modal form (CommonDialog.DialogForm) listed in Application.OpenForms. When
        /// no dialog shows up within a few seconds, nothing is moved.
        /// </summary>
        public static void ForceCenterDialog()
        {
            var mainForm = Program.TheFrmMain;
            if (mainForm == null || mainForm.IsDisposed || !mainForm.Visible || mainForm.WindowState == FormWindowState.Minimized)
                return;

            _centerDialogTimer?.Dispose();

            var formsBefore = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var nativeBefore = IsWindows ? new HashSet<IntPtr>(GetThreadDialogWindows()) : null;
            var startTime = DateTime.Now;
            var timer = new System.Windows.Forms.Timer { Interval = 15 };
            _centerDialogTimer = timer;

            timer.Tick += (s, e) =>
            {
                bool done;
                try
                {
                    done = IsWindows
                        ? TryCenterNativeDialog(mainForm, nativeBefore)
                        : TryCenterManagedDialog(mainForm, formsBefore);
                }
                catch (Exception)
                {
                    // Placing the dialog is a nicety; a failure must never disturb the dialog.
                    done = true;
                }

                if (done || (DateTime.Now - startTime).TotalMilliseconds > FORCE_CENTER_TIMEOUT_MS)
                {
                    timer.Stop();
                    timer.Dispose();
                    if (_centerDialogTimer == timer)
                        _centerDialogTimer = null;
                }
            };
            timer.Start();
        }

        private static bool TryCenterManagedDialog(Form mainForm, HashSet<Form> formsBefore)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (formsBefore.Contains(form) || !form.Visible)
                    continue;
                if (!(form.Modal || typeof(CommonDialog).IsAssignableFrom(form.GetType().DeclaringType)))
                    continue;

                form.Location = GetCenteredLocation(mainForm.Bounds, form.Size);
                return true;
            }

            return false;
        }

        private static bool TryCenterNativeDialog(Form mainForm, HashSet<IntPtr> windowsBefore)
        {
            foreach (var hWnd in GetThreadDialogWindows())
            {
                if (windowsBefore.Contains(hWnd) || !IsWindowVisible(hWnd))
                    continue;
                if (!GetWindowRect(hWnd, out var rect))
                    continue;

                var size = new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);
                var location = GetCenteredLocation(mainForm.Bounds, size);
                MoveWindow(hWnd, location.X, location.Y, size.Width, size.Height, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Centred over the given bounds, kept inside the working area of that screen.
        /// </summary>
        internal static Point GetCenteredLocation(Rectangle ownerBounds, Size size)
        {
            var workingArea = Screen.FromRectangle(ownerBounds).WorkingArea;
            int x = ownerBounds.Left + (ownerBounds.Width - size.Width) / 2;
            int y = ownerBounds.Top + (ownerBounds.Height - size.Height) / 2;
            x = Math.Max(workingArea.Left, Math.Min(x, workingArea.Right - size.Width));
            y = Math.Max(workingArea.Top, Math.Min(y, workingArea.Bottom - size.Height));

            return new Point(x, y);
        }

        internal static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT && Type.GetType("Mono.Runtime") == null;

        /// <summary>
        /// The X display connection of Mono's X11 driver (zero on Windows or another driver).
        /// </summary>
        internal static IntPtr MonoX11Display
        {
            get
            {
                var displayField = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")?
                    .GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                return displayField == null ? IntPtr.Zero : (IntPtr)displayField.GetValue(null);
            }
        }

        /// <summary>
        /// Paints the control and all its children now, without running the message loop: for
        /// windows that report progress while the UI thread is busy. Windows paints on Update; Mono
        /// paints on Update of each control but keeps the drawing in the X connection's buffer, so
        /// the buffer is sent to the X server too (after waiting for it to map a window that was
        /// just shown, when waitForMap is set).
        /// </summary>
        internal static void PaintNow(Control control, bool waitForMap = false)
        {
            var display = IsWindows ? IntPtr.Zero : MonoX11Display;
            if (display != IntPtr.Zero && waitForMap)
                TryX11(() => XSync(display, false));

            control.Invalidate(true);
            UpdateTree(control);

            if (display != IntPtr.Zero)
                TryX11(() => XFlush(display));
        }

        private static void UpdateTree(Control control)
        {
            control.Update();
            foreach (Control child in control.Controls)
                UpdateTree(child);
        }

        private static void TryX11(Action call)
        {
            try
            {
                call();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No libX11: the window is painted when the message loop runs again.
            }
        }

        [DllImport("libX11")]
        private static extern int XSync(IntPtr display, bool discard);
        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);

        private static List<IntPtr> GetThreadDialogWindows()
        {
            var windows = new List<IntPtr>();
            var className = new System.Text.StringBuilder(256);
            EnumThreadWindows(GetCurrentThreadId(), (hWnd, lParam) =>
            {
                className.Clear();
                GetClassName(hWnd, className, className.Capacity);
                if (className.ToString() == "#32770")
                    windows.Add(hWnd);
                return true;
            }, IntPtr.Zero);

            return windows;
        }

        private delegate bool EnumThreadWndProc(IntPtr hWnd, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT { public int Left, Top, Right, Bottom; }

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(int threadId, EnumThreadWndProc callback, IntPtr lParam);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder buffer, int bufferSize);
        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        #endregion
    }
}
