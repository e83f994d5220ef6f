namespace GenIA
{
	partial class ContainerSrcFonts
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
			BtnAddSrcFont = new Button();
			LblFonts = new Label();
			FlwSrcFonts = new FlowLayoutSource();
			SuspendLayout();
			// 
			// BtnAddSrcFont
			// 
			BtnAddSrcFont.BackgroundImageLayout = ImageLayout.Center;
			BtnAddSrcFont.FlatAppearance.BorderSize = 0;
			BtnAddSrcFont.FlatStyle = FlatStyle.Flat;
			BtnAddSrcFont.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point);
			BtnAddSrcFont.ForeColor = SystemColors.ButtonFace;
			BtnAddSrcFont.Image = GenIA.Icons.SmallIcons.Add;
			BtnAddSrcFont.Location = new Point(52, 0);
			BtnAddSrcFont.Name = "BtnAddSrcFont";
			BtnAddSrcFont.Size = new Size(22, 22);
			BtnAddSrcFont.TabIndex = 26;
			BtnAddSrcFont.UseVisualStyleBackColor = true;
			BtnAddSrcFont.MouseClick += BtnAddSrcFont_MouseClick;
			// 
			// LblFonts
			// 
			LblFonts.AutoSize = true;
			LblFonts.Location = new Point(4, 3);
			LblFonts.Name = "LblFonts";
			LblFonts.Size = new Size(47, 15);
			LblFonts.TabIndex = 28;
			LblFonts.Text = "Fonts:";
			LblFonts.SizeChanged += LblFonts_SizeChanged;
			// 
			// FlwSrcFonts
			// 
			FlwSrcFonts.AutoScroll = true;
			FlwSrcFonts.BackColor = SystemColors.Window;
			FlwSrcFonts.BorderStyle = BorderStyle.Fixed3D;
			FlwSrcFonts.Location = new Point(4, 22);
			FlwSrcFonts.Name = "FlwSrcFonts";
			FlwSrcFonts.Size = new Size(219, 174);
			FlwSrcFonts.TabIndex = 32;
			// 
			// SrcFontsContainer
			// 
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(FlwSrcFonts);
			Controls.Add(LblFonts);
			Controls.Add(BtnAddSrcFont);
			Name = "SrcFontsContainer";
			Size = new Size(228, 201);
			EnabledChanged += SrcFontContainer_EnabledChanged;
			SizeChanged += SrcFontContainer_SizeChanged;
			ResumeLayout(false);
			PerformLayout();
		}

		private Button BtnAddSrcFont;
		private Label LblFonts;
		private FlowLayoutSource FlwSrcFonts;
	}
}
