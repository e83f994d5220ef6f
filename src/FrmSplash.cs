/*
 * Shows a borderless, topmost splash image and, once that image is on screen, builds and shows the
 * main form and the shared dialog. The image is chosen by the language setting and drawn in
 * OnPaint over a background that the transparency key hides. Pressing R asks whether to reset
 * settings to defaults. The reset disposes both forms and runs the loading again, deferred while a
 * load is still in progress.
 */
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Properties;
using System.Drawing.Drawing2D;
using System.Runtime.Versioning;

namespace GenIA
{
    [SupportedOSPlatform("windows")]
    public partial class FrmSplash : Form
    {
        private readonly Bitmap splashImage;
        /// <summary>
        /// Used as both the back colour and the transparency key, so every pixel of this colour,
        /// including the background, is not shown; only the image's other pixels appear.
        /// </summary>
        private static readonly Color TRANSPARENT_KEY_COLOR = Color.FromArgb(50, 20, 40);

        public FrmSplash()
        {
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            DoubleBuffered = true;

            BackColor = TRANSPARENT_KEY_COLOR;
            TransparencyKey = TRANSPARENT_KEY_COLOR;
            AllowTransparency = true;

            // pt-BR picks one image and any other setting picks the other. The client area is
            // sized to the image so the image fills the form exactly.
            splashImage = SettingsHelper.General_Language == "pt-BR" ? Resources.Splash2026_PTBR : Resources.Splash2026_ENUS;
            ClientSize = splashImage.Size;
        }

        private void FrmSplash_Load(object sender, EventArgs e)
        {
            LocalizationHelper.Localize(typeof(FrmSplash).Name, this);
        }

        private void FrmSplash_Shown(object sender, EventArgs e)
        {
            // Loading starts on Shown rather than on Load so the splash is already visible while
            // the main form is built.
            ContinueLoad();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.CompositingMode = CompositingMode.SourceOver;
            e.Graphics.DrawImage(splashImage, 0, 0, splashImage.Width, splashImage.Height);
        }

        private void FrmSplash_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.R)
            {
                DialogResult result = MessageBox.Show(MessageStrings.Application_ResetQuestion, LabelStrings.Application_Reset, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The key arrives inside the loading's DoEvents; the reset then waits until
                    // that loading has returned, so no Load goes on with a disposed window.
                    if (_isLoading)
                        _isResetPending = true;
                    else
                        ResetAndContinueLoad();
                }
            }
        }

        private static bool _isLoading;
        private static bool _isResetPending;

        private static void ResetAndContinueLoad()
        {
            // The ?. operator skips a form that has not been created.
            Program.TheFrmMain?.Dispose();
            Program.TheFrmGenie?.Dispose();
            SettingsHelper.ResetToDefaults();
            ContinueLoad();
        }

        private static void ContinueLoad()
        {
            // The flag covers the DoEvents call, during which this form can paint and receive the
            // R key. While it is set, the key handler defers the reset instead of running it.
            _isLoading = true;
            Application.DoEvents();
            Project.SetupBaseFolders(false, true, false);
            Program.TheFrmMain = new FrmMain();
            Program.TheFrmGenie = new(null, FrmGenie.DialogButtons.None, FrmGenie.DialogIcons.None);
            Program.TheFrmMain.Show();
            _isLoading = false;
            // A reset requested during DoEvents runs here: it disposes the forms just created and
            // loads again with default settings.
            if (_isResetPending)
            {
                _isResetPending = false;
                ResetAndContinueLoad();
            }
        }
    }
}
