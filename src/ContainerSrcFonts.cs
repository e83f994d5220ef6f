/*
 * Shows font sources in a scrollable flow panel below an add button; the constructor makes that
 * panel SrcFont.DefaultParent, and each click creates a SrcFont with drawing suspended and a wait
 * cursor shown.
 */
using GenIA.Helpers;
using GenIA.Icons;

namespace GenIA
{
	public partial class ContainerSrcFonts : ContainerSourceControls
	{
		public ContainerSrcFonts()
		{
			InitializeComponent();

			Dock = DockStyle.Fill;

			SrcFont.DefaultParent = FlwSrcFonts;

			BackColor = ProgControl.UnselectedValueControlBackColor;
			BtnAddSrcFont.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
			// The button takes the hidden label's place at the left edge.
			BtnAddSrcFont.Left = LblFonts.Left;
			LblFonts.Hide();
		}

		private void SrcFontContainer_EnabledChanged(object sender, EventArgs e)
		{			
			FlwSrcFonts.BackColor = Enabled ? SystemColors.Window : SystemColors.Control;
		}

		private void SrcFontContainer_SizeChanged(object sender, EventArgs e)
		{
			// Leaves 4 pixels on each side and below the hidden label, whose Bottom is 18; a 228
			// by 201 client gives a 220 by 179 panel.
			FlwSrcFonts.Size = new(ClientSize.Width - 8, ClientSize.Height - LblFonts.Bottom - 4);
		}

		private void LblFonts_SizeChanged(object sender, EventArgs e)
		{
		}

		private void BtnAddSrcFont_MouseClick(object sender, MouseEventArgs e)
		{
			AddSrcFont();
		}		

		private void AddSrcFont()
		{
			CursorsHelper.SetWait(true, this);

			Form? form = LayoutHelper.SuspendDrawing(this);

			SrcFont.CreateInstance(); 

			if (form != null) LayoutHelper.ResumeDrawing(this);

			CursorsHelper.SetWait(false, this);
		}

	}
}
