/*
 * Shows the stage in its own top-level window and keeps its position, size and window state in
 * SettingsHelper. WndProc records maximize, restore and minimize commands, LocationChanged records
 * the location and ResizeEnd records the size. DoWindowVisuals applies those saved values again
 * whenever SetCurrentStage attaches a stage. Key events are seen at form level and passed to the
 * current stage's ManageKeypress, so a stage must be set before keys arrive. A user close only
 * hides the window and asks the main form to dock the stage again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GenIA.Helpers;
using GenIA.Properties;
using Keys = System.Windows.Forms.Keys;

namespace GenIA
{
    public class FrmStage : Form
    {
        /// <summary>
        /// Null until SetCurrentStage runs; ManageKeypress dereferences it with no check.
        /// </summary>
        private Stage _currentStage;
        private System.ComponentModel.IContainer components;

        public FrmStage()
        {
            InitializeComponent();

            Text = GeneralHelper.AppDescription + " (" + Localization.LabelStrings.FrmStage_Text + ")";
            Icon = Resources.LampIcon;
        }

        protected override void WndProc(ref Message m)
        {
            // The state is saved before base.WndProc carries out the command, so the setting
            // already holds the state the window is moving to.
            if (m.Msg == 274) // WM_SYSCOMMAND
            {
                if (m.WParam.ToInt32() == 61488) // maximize
                {
                    SettingsHelper.FrmStage_WindowState = FormWindowState.Maximized;
                }
                if (m.WParam.ToInt32() == 61728) // restore
                {
                    SettingsHelper.FrmStage_WindowState = FormWindowState.Normal;
                }
                if (m.WParam.ToInt32() == 61472) // minimize
                {
                    SettingsHelper.FrmStage_WindowState = FormWindowState.Minimized;
                }
            }

            base.WndProc(ref m);
        }

        private void FrmStage_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form and its stage alive for reuse; other close reasons,
                // such as the application exiting, close it normally.
                e.Cancel = true;
                Hide();

                Program.TheFrmMain.SetStageDocking(true);
            }
        }

        private void FrmStage_KeyDown(object sender, KeyEventArgs e)
        {
            ManageKeypress(e, true);
        }

        private void FrmStage_KeyUp(object sender, KeyEventArgs e)
        {
            ManageKeypress(e, false);
        }

        private void FrmStage_LocationChanged(object sender, EventArgs e)
        {
            SettingsHelper.FrmStage_Location = Location;
        }

        private void FrmStage_ResizeEnd(object sender, EventArgs e)
        {
            SettingsHelper.FrmStage_Size = Size;
        }

        private void DoWindowVisuals()
        {
            // Resets to defaults on first use, or when only one monitor is left and the saved
            // location lies past the primary screen's right or bottom edge; on a 1920x1080 primary
            // screen, a saved X of 2500 triggers the reset.
            if (SettingsHelper.FrmStage_IsFirstTime ||
                Screen.AllScreens.Length == 1 && (SettingsHelper.FrmStage_Location.X > Screen.PrimaryScreen.Bounds.Width || SettingsHelper.FrmStage_Location.Y > Screen.PrimaryScreen.Bounds.Height)) // if we reconnect monitor
            {
                SettingsHelper.FrmStage_WindowState = FormWindowState.Normal;
                SettingsHelper.FrmStage_IsFirstTime = false;

                // ClientSize sets the canvas area, while Size, which includes the borders, is what
                // gets saved and centred: a 1920-wide screen and an 800-wide window give X = 960 -
                // 400 = 560.
                ClientSize = Project.DEFAULT_CANVAS_SIZE.ToSize();
                SettingsHelper.FrmStage_Size = Size;

                SettingsHelper.FrmStage_Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - Height / 2);
            }

            // If either coordinate is negative, both are reset, so a location of (-10, 300)
            // becomes (0, 0).
            if (SettingsHelper.FrmStage_Location.X < 0 || SettingsHelper.FrmStage_Location.Y < 0)
            {
                SettingsHelper.FrmStage_Location = new Point(0, 0);
            }

            // Bounds are applied only for the Normal state; for Maximized or Minimized, only
            // WindowState is set below.
            if (SettingsHelper.FrmStage_WindowState == FormWindowState.Normal)
            {
                Size = SettingsHelper.FrmStage_Size;
                Location = SettingsHelper.FrmStage_Location;
            }

            if (WindowState != SettingsHelper.FrmStage_WindowState)
            {
                WindowState = SettingsHelper.FrmStage_WindowState;
            }
        }

        public void SetCurrentStage(Stage stage)
        {
            _currentStage = stage;
            // The stage becomes a child of this form, which moves it out of whatever parent held
            // it before.
            _currentStage.Parent = this;
            DoWindowVisuals();
        }

        private void ManageKeypress(KeyEventArgs keyEventArgs, bool pressed)
        {
            var pressedKey = keyEventArgs.KeyCode;

            // Keys.Menu is the Alt key's code and is passed on as Keys.Alt; the incoming pressed
            // flag is replaced by whether Alt is the only modifier reported.
            if (pressedKey == Keys.Menu)
            {
                pressedKey = Keys.Alt;
                pressed = keyEventArgs.Modifiers == Keys.Alt;
            }

            _currentStage.ManageKeypress(pressedKey, pressed);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPreview lets the form get key events before the focused child does, which the
        /// forwarding to the stage needs, and the Manual start position lets DoWindowVisuals place
        /// the window.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStage));
            this.SuspendLayout();
            // 
            // FrmStage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 192);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FrmStage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmStage";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmStage_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.FrmStage_ResizeEnd);
            this.LocationChanged += new System.EventHandler(this.FrmStage_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmStage_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmStage_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
