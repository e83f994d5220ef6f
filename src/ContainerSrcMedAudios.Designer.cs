namespace GenIA
{
	partial class ContainerSrcMedAudios
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			LblAudios = new Label();
			BtnAddSrcMedAudio = new Button();
			FlwSrcMedAudios = new FlowLayoutSource();
			LblSeparator1 = new Label();
			ChkShowInternal = new CheckBox();
			SuspendLayout();
			// 
			// LblAudios
			// 
			LblAudios.AutoSize = true;
			LblAudios.Location = new Point(4, 3);
			LblAudios.Name = "LblAudios";
			LblAudios.Size = new Size(49, 15);
			LblAudios.TabIndex = 24;
			LblAudios.Text = "Audios:";
			LblAudios.SizeChanged += Controls_SizeChanged;
			// 
			// BtnAddSrcMedAudio
			// 
			BtnAddSrcMedAudio.BackgroundImageLayout = ImageLayout.None;
			BtnAddSrcMedAudio.FlatAppearance.BorderSize = 0;
			BtnAddSrcMedAudio.FlatStyle = FlatStyle.Flat;
			BtnAddSrcMedAudio.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point);
			BtnAddSrcMedAudio.ForeColor = SystemColors.ButtonFace;
			BtnAddSrcMedAudio.Image = GenIA.Icons.SmallIcons.Add;
			BtnAddSrcMedAudio.Location = new Point(55, 0);
			BtnAddSrcMedAudio.Name = "BtnAddSrcMedAudio";
			BtnAddSrcMedAudio.Size = new Size(22, 22);
			BtnAddSrcMedAudio.TabIndex = 26;
			BtnAddSrcMedAudio.UseVisualStyleBackColor = true;
			BtnAddSrcMedAudio.MouseClick += BtnAddSrcMedAudio_MouseClick;
			// 
			// FlwSrcMedAudios
			// 
			FlwSrcMedAudios.AutoScroll = true;
			FlwSrcMedAudios.BackColor = SystemColors.Window;
			FlwSrcMedAudios.BorderStyle = BorderStyle.Fixed3D;
			FlwSrcMedAudios.Location = new Point(4, 22);
			FlwSrcMedAudios.Name = "FlwSrcMedAudios";
			FlwSrcMedAudios.Size = new Size(219, 174);
			FlwSrcMedAudios.TabIndex = 33;
			// 
			// LblSeparator1
			// 
			LblSeparator1.BorderStyle = BorderStyle.Fixed3D;
			LblSeparator1.Location = new Point(84, 1);
			LblSeparator1.Name = "LblSeparator1";
			LblSeparator1.Size = new Size(2, 20);
			LblSeparator1.TabIndex = 37;
			// 
			// ChkShowInternal
			// 
			ChkShowInternal.AutoSize = true;
			ChkShowInternal.Checked = true;
			ChkShowInternal.CheckState = CheckState.Checked;
			ChkShowInternal.Location = new Point(92, 2);
			ChkShowInternal.Name = "ChkShowInternal";
			ChkShowInternal.Size = new Size(139, 19);
			ChkShowInternal.TabIndex = 38;
			ChkShowInternal.Text = "Show internal sounds";
			ChkShowInternal.UseVisualStyleBackColor = true;
			ChkShowInternal.CheckedChanged += ChkShowInternal_CheckedChanged;
			// 
			// SrcMedAudiosContainer
			// 
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(ChkShowInternal);
			Controls.Add(LblSeparator1);
			Controls.Add(FlwSrcMedAudios);
			Controls.Add(LblAudios);
			Controls.Add(BtnAddSrcMedAudio);
			Name = "SrcMedAudiosContainer";
			Size = new Size(241, 213);
			EnabledChanged += SrcMedAudioContainer_EnabledChanged;
			SizeChanged += SrcMedAudioContainer_SizeChanged;
			ResumeLayout(false);
			PerformLayout();
		}

		private Label LblAudios;
		private Button BtnAddSrcMedAudio;
		private FlowLayoutSource FlwSrcMedAudios;
		private Label LblSeparator1;
		private CheckBox ChkShowInternal;
	}
}
