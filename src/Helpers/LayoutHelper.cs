using System.Runtime.InteropServices;

namespace GenIA.Helpers
{
    /// <summary>
    /// Suspends the painting and layout of a whole window while many controls change, so the user
    /// sees one redraw at the end instead of every intermediate step.
    /// </summary>
    /// <remarks>
    /// Only the first suspension of a window counts: a nested call gets null and, following the
    /// callers' convention, does not resume, so the outermost caller decides when the window
    /// redraws. As a guard against a resume that never comes (an exception in between), a window
    /// still suspended when the application goes idle after SAFETY_RESUME_SECONDS is resumed
    /// anyway, so the UI never stays frozen.
    /// </remarks>
    public static class LayoutHelper
    {
        private const int WM_SETREDRAW = 0x000B;
        private const int SAFETY_RESUME_SECONDS = 3;

        private class Suspension
        {
            public Form Form;
            /// <summary>
            /// The control the caller passed (null = the main window), so the matching resume finds
            /// this form even if the control has been moved to another form meanwhile.
            /// </summary>
            public Control Key;
            public DateTime Since;
            public bool Redraw;
        }

        private static readonly List<Suspension> _suspensions = new();
        private static bool _idleHooked;

        /// <summary>
        /// Suspends drawing of the control's form (null = the main window). Returns that form, or
        /// null when nothing was suspended: no form yet, or the form is already suspended. Call
        /// ResumeDrawing with the same control only when a form was returned.
        /// </summary>
        public static Form SuspendDrawing(Control control = null)
        {
            var form = GetForm(control);
            if (form == null || form.IsDisposed || form.Disposing)
                return null;
            if (_suspensions.Any(s => s.Form == form))
                return null;

            var suspension = new Suspension { Form = form, Key = control, Since = DateTime.Now };
            form.SuspendLayout();
            // WM_SETREDRAW is the Windows way to stop painting; Mono's drivers ignore it, there
            // only the layout is suspended and the window is refreshed on resume.
            if (GeneralHelper.IsWindows && form.IsHandleCreated)
            {
                SendMessage(form.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
                suspension.Redraw = true;
            }
            _suspensions.Add(suspension);
            HookIdle();

            return form;
        }

        /// <summary>
        /// Resumes the drawing that SuspendDrawing(control) suspended and repaints the form. Does
        /// nothing when that form is not suspended.
        /// </summary>
        public static void ResumeDrawing(Control control = null)
        {
            var suspension = _suspensions.FirstOrDefault(s => s.Key == control);
            if (suspension == null)
            {
                var form = GetForm(control);
                suspension = _suspensions.FirstOrDefault(s => s.Form == form);
            }
            if (suspension != null)
                Resume(suspension);
        }

        private static Form GetForm(Control control)
        {
            if (control == null)
                return Program.TheFrmMain;

            return control as Form ?? control.FindForm();
        }

        private static void Resume(Suspension suspension)
        {
            _suspensions.Remove(suspension);
            if (_suspensions.Count == 0)
                UnhookIdle();

            var form = suspension.Form;
            if (form.IsDisposed || form.Disposing)
                return;

            if (suspension.Redraw && form.IsHandleCreated)
                SendMessage(form.Handle, WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
            form.ResumeLayout(true);
            form.Refresh();
        }

        private static void HookIdle()
        {
            if (_idleHooked)
                return;
            Application.Idle += Application_Idle;
            _idleHooked = true;
        }

        private static void UnhookIdle()
        {
            if (!_idleHooked)
                return;
            Application.Idle -= Application_Idle;
            _idleHooked = false;
        }

        private static void Application_Idle(object sender, EventArgs e)
        {
            var now = DateTime.Now;
            foreach (var suspension in _suspensions.Where(s => (now - s.Since).TotalSeconds >= SAFETY_RESUME_SECONDS || s.Form.IsDisposed).ToList())
                Resume(suspension);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
