using GenIA.Helpers;

namespace GenIA
{
    /// <summary>
    /// The Genie: the program's message box and its activity window.
    /// <para>FrmGenie.Show(message, buttons, icon) asks or tells something: the Genie says the
    /// message in a balloon, with the buttons asked for, and returns the DialogResult of the
    /// button pressed (modal).</para>
    /// <para>The instance made with DialogButtons.None (Program.TheFrmGenie, created at start-up)
    /// is the activity window: a small non-modal window at the bottom right of the main window
    /// that shows what a long task is doing (GeneralHelper.ShowActivityMessage) and its progress
    /// bar (SetProgressBar).</para>
    /// When text to speech is on, the Genie also says its messages aloud.
    /// </summary>
    public partial class FrmGenie : Form
    {
        /// <summary>
        /// (None, OK, YesNo, YesNoCancel). None makes the activity window; OK shows a Continue
        /// button.
        /// </summary>
        public enum DialogButtons
        {
            None = 0,
            OK = 1,
            YesNo = 2,
            YesNoCancel = 3
        }

        /// <summary>
        /// (None, Exclamation, Question)
        /// </summary>
        public enum DialogIcons
        {
            None = 0,
            Exclamation = 1,
            Question = 2
        }

        private const int MARGIN = 10;
        private const int SPACING = 6;
        private const int MINIMUM_PROGRESS_WIDTH = 220;

        private readonly DialogButtons _buttons;
        private readonly DialogIcons _dialogIcon;
        private IWin32Window _dialogOwner;
        private string _activityMessage;
        private Form _followedMainForm;

        /// <summary>
        /// True for the activity window (made with DialogButtons.None), false for a message box.
        /// </summary>
        public bool IsActivityWindow { get => _buttons == DialogButtons.None; }

        public DialogButtons Buttons { get => _buttons; }

        public DialogIcons DialogIcon { get => _dialogIcon; }

        /// <summary>
        /// The message the balloon shows (the current activity for the activity window; null
        /// while it shows none).
        /// </summary>
        public string Message { get => IsActivityWindow ? _activityMessage : BalloonMessage.Message; }

        protected override bool ShowWithoutActivation { get => IsActivityWindow; }

        public FrmGenie(string message, DialogButtons buttons, DialogIcons icon)
        {
            _buttons = buttons;
            _dialogIcon = icon;

            InitializeComponent();
            // Fills BtnYes, BtnNo, BtnCancel and BtnContinue from LabelStrings FrmGenie_*.
            LocalizationHelper.Localize(nameof(FrmGenie), this);
            Text = Application.ProductName;
            Icon = Properties.Resources.LampIcon;
            foreach (var button in new[] { BtnYes, BtnNo, BtnCancel, BtnContinue })
                button.Width = Math.Max(button.Width, TextRenderer.MeasureText(button.Text, button.Font).Width + button.Image.Width + 24);

            PicIcon.Image = icon switch
            {
                DialogIcons.Exclamation => Icons.SmallIcons.Alert,
                DialogIcons.Question => Icons.SmallIcons.Question,
                _ => IsActivityWindow ? Icons.SmallIcons.Wait : null
            };
            PicIcon.Visible = PicIcon.Image != null;

            if (IsActivityWindow)
            {
                FormBorderStyle = FormBorderStyle.None;
                PicGenie.Size = new Size(48, 48);
                BtnYes.Visible = BtnNo.Visible = BtnCancel.Visible = BtnContinue.Visible = false;
                PrgActivity.Visible = false;
                // The window itself is shown by the first activity message.
                _activityMessage = message;
                Tag = message;
                BalloonMessage.ShowMessage(message ?? string.Empty);
            }
            else
            {
                SetButtons(buttons);
                PrgActivity.Visible = false;
                BalloonMessage.ShowMessage(message ?? string.Empty);
                // Code that finds an open Genie (e.g. tests) reads its message here.
                Tag = BalloonMessage.Message;
            }

            LayOutContents();
        }

        #region Message box

        /// <summary>
        /// Shows the message with the buttons and icon asked for and waits for the user. Returns
        /// Yes/No/Cancel for the buttons of those names and OK for Continue. A question closed
        /// without an answer (e.g. Alt+F4) counts as No for YesNo, as Cancel for YesNoCancel and
        /// as OK for OK.
        /// </summary>
        public static DialogResult Show(string message, DialogButtons buttons, DialogIcons icon)
        {
            if (buttons == DialogButtons.None)
                buttons = DialogButtons.OK;

            using var frmGenie = new FrmGenie(message, buttons, icon);
            frmGenie._dialogOwner = GetDialogOwner();
            var result = frmGenie.ShowDialog(frmGenie._dialogOwner);

            return buttons switch
            {
                DialogButtons.OK => DialogResult.OK,
                DialogButtons.YesNo => result == DialogResult.Yes ? DialogResult.Yes : DialogResult.No,
                _ => result is DialogResult.Yes or DialogResult.No ? result : DialogResult.Cancel
            };
        }

        /// <summary>
        /// The window the message box belongs to: the active one (which may be another dialog,
        /// e.g. the settings), else the main window, else none (start-up).
        /// </summary>
        private static Form GetDialogOwner()
        {
            var active = Form.ActiveForm;
            if (active != null && !active.IsDisposed && active.Visible && !(active is FrmGenie { IsActivityWindow: true }))
                return active;

            var main = Program.TheFrmMain;
            return main != null && !main.IsDisposed && main.Visible ? main : null;
        }

        private void SetButtons(DialogButtons buttons)
        {
            BtnYes.Visible = BtnNo.Visible = buttons is DialogButtons.YesNo or DialogButtons.YesNoCancel;
            BtnCancel.Visible = buttons == DialogButtons.YesNoCancel;
            BtnContinue.Visible = buttons == DialogButtons.OK;

            switch (buttons)
            {
                case DialogButtons.YesNo:
                    AcceptButton = BtnYes;
                    CancelButton = BtnNo;
                    break;
                case DialogButtons.YesNoCancel:
                    AcceptButton = BtnYes;
                    CancelButton = BtnCancel;
                    break;
                default:
                    AcceptButton = BtnContinue;
                    CancelButton = BtnContinue;
                    break;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (IsActivityWindow)
                return;

            // Centred on the window it belongs to, or on the screen when there is none.
            var ownerForm = _dialogOwner as Form;
            var ownerBounds = ownerForm != null && ownerForm.Visible && ownerForm.WindowState != FormWindowState.Minimized
                ? ownerForm.Bounds
                : Screen.PrimaryScreen.WorkingArea;
            Location = GeneralHelper.GetCenteredLocation(ownerBounds, Size);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (IsActivityWindow)
                return;

            (AcceptButton as Control)?.Focus();
            Speak(BalloonMessage.Message);
        }

        #endregion

        #region Activity window

        /// <summary>
        /// Shows the activity message (null hides the window and resets its progress bar). A
        /// progress of -1 leaves the bar as it is. The window is painted at once, without running
        /// the message loop, since the task reporting its activity keeps the UI thread busy.
        /// </summary>
        internal void ShowActivity(string message, int progress)
        {
            if (IsDisposed)
                return;

            if (message == null)
            {
                _activityMessage = null;
                Tag = null;
                Hide();
                SetProgressBar(0);
                return;
            }

            if (progress >= 0 && IsProgressBarShown)
                PrgActivity.Value = Math.Min(progress, PrgActivity.Maximum);

            if (message != _activityMessage)
            {
                _activityMessage = message;
                Tag = message;
                BalloonMessage.ShowMessage(message);
                LayOutContents();
                Speak(message);
            }

            bool wasHidden = !Visible;
            if (wasHidden)
            {
                FollowMainWindow();
                SetNewLocation();
                Show();
            }
            else
            {
                SetNewLocation();
            }

            GeneralHelper.PaintNow(this, wasHidden);
        }

        private bool IsProgressBarShown { get => GeneralHelper.IsSetVisible(PrgActivity); }

        /// <summary>
        /// Shows the progress bar with the range 0..maxValue, starting at 0; 0 hides it.
        /// </summary>
        public void SetProgressBar(int maxValue)
        {
            if (IsDisposed)
                return;

            bool show = maxValue > 0;
            PrgActivity.Value = 0;
            if (show)
                PrgActivity.Maximum = maxValue;

            if (IsProgressBarShown != show)
            {
                PrgActivity.Visible = show;
                LayOutContents();
                if (Visible)
                    SetNewLocation();
            }

            if (Visible)
                GeneralHelper.PaintNow(this);
        }

        /// <summary>
        /// Keeps the activity window at the bottom right corner of the main window's client area,
        /// or of the screen while the main window is hidden. Message boxes are centred instead,
        /// so they do not move.
        /// </summary>
        public void SetNewLocation()
        {
            if (IsDisposed || !IsActivityWindow)
                return;

            var main = Program.TheFrmMain;
            var area = main != null && !main.IsDisposed && main.Visible && main.WindowState != FormWindowState.Minimized
                ? main.RectangleToScreen(main.ClientRectangle)
                : Screen.PrimaryScreen.WorkingArea;
            var workingArea = Screen.FromRectangle(area).WorkingArea;

            int x = Math.Max(workingArea.Left, Math.Min(area.Right - Width - MARGIN, workingArea.Right - Width));
            int y = Math.Max(workingArea.Top, Math.Min(area.Bottom - Height - MARGIN, workingArea.Bottom - Height));
            Location = new Point(x, y);
        }

        /// <summary>
        /// The activity window stays above the main window (owned by it) and follows its size;
        /// while there is no visible main window it stays above everything instead.
        /// </summary>
        private void FollowMainWindow()
        {
            var main = Program.TheFrmMain;
            bool hasMain = main != null && !main.IsDisposed && main.Visible;

            Owner = hasMain ? main : null;
            TopMost = !hasMain;

            if (hasMain && _followedMainForm != main)
            {
                if (_followedMainForm != null)
                    _followedMainForm.SizeChanged -= MainForm_SizeChanged;
                main.SizeChanged += MainForm_SizeChanged;
                _followedMainForm = main;
            }
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            SetNewLocation();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The borderless activity window gets a thin frame.
            if (IsActivityWindow)
            {
                using var pen = new Pen(Color.DimGray);
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        #endregion

        #region Layout and speech

        /// <summary>
        /// The Genie at the left with its icon on its shoulder, the balloon pointing at it, then
        /// the progress bar and the buttons (right-aligned) below the balloon; the window is sized
        /// around whatever is visible.
        /// </summary>
        private void LayOutContents()
        {
            SuspendLayout();

            PicGenie.Location = new Point(MARGIN, MARGIN);
            PicIcon.Location = new Point(PicGenie.Right - PicIcon.Width / 2, PicGenie.Top);
            BalloonMessage.Location = new Point(PicGenie.Right + SPACING, MARGIN);

            int contentLeft = BalloonMessage.Left;
            int contentRight = BalloonMessage.Right;
            int top = Math.Max(PicGenie.Bottom, BalloonMessage.Bottom) + SPACING;

            if (IsProgressBarShown)
            {
                contentRight = Math.Max(contentRight, contentLeft + MINIMUM_PROGRESS_WIDTH);
                PrgActivity.SetBounds(contentLeft, top, contentRight - contentLeft, 16);
                top = PrgActivity.Bottom + SPACING;
            }

            var buttons = new[] { BtnYes, BtnNo, BtnCancel, BtnContinue }.Where(GeneralHelper.IsSetVisible).ToList();
            int buttonsWidth = buttons.Sum(b => b.Width) + SPACING * Math.Max(0, buttons.Count - 1);
            contentRight = Math.Max(contentRight, contentLeft + buttonsWidth);
            int x = contentRight - buttonsWidth;
            foreach (var button in buttons)
            {
                button.Location = new Point(x, top);
                x = button.Right + SPACING;
            }

            ClientSize = this.GetControlsBounds(true, MARGIN);

            ResumeLayout(false);
        }

        private static void Speak(string message)
        {
            if (!SettingsHelper.General_TextToSpeech || !message.IsValidString())
                return;

            try
            {
                SpeechHelper.Speak(message, SpeechHelper.Voices.Genie);
            }
            catch (Exception)
            {
                // The spoken copy is an extra: a failing speech engine must not stop the message.
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_followedMainForm != null)
                    _followedMainForm.SizeChanged -= MainForm_SizeChanged;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private PictureBox PicGenie;
        private PictureBox PicIcon;
        private DialogBoxIn BalloonMessage;
        private ProgressBar PrgActivity;
        private Button BtnYes;
        private Button BtnNo;
        private Button BtnCancel;
        private Button BtnContinue;

        private void InitializeComponent()
        {
            PicGenie = new PictureBox();
            PicIcon = new PictureBox();
            BalloonMessage = new DialogBoxIn(DialogBox.DialogTypes.Speak, DialogBox.BalloonTipPositions.LeftTop);
            PrgActivity = new ProgressBar();
            BtnYes = CreateButton(nameof(BtnYes), DialogResult.Yes, Icons.SmallIcons.DialogYes);
            BtnNo = CreateButton(nameof(BtnNo), DialogResult.No, Icons.SmallIcons.DialogNo);
            BtnCancel = CreateButton(nameof(BtnCancel), DialogResult.Cancel, Icons.SmallIcons.DialogCancel);
            BtnContinue = CreateButton(nameof(BtnContinue), DialogResult.OK, Icons.SmallIcons.DialogOK);
            ((System.ComponentModel.ISupportInitialize)PicGenie).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PicIcon).BeginInit();
            SuspendLayout();
            //
            // PicGenie
            //
            PicGenie.Image = Icons.MediumIcons.Help;
            PicGenie.Name = "PicGenie";
            PicGenie.Size = new Size(64, 64);
            PicGenie.SizeMode = PictureBoxSizeMode.Zoom;
            PicGenie.TabStop = false;
            //
            // PicIcon
            //
            PicIcon.BackColor = Color.Transparent;
            PicIcon.Name = "PicIcon";
            PicIcon.Size = new Size(16, 16);
            PicIcon.SizeMode = PictureBoxSizeMode.Zoom;
            PicIcon.TabStop = false;
            //
            // BalloonMessage
            //
            BalloonMessage.MaximumMessageWidth = 360;
            BalloonMessage.Name = "BalloonMessage";
            BalloonMessage.TabStop = false;
            //
            // PrgActivity
            //
            PrgActivity.Name = "PrgActivity";
            PrgActivity.Size = new Size(MINIMUM_PROGRESS_WIDTH, 16);
            PrgActivity.Style = ProgressBarStyle.Continuous;
            //
            // FrmGenie
            //
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.WhiteSmoke;
            ClientSize = new Size(400, 120);
            ControlBox = false;
            Controls.Add(PicIcon);
            Controls.Add(PicGenie);
            Controls.Add(BalloonMessage);
            Controls.Add(PrgActivity);
            Controls.Add(BtnYes);
            Controls.Add(BtnNo);
            Controls.Add(BtnCancel);
            Controls.Add(BtnContinue);
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmGenie";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)PicGenie).EndInit();
            ((System.ComponentModel.ISupportInitialize)PicIcon).EndInit();
            ResumeLayout(false);
        }

        private static Button CreateButton(string name, DialogResult dialogResult, Image image)
        {
            return new Button
            {
                DialogResult = dialogResult,
                Image = image,
                ImageAlign = ContentAlignment.MiddleLeft,
                Name = name,
                Size = new Size(100, 30),
                TextAlign = ContentAlignment.MiddleRight,
                TextImageRelation = TextImageRelation.ImageBeforeText,
                UseVisualStyleBackColor = true
            };
        }

        #endregion
    }
}
