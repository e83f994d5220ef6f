using GenIA.Icons;
using GenIA.Localization;

namespace GenIA
{
	partial class FrmGeneralSettings
	{
		/// <summary>
		/// Variável de designer necessária.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Limpar os recursos que estão sendo usados.
		/// </summary>
		/// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Método necessário para suporte ao Designer - não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.RdbGraphicsQualityUltra = new System.Windows.Forms.RadioButton();
			this.RdbGraphicsQualityHigh = new System.Windows.Forms.RadioButton();
			this.RdbGraphicsQualityMedium = new System.Windows.Forms.RadioButton();
			this.RdbGraphicsQualityLow = new System.Windows.Forms.RadioButton();
			this.GrpGraphicsQuality = new System.Windows.Forms.GroupBox();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnOK = new System.Windows.Forms.Button();
			this.ChkTextToSpeech = new System.Windows.Forms.CheckBox();
			this.ChkAutoSave = new System.Windows.Forms.CheckBox();
			this.GrpGraphicsQuality.SuspendLayout();
			this.SuspendLayout();
			// 
			// RdbGraphicsQualityUltra
			// 
			this.RdbGraphicsQualityUltra.AutoSize = true;
			this.RdbGraphicsQualityUltra.Location = new System.Drawing.Point(196, 22);
			this.RdbGraphicsQualityUltra.Name = "RdbGraphicsQualityUltra";
			this.RdbGraphicsQualityUltra.Size = new System.Drawing.Size(50, 19);
			this.RdbGraphicsQualityUltra.TabIndex = 3;
			this.RdbGraphicsQualityUltra.TabStop = true;
			this.RdbGraphicsQualityUltra.Text = "Ultra";
			this.RdbGraphicsQualityUltra.UseVisualStyleBackColor = true;
			this.RdbGraphicsQualityUltra.CheckedChanged += new System.EventHandler(this.RdbGraphicsQuality_CheckedChanged);
			// 
			// RdbGraphicsQualityHigh
			// 
			this.RdbGraphicsQualityHigh.AutoSize = true;
			this.RdbGraphicsQualityHigh.Location = new System.Drawing.Point(139, 22);
			this.RdbGraphicsQualityHigh.Name = "RdbGraphicsQualityHigh";
			this.RdbGraphicsQualityHigh.Size = new System.Drawing.Size(51, 19);
			this.RdbGraphicsQualityHigh.TabIndex = 2;
			this.RdbGraphicsQualityHigh.TabStop = true;
			this.RdbGraphicsQualityHigh.Text = "High";
			this.RdbGraphicsQualityHigh.UseVisualStyleBackColor = true;
			this.RdbGraphicsQualityHigh.CheckedChanged += new System.EventHandler(this.RdbGraphicsQuality_CheckedChanged);
			// 
			// RdbGraphicsQualityMedium
			// 
			this.RdbGraphicsQualityMedium.AutoSize = true;
			this.RdbGraphicsQualityMedium.Checked = true;
			this.RdbGraphicsQualityMedium.Location = new System.Drawing.Point(63, 22);
			this.RdbGraphicsQualityMedium.Name = "RdbGraphicsQualityMedium";
			this.RdbGraphicsQualityMedium.Size = new System.Drawing.Size(70, 19);
			this.RdbGraphicsQualityMedium.TabIndex = 1;
			this.RdbGraphicsQualityMedium.TabStop = true;
			this.RdbGraphicsQualityMedium.Text = "Medium";
			this.RdbGraphicsQualityMedium.UseVisualStyleBackColor = true;
			this.RdbGraphicsQualityMedium.CheckedChanged += new System.EventHandler(this.RdbGraphicsQuality_CheckedChanged);
			// 
			// RdbGraphicsQualityLow
			// 
			this.RdbGraphicsQualityLow.AutoSize = true;
			this.RdbGraphicsQualityLow.Location = new System.Drawing.Point(10, 22);
			this.RdbGraphicsQualityLow.Name = "RdbGraphicsQualityLow";
			this.RdbGraphicsQualityLow.Size = new System.Drawing.Size(47, 19);
			this.RdbGraphicsQualityLow.TabIndex = 0;
			this.RdbGraphicsQualityLow.Text = "Low";
			this.RdbGraphicsQualityLow.UseVisualStyleBackColor = true;
			this.RdbGraphicsQualityLow.CheckedChanged += new System.EventHandler(this.RdbGraphicsQuality_CheckedChanged);
			// 
			// GrpGraphicsQuality
			// 
			this.GrpGraphicsQuality.Controls.Add(this.RdbGraphicsQualityUltra);
			this.GrpGraphicsQuality.Controls.Add(this.RdbGraphicsQualityMedium);
			this.GrpGraphicsQuality.Controls.Add(this.RdbGraphicsQualityHigh);
			this.GrpGraphicsQuality.Controls.Add(this.RdbGraphicsQualityLow);
			this.GrpGraphicsQuality.Location = new System.Drawing.Point(8, 8);
			this.GrpGraphicsQuality.Name = "GrpGraphicsQuality";
			this.GrpGraphicsQuality.Size = new System.Drawing.Size(301, 54);
			this.GrpGraphicsQuality.TabIndex = 1;
			this.GrpGraphicsQuality.TabStop = false;
			this.GrpGraphicsQuality.Text = "Global graphics quality:";
			// 
			// ChkTextToSpeech
			// 
			this.ChkTextToSpeech.AutoSize = true;
			this.ChkTextToSpeech.Location = new System.Drawing.Point(18, 69);
			this.ChkTextToSpeech.Name = "ChkTextToSpeech";
			this.ChkTextToSpeech.Size = new System.Drawing.Size(172, 19);
			this.ChkTextToSpeech.TabIndex = 4;
			this.ChkTextToSpeech.Text = "Text to speech on messages";
			this.ChkTextToSpeech.UseVisualStyleBackColor = true;
			this.ChkTextToSpeech.CheckedChanged += new System.EventHandler(this.ChkTextToSpeech_CheckedChanged);
			// 
			// ChkAutoSave
			// 
			this.ChkAutoSave.AutoSize = true;
			this.ChkAutoSave.Location = new System.Drawing.Point(18, 94);
			this.ChkAutoSave.Name = "ChkAutoSave";
			this.ChkAutoSave.Size = new System.Drawing.Size(176, 19);
			this.ChkAutoSave.TabIndex = 5;
			this.ChkAutoSave.Text = "Auto-salvamento do projeto";
			this.ChkAutoSave.UseVisualStyleBackColor = true;
			this.ChkAutoSave.CheckedChanged += new System.EventHandler(this.ChkAutoSave_CheckedChanged);
			// 
			// BtnCancel
			// 
			this.BtnCancel.BackgroundImage = global::GenIA.Icons.SmallIcons.DialogCancel;
			this.BtnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.BtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BtnCancel.ForeColor = System.Drawing.SystemColors.ButtonFace;
			this.BtnCancel.Location = new System.Drawing.Point(257, 89);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(24, 24);
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.UseVisualStyleBackColor = true;
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnOK
			// 
			this.BtnOK.BackgroundImage = global::GenIA.Icons.SmallIcons.DialogOK;
			this.BtnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.BtnOK.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
			this.BtnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BtnOK.ForeColor = System.Drawing.SystemColors.ButtonFace;
			this.BtnOK.Location = new System.Drawing.Point(285, 89);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(24, 24);
			this.BtnOK.TabIndex = 7;
			this.BtnOK.UseVisualStyleBackColor = true;
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// FrmGeneralSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(317, 123);
			this.ControlBox = false;
			this.Controls.Add(this.ChkAutoSave);
			this.Controls.Add(this.ChkTextToSpeech);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.GrpGraphicsQuality);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FrmGeneralSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FrmSettings";
			this.Load += new System.EventHandler(this.FrmGeneralSettings_Load);
			this.GrpGraphicsQuality.ResumeLayout(false);
			this.GrpGraphicsQuality.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.RadioButton RdbGraphicsQualityUltra;
		private System.Windows.Forms.RadioButton RdbGraphicsQualityHigh;
		private System.Windows.Forms.RadioButton RdbGraphicsQualityMedium;
		private System.Windows.Forms.RadioButton RdbGraphicsQualityLow;
		private System.Windows.Forms.GroupBox GrpGraphicsQuality;
		private System.Windows.Forms.CheckBox ChkTextToSpeech;
		private System.Windows.Forms.CheckBox ChkAutoSave;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
	}
}
