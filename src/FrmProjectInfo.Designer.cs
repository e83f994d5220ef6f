using GenIA.Icons;

namespace GenIA
{
    partial class FrmProjectInfo
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LblTitle = new Label();
            this.TxtTitle = new TextBox();
            this.LblDescription = new Label();
            this.TxtDescription = new TextBox();
            this.LblAuthorship = new Label();
            this.TxtAuthorship = new TextBox();
            this.LblKeywords = new Label();
            this.TxtKeywords = new TextBox();
            this.LblCreationDate = new Label();
            this.TxtVersion = new TextBox();
            this.LblLanguage = new Label();
            this.CboLanguage = new ComboBox();
            this.LblVersion = new Label();
            this.LblCanvasSize = new Label();
            this.TxtCanvasSizeW = new TextBox();
            this.LblX = new Label();
            this.TxtCanvasSizeH = new TextBox();
            this.BtnCancel = new Button();
            this.BtnOK = new Button();
            this.DtpCreationDate = new DateTimePicker();
            this.SuspendLayout();
            // 
            // LblTitle
            // 
            this.LblTitle.AutoSize = true;
            this.LblTitle.Font = new Font("Segoe UI", 9.75F);
            this.LblTitle.Location = new Point(12, 13);
            this.LblTitle.Name = "LblTitle";
            this.LblTitle.Size = new Size(35, 17);
            this.LblTitle.TabIndex = 19;
            this.LblTitle.Text = "Title:";
            // 
            // TxtTitle
            // 
            this.TxtTitle.BackColor = SystemColors.Window;
            this.TxtTitle.Font = new Font("Segoe UI", 9.75F);
            this.TxtTitle.Location = new Point(12, 33);
            this.TxtTitle.Name = "TxtTitle";
            this.TxtTitle.Size = new Size(600, 25);
            this.TxtTitle.TabIndex = 1;
            // 
            // LblDescription
            // 
            this.LblDescription.AutoSize = true;
            this.LblDescription.Font = new Font("Segoe UI", 9.75F);
            this.LblDescription.Location = new Point(12, 71);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.Size = new Size(77, 17);
            this.LblDescription.TabIndex = 20;
            this.LblDescription.Text = "Description:";
            // 
            // TxtDescription
            // 
            this.TxtDescription.Font = new Font("Segoe UI", 9.75F);
            this.TxtDescription.Location = new Point(12, 91);
            this.TxtDescription.Multiline = true;
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.Size = new Size(600, 71);
            this.TxtDescription.TabIndex = 2;
            // 
            // LblAuthorship
            // 
            this.LblAuthorship.AutoSize = true;
            this.LblAuthorship.Font = new Font("Segoe UI", 9.75F);
            this.LblAuthorship.Location = new Point(12, 176);
            this.LblAuthorship.Name = "LblAuthorship";
            this.LblAuthorship.Size = new Size(74, 17);
            this.LblAuthorship.TabIndex = 21;
            this.LblAuthorship.Text = "Authorship:";
            // 
            // TxtAuthorship
            // 
            this.TxtAuthorship.Font = new Font("Segoe UI", 9.75F);
            this.TxtAuthorship.Location = new Point(12, 196);
            this.TxtAuthorship.Name = "TxtAuthorship";
            this.TxtAuthorship.Size = new Size(600, 25);
            this.TxtAuthorship.TabIndex = 3;
            // 
            // LblKeywords
            // 
            this.LblKeywords.AutoSize = true;
            this.LblKeywords.Font = new Font("Segoe UI", 9.75F);
            this.LblKeywords.Location = new Point(12, 238);
            this.LblKeywords.Name = "LblKeywords";
            this.LblKeywords.Size = new Size(68, 17);
            this.LblKeywords.TabIndex = 22;
            this.LblKeywords.Text = "Keywords:";
            // 
            // TxtKeywords
            // 
            this.TxtKeywords.Font = new Font("Segoe UI", 9.75F);
            this.TxtKeywords.Location = new Point(12, 258);
            this.TxtKeywords.Name = "TxtKeywords";
            this.TxtKeywords.Size = new Size(600, 25);
            this.TxtKeywords.TabIndex = 4;
            // 
            // LblCreationDate
            // 
            this.LblCreationDate.AutoSize = true;
            this.LblCreationDate.Font = new Font("Segoe UI", 9.75F);
            this.LblCreationDate.Location = new Point(12, 300);
            this.LblCreationDate.Name = "LblCreationDate";
            this.LblCreationDate.Size = new Size(90, 17);
            this.LblCreationDate.TabIndex = 23;
            this.LblCreationDate.Text = "Creation date:";
            // 
            // TxtVersion
            // 
            this.TxtVersion.BackColor = SystemColors.Control;
            this.TxtVersion.Font = new Font("Segoe UI", 9.75F);
            this.TxtVersion.Location = new Point(12, 378);
            this.TxtVersion.Name = "TxtVersion";
            this.TxtVersion.ReadOnly = true;
            this.TxtVersion.Size = new Size(113, 25);
            this.TxtVersion.TabIndex = 6;
            this.TxtVersion.TextAlign = HorizontalAlignment.Right;
            // 
            // LblLanguage
            // 
            this.LblLanguage.AutoSize = true;
            this.LblLanguage.Font = new Font("Segoe UI", 9.75F);
            this.LblLanguage.Location = new Point(293, 300);
            this.LblLanguage.Name = "LblLanguage";
            this.LblLanguage.Size = new Size(68, 17);
            this.LblLanguage.TabIndex = 24;
            this.LblLanguage.Text = "Language:";
            // 
            // CboLanguage
            // 
            this.CboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CboLanguage.Font = new Font("Segoe UI", 9.75F);
            this.CboLanguage.FormattingEnabled = true;
            this.CboLanguage.Location = new Point(293, 320);
            this.CboLanguage.Name = "CboLanguage";
            this.CboLanguage.Size = new Size(319, 25);
            this.CboLanguage.TabIndex = 7;
            // 
            // LblVersion
            // 
            this.LblVersion.AutoSize = true;
            this.LblVersion.Font = new Font("Segoe UI", 9.75F);
            this.LblVersion.Location = new Point(12, 358);
            this.LblVersion.Name = "LblVersion";
            this.LblVersion.Size = new Size(54, 17);
            this.LblVersion.TabIndex = 25;
            this.LblVersion.Text = "Version:";
            // 
            // LblCanvasSize
            // 
            this.LblCanvasSize.AutoSize = true;
            this.LblCanvasSize.Font = new Font("Segoe UI", 9.75F);
            this.LblCanvasSize.Location = new Point(293, 358);
            this.LblCanvasSize.Name = "LblCanvasSize";
            this.LblCanvasSize.Size = new Size(78, 17);
            this.LblCanvasSize.TabIndex = 26;
            this.LblCanvasSize.Text = "Canvas size:";
            // 
            // TxtCanvasSizeW
            // 
            this.TxtCanvasSizeW.Font = new Font("Segoe UI", 9.75F);
            this.TxtCanvasSizeW.Location = new Point(293, 378);
            this.TxtCanvasSizeW.Name = "TxtCanvasSizeW";
            this.TxtCanvasSizeW.Size = new Size(52, 25);
            this.TxtCanvasSizeW.TabIndex = 8;
            this.TxtCanvasSizeW.TextAlign = HorizontalAlignment.Right;
            // 
            // LblX
            // 
            this.LblX.AutoSize = true;
            this.LblX.Font = new Font("Segoe UI", 9.75F);
            this.LblX.Location = new Point(348, 381);
            this.LblX.Name = "LblX";
            this.LblX.Size = new Size(14, 17);
            this.LblX.TabIndex = 18;
            this.LblX.Text = "x";
            // 
            // TxtCanvasSizeH
            // 
            this.TxtCanvasSizeH.Font = new Font("Segoe UI", 9.75F);
            this.TxtCanvasSizeH.Location = new Point(363, 378);
            this.TxtCanvasSizeH.Name = "TxtCanvasSizeH";
            this.TxtCanvasSizeH.Size = new Size(53, 25);
            this.TxtCanvasSizeH.TabIndex = 9;
            this.TxtCanvasSizeH.TextAlign = HorizontalAlignment.Right;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackgroundImage = SmallIcons.DialogCancel;
            this.BtnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.BtnCancel.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
            this.BtnCancel.FlatStyle = FlatStyle.Flat;
            this.BtnCancel.ForeColor = SystemColors.ButtonFace;
            this.BtnCancel.Location = new Point(560, 379);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new Size(24, 24);
            this.BtnCancel.TabIndex = 10;
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += this.BtnCancel_Click;
            // 
            // BtnOK
            // 
            this.BtnOK.BackgroundImage = SmallIcons.DialogOK;
            this.BtnOK.BackgroundImageLayout = ImageLayout.Center;
            this.BtnOK.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
            this.BtnOK.FlatStyle = FlatStyle.Flat;
            this.BtnOK.ForeColor = SystemColors.ButtonFace;
            this.BtnOK.Location = new Point(588, 379);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new Size(24, 24);
            this.BtnOK.TabIndex = 11;
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += this.BtnOK_Click;
            // 
            // DtpCreationDate
            // 
            this.DtpCreationDate.Format = DateTimePickerFormat.Short;
            this.DtpCreationDate.Location = new Point(12, 322);
            this.DtpCreationDate.Name = "DtpCreationDate";
            this.DtpCreationDate.Size = new Size(113, 23);
            this.DtpCreationDate.TabIndex = 5;
            // 
            // FrmProjectInfo
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 421);
            this.ControlBox = false;
            this.Controls.Add(this.DtpCreationDate);
            this.Controls.Add(this.LblTitle);
            this.Controls.Add(this.TxtTitle);
            this.Controls.Add(this.LblDescription);
            this.Controls.Add(this.TxtDescription);
            this.Controls.Add(this.LblAuthorship);
            this.Controls.Add(this.TxtAuthorship);
            this.Controls.Add(this.LblKeywords);
            this.Controls.Add(this.TxtKeywords);
            this.Controls.Add(this.LblCreationDate);
            this.Controls.Add(this.TxtVersion);
            this.Controls.Add(this.LblLanguage);
            this.Controls.Add(this.CboLanguage);
            this.Controls.Add(this.LblVersion);
            this.Controls.Add(this.LblCanvasSize);
            this.Controls.Add(this.TxtCanvasSizeW);
            this.Controls.Add(this.LblX);
            this.Controls.Add(this.TxtCanvasSizeH);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmProjectInfo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FrmProjectInfo";
            this.Load += this.FrmProjectInfo_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label LblTitle;
        private TextBox TxtTitle;
        private Label LblDescription;
        private TextBox TxtDescription;
        private Label LblAuthorship;
        private TextBox TxtAuthorship;
        private Label LblKeywords;
        private TextBox TxtKeywords;
        private Label LblCreationDate;
        private TextBox TxtVersion;
        private Label LblLanguage;
        private ComboBox CboLanguage;
        private Label LblVersion;
        private Label LblCanvasSize;
        private TextBox TxtCanvasSizeW;
        private Label LblX;
        private TextBox TxtCanvasSizeH;
        private Button BtnCancel;
        private Button BtnOK;
        private DateTimePicker DtpCreationDate;
    }
}
