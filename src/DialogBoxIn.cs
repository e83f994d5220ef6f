using GenIA.Localization;

namespace GenIA
{
    /// <summary>
    /// A balloon that shows a message and, when asked, waits for the user's answer: typed text
    /// (Free) or Yes/No buttons (Confirmation). The Genie uses it to show its messages; the Input
    /// and Interact blocks ask through it and await AskAsync.
    /// </summary>
    /// <remarks>
    /// The content (message, answer box, buttons) lives in DialogBox's PnlControls, and DoResize
    /// sizes the balloon around whatever is visible there, so each Show/Ask only has to lay the
    /// content out and call DoResize. The panel is painted in the balloon's fill colour (Ivory)
    /// instead of being transparent, so no platform has to compose nested transparent controls.
    /// </remarks>
    public class DialogBoxIn : DialogBox
    {
        /// <summary>
        /// (Free, Confirmation)
        /// </summary>
        public enum AnswerTypes
        {
            Free = 0,
            Confirmation = 1
        }

        private const int CONTENT_SPACING = 6;
        private const int MINIMUM_ANSWER_WIDTH = 140;
        private static readonly Color BALLOON_FILL_COLOR = Color.Ivory;

        private Label LblMessage;
        private TextBox TxtAnswer;
        private Button BtnAnswerOK;
        private Button BtnConfirmYes;
        private Button BtnConfirmNo;

        /// <summary>
        /// The widest a line of the message may grow before it wraps.
        /// </summary>
        public int MaximumMessageWidth { get; set; } = 320;

        public string Message { get => LblMessage.Text; }

        /// <summary>
        /// The kind of answer of the last question asked.
        /// </summary>
        public AnswerTypes AnswerType { get; private set; }

        /// <summary>
        /// True while a question waits for its answer.
        /// </summary>
        public bool IsAsking { get => _tcs != null && !_tcs.Task.IsCompleted; }

        public DialogBoxIn() : this(DialogTypes.None, BalloonTipPositions.None) { }

        public DialogBoxIn(DialogTypes dialogType, BalloonTipPositions balloonTipPosition, Font font = null)
        {
            DialogType = dialogType;
            BalloonTipPosition = balloonTipPosition;
            DialogFont = font ?? new Font("Segoe UI", 10f, FontStyle.Regular, GraphicsUnit.Point);

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            Name = nameof(DialogBoxIn);
            DoComplement();
            Paint += DialogBox_Paint;
            // The balloon image must exist before the first paint.
            DoResize();
        }

        protected override void DoComplement()
        {
            base.DoComplement();
            PnlControls.BackColor = BALLOON_FILL_COLOR;

            LblMessage = new Label
            {
                Name = nameof(LblMessage),
                AutoSize = false,
                BackColor = BALLOON_FILL_COLOR,
                Font = DialogFont,
                Location = Point.Empty,
                // Drawn the way it is measured in LayOut (TextRenderer), so the text fits.
                UseCompatibleTextRendering = false,
                UseMnemonic = false
            };
            TxtAnswer = new TextBox { Name = nameof(TxtAnswer), Font = DialogFont, Visible = false };
            TxtAnswer.KeyDown += TxtAnswer_KeyDown;
            BtnAnswerOK = new Button
            {
                Name = nameof(BtnAnswerOK),
                BackgroundImage = Icons.SmallIcons.DialogOK,
                BackgroundImageLayout = ImageLayout.Center,
                // Framed, so the button shows whatever its picture.
                FlatStyle = FlatStyle.Standard,
                Size = new Size(30, 26),
                UseVisualStyleBackColor = true,
                Visible = false
            };
            BtnAnswerOK.Click += (s, e) => Answer(TxtAnswer.Text);
            BtnConfirmYes = CreateAnswerButton(nameof(BtnConfirmYes), LabelStrings.DialogBoxIn_Yes, Icons.SmallIcons.DialogYes);
            BtnConfirmYes.Click += (s, e) => Answer(true);
            BtnConfirmNo = CreateAnswerButton(nameof(BtnConfirmNo), LabelStrings.DialogBoxIn_No, Icons.SmallIcons.DialogNo);
            BtnConfirmNo.Click += (s, e) => Answer(false);

            PnlControls.Controls.AddRange(new Control[] { LblMessage, TxtAnswer, BtnAnswerOK, BtnConfirmYes, BtnConfirmNo });
        }

        private Button CreateAnswerButton(string name, string text, Image image)
        {
            var button = new Button
            {
                Name = name,
                Text = text,
                Font = DialogFont,
                Image = image,
                ImageAlign = ContentAlignment.MiddleLeft,
                TextAlign = ContentAlignment.MiddleRight,
                TextImageRelation = TextImageRelation.ImageBeforeText,
                UseVisualStyleBackColor = true,
                Visible = false
            };
            var textSize = TextRenderer.MeasureText(text, DialogFont);
            button.Size = new Size(Math.Max(80, textSize.Width + image.Width + 20), Math.Max(28, textSize.Height + 10));

            return button;
        }

        /// <summary>
        /// Changes the balloon's kind and where its tip points (e.g. to the avatar's side).
        /// </summary>
        public void SetBalloon(DialogTypes dialogType, BalloonTipPositions balloonTipPosition)
        {
            DialogType = dialogType;
            BalloonTipPosition = balloonTipPosition;
            DoResize();
            Invalidate();
        }

        /// <summary>
        /// Shows the message alone, with nothing to answer. A question still waiting is
        /// cancelled. The balloon is sized to the message before it returns, so the caller can
        /// place it by its Size.
        /// </summary>
        public void ShowMessage(string message)
        {
            CancelQuestion();
            LayOut(message, null);
            Show();
            BringToFront();
        }

        /// <summary>
        /// Shows the question and returns its answer once given: the typed text (string) for
        /// Free, true for Yes and false for No (bool) for Confirmation. Terminate() hides the
        /// balloon and cancels the task (awaiting it throws TaskCanceledException).
        /// </summary>
        public Task<object> AskAsync(string message, AnswerTypes answerType)
        {
            CancelQuestion();
            AnswerType = answerType;
            _tcs = new TaskCompletionSource<object>();
            LayOut(message, answerType);
            Show();
            BringToFront();
            if (answerType == AnswerTypes.Free)
                TxtAnswer.Focus();
            else
                BtnConfirmYes.Focus();

            return _tcs.Task;
        }

        private void CancelQuestion()
        {
            if (IsAsking)
                _tcs.SetCanceled();
        }

        private void Answer(object answer)
        {
            if (!IsAsking)
                return;

            Hide();
            _tcs.SetResult(answer);
        }

        private void TxtAnswer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            e.Handled = e.SuppressKeyPress = true;
            Answer(TxtAnswer.Text);
        }

        /// <summary>
        /// Places the message and the controls of the answer type (none when null) from the top
        /// left of the panel and resizes the balloon around them.
        /// </summary>
        private void LayOut(string message, AnswerTypes? answerType)
        {
            LblMessage.Text = message ?? string.Empty;
            LblMessage.Size = TextRenderer.MeasureText(LblMessage.Text.Length == 0 ? " " : LblMessage.Text, DialogFont,
                new Size(MaximumMessageWidth, 0), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);

            TxtAnswer.Visible = BtnAnswerOK.Visible = answerType == AnswerTypes.Free;
            BtnConfirmYes.Visible = BtnConfirmNo.Visible = answerType == AnswerTypes.Confirmation;
            int answerTop = LblMessage.Bottom + CONTENT_SPACING;

            if (answerType == AnswerTypes.Free)
            {
                TxtAnswer.Text = string.Empty;
                TxtAnswer.Location = new Point(0, answerTop);
                TxtAnswer.Width = Math.Max(MINIMUM_ANSWER_WIDTH, LblMessage.Width - BtnAnswerOK.Width - CONTENT_SPACING);
                BtnAnswerOK.Location = new Point(TxtAnswer.Right + CONTENT_SPACING, answerTop + (TxtAnswer.Height - BtnAnswerOK.Height) / 2);
            }
            else if (answerType == AnswerTypes.Confirmation)
            {
                BtnConfirmYes.Location = new Point(0, answerTop);
                BtnConfirmNo.Location = new Point(BtnConfirmYes.Right + CONTENT_SPACING, answerTop);
            }

            DoResize();
            Invalidate(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CancelQuestion();
            }
            base.Dispose(disposing);
        }
    }
}
