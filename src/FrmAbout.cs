/*
 * Shows the About dialog: the constructor builds the controls, fills the title, labels and version
 * with localized text, then places everything in code, since the designer gives no control a
 * position. The labels stack at the right of the logo at their measured sizes, and the dialog is
 * sized around them and the OK button, so layout has to come after the texts are set.
 */
using GenIA.Helpers;
using GenIA.Localization;

namespace GenIA
{
    /// <summary>
    /// The About dialog (Tools menu): the program's title, its origin, authorship, licence and
    /// version. The texts come from LabelStrings FrmAbout_*, so the labels keep those key names.
    /// </summary>
    public partial class FrmAbout : Form
    {
        /// <summary>
        /// Raw pixels: with AutoScaleMode None, nothing rescales them.
        /// </summary>
        private const int MARGIN = 12;
        private const int LINE_SPACING = 4;
        private const int PARAGRAPH_SPACING = 12;

        public FrmAbout()
        {
            InitializeComponent();

            Text = LabelStrings.FrmMain_StpBtnToolsAbout;
            LocalizationHelper.Localize(Name, this);
            LblVersion.Text = $"{LabelStrings.Version} {GeneralHelper.SemanticVersionString(null, 3)}";

            // Runs last because label sizes depend on the localized texts set above.
            LayOutContents();
        }

        /// <summary>
        /// The lamp at the left and the texts stacked at its right in three groups (title,
        /// origin, rights), the OK button below them; the dialog is sized around its contents, so
        /// longer translations fit.
        /// </summary>
        private void LayOutContents()
        {
            PicLogo.Location = new Point(MARGIN, MARGIN);
            int left = PicLogo.Right + MARGIN;
            int top = MARGIN;

            foreach (var group in new[]
            {
                new Label[] { LblMainTitle, LblThesisTitle, LblVersion },
                new Label[] { LblEducationalProduct, LblFinanced },
                new Label[] { LblCopyright, LblLicensing, LblCCBYNCSA }
            })
            {
                foreach (var label in group)
                {
                    label.Location = new Point(left, top);
                    // Setting the size now makes Bottom, read on the next line, match the current
                    // text.
                    label.Size = label.PreferredSize;
                    top = label.Bottom + LINE_SPACING;
                }
                // Widens the gap after a group from 4 to 12: a last label ending at 40 leaves top
                // at 44, then 52.
                top += PARAGRAPH_SPACING - LINE_SPACING;
            }

            var contents = this.GetControlsBounds(true);
            // Right-aligned to the contents so far, but never left of the text column.
            BtnOK.Location = new Point(Math.Max(left, contents.Width - BtnOK.Width), top);
            // Measured after the button is placed, so the dialog also covers it.
            ClientSize = this.GetControlsBounds(true, MARGIN);
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private PictureBox PicLogo;
        private Label LblMainTitle;
        private Label LblThesisTitle;
        private Label LblVersion;
        private Label LblEducationalProduct;
        private Label LblFinanced;
        private Label LblCopyright;
        private Label LblLicensing;
        private Label LblCCBYNCSA;
        private Button BtnOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BtnOK is both AcceptButton and CancelButton, so Enter and Esc both close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            PicLogo = new PictureBox();
            LblMainTitle = new Label();
            LblThesisTitle = new Label();
            LblVersion = new Label();
            LblEducationalProduct = new Label();
            LblFinanced = new Label();
            LblCopyright = new Label();
            LblLicensing = new Label();
            LblCCBYNCSA = new Label();
            BtnOK = new Button();
            ((System.ComponentModel.ISupportInitialize)PicLogo).BeginInit();
            SuspendLayout();
            //
            // PicLogo
            //
            PicLogo.Image = Properties.Resources.LampIcon.ToBitmap();
            PicLogo.Name = "PicLogo";
            PicLogo.Size = new Size(64, 64);
            PicLogo.SizeMode = PictureBoxSizeMode.Zoom;
            PicLogo.TabStop = false;
            //
            // LblMainTitle
            //
            LblMainTitle.AutoSize = true;
            LblMainTitle.Font = new Font("Segoe UI", 18F, FontStyle.Bold, GraphicsUnit.Point);
            LblMainTitle.Name = "LblMainTitle";
            LblMainTitle.Text = "GenIA";
            //
            // LblThesisTitle
            //
            LblThesisTitle.AutoSize = true;
            LblThesisTitle.Font = new Font("Segoe UI", 11.25F, FontStyle.Italic, GraphicsUnit.Point);
            LblThesisTitle.Name = "LblThesisTitle";
            //
            // LblVersion
            //
            LblVersion.AutoSize = true;
            LblVersion.Name = "LblVersion";
            //
            // LblEducationalProduct
            //
            LblEducationalProduct.AutoSize = true;
            LblEducationalProduct.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            LblEducationalProduct.Name = "LblEducationalProduct";
            //
            // LblFinanced
            //
            LblFinanced.AutoSize = true;
            LblFinanced.Name = "LblFinanced";
            //
            // LblCopyright
            //
            LblCopyright.AutoSize = true;
            LblCopyright.Name = "LblCopyright";
            //
            // LblLicensing
            //
            LblLicensing.AutoSize = true;
            LblLicensing.Name = "LblLicensing";
            //
            // LblCCBYNCSA
            //
            LblCCBYNCSA.AutoSize = true;
            LblCCBYNCSA.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            LblCCBYNCSA.Name = "LblCCBYNCSA";
            //
            // BtnOK
            //
            BtnOK.BackgroundImage = Icons.SmallIcons.DialogOK;
            BtnOK.BackgroundImageLayout = ImageLayout.Center;
            BtnOK.DialogResult = DialogResult.OK;
            // A standard (framed) button, unlike the flat ones of the other dialogs, so it shows
            // even where its picture is missing.
            BtnOK.FlatStyle = FlatStyle.Standard;
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(32, 28);
            BtnOK.TabIndex = 0;
            BtnOK.UseVisualStyleBackColor = true;
            //
            // FrmAbout
            //
            AcceptButton = BtnOK;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = BtnOK;
            ClientSize = new Size(420, 300);
            Controls.Add(PicLogo);
            Controls.Add(LblMainTitle);
            Controls.Add(LblThesisTitle);
            Controls.Add(LblVersion);
            Controls.Add(LblEducationalProduct);
            Controls.Add(LblFinanced);
            Controls.Add(LblCopyright);
            Controls.Add(LblLicensing);
            Controls.Add(LblCCBYNCSA);
            Controls.Add(BtnOK);
            Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Properties.Resources.LampIcon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmAbout";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)PicLogo).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
