/*
 * Shows audio sources in a scrollable flow panel, topped by an add button, a separator and a check
 * box that hides or shows entries marked as internal media. The constructor makes the panel
 * SrcMedAudio.DefaultParent, and DoResize lines the header controls up left to right whenever the
 * label resizes.
 */
using GenIA.Helpers;
using GenIA.Icons;

namespace GenIA
{
	public partial class ContainerSrcMedAudios : ContainerSourceControls
	{
		public ContainerSrcMedAudios()
		{
			InitializeComponent();

			SrcMedAudio.DefaultParent = FlwSrcMedAudios;

			Dock = DockStyle.Fill;

			BackColor = ProgControl.UnselectedValueControlBackColor;
			BtnAddSrcMedAudio.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;

			BtnAddSrcMedAudio.Left = LblAudios.Left;
			LblAudios.Hide();

			DoResize();
		}

		private void SrcMedAudioContainer_EnabledChanged(object sender, EventArgs e)
		{
			FlwSrcMedAudios.BackColor = Enabled ? SystemColors.Window : SystemColors.Control;
		}

		private void SrcMedAudioContainer_SizeChanged(object sender, EventArgs e)
		{
			// The panel keeps a 4-pixel margin left, right and below, starting under the hidden
			// label.
			FlwSrcMedAudios.Size = new(ClientSize.Width - 8, ClientSize.Height - LblAudios.Bottom - 4);
		}

		private void Controls_SizeChanged(object sender, EventArgs e)
		{
			DoResize();
		}

		private void BtnAddSrcMedAudio_MouseClick(object sender, MouseEventArgs e)
		{
			AddSrcMedAudio();
		}

		private void ChkShowInternal_CheckedChanged(object sender, EventArgs e)
		{
			ShowInternal(ChkShowInternal.Checked);
		}

		private void DoResize()
		{
			BtnAddSrcMedAudio.Left = LblAudios.Left;
			// With the button at 4 and 22 wide, the separator goes to 32 and the check box to 40.
			LblSeparator1.Left = BtnAddSrcMedAudio.Right + 6;
			ChkShowInternal.Left = LblSeparator1.Right + 6;
		}

		private void AddSrcMedAudio()
		{
			CursorsHelper.SetWait(true, this);

			Form? form = LayoutHelper.SuspendDrawing(this);
			
			SrcMedAudio.CreateInstance(false);

			if (form != null) LayoutHelper.ResumeDrawing(this);

			CursorsHelper.SetWait(false, this);
		}
		
		private void ShowInternal(bool showInternal)
		{
			Form? form = LayoutHelper.SuspendDrawing(this);

			foreach (SrcMedAudio srcAudio in SrcMedAudio.SrcMedAudios)
			{
				// Only internal entries change; the others keep whatever visibility they had.
				if (srcAudio.IsInternalMedia) srcAudio.Visible = showInternal;
			}

			if (form != null) LayoutHelper.ResumeDrawing(this);
		}
	}
}
