/*
 * Shows and edits the stored general settings as a modal dialog. On load the form is localized and
 * resized, then each setting is copied from SettingsHelper into a field and its control. The
 * CheckedChanged handlers keep those fields in step with the controls. OK and Cancel compare the
 * fields with the stored values through SettingsChanged and ask for confirmation before OK writes
 * the values back or Cancel discards them; DialogResult.None keeps the form open.
 */
using System;
using System.Windows.Forms;
using GenIA.Helpers;

namespace GenIA
{
	public partial class FrmGeneralSettings : Form
	{
		/// <summary>
		/// Pending values being edited; SettingsHelper is only written from them when OK is
		/// confirmed.
		/// </summary>
		private GraphicsHelper.GraphicsQualities _graphicsQuality;
		private bool _autoSave;
		private bool _textToSpeech;

		public FrmGeneralSettings()
		{
			InitializeComponent();

			Text = Localization.LabelStrings.FrmGeneralSettings_Text;
		}

		private void FrmGeneralSettings_Load(object sender, EventArgs e)
		{
			// Localizing must run before DoResize, which measures the localized texts and
			// auto-sized control widths.
			LocalizationHelper.Localize(typeof(FrmGeneralSettings).Name, this);

			DoResize();

			// Setting Checked in these loaders fires the CheckedChanged handlers, which rewrite
			// the same fields with the same values.
			LoadGraphicsQuality();
			LoadTextToSpeech();
			LoadAutoSave();
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			if (SettingsChanged() && FrmGenie.Show(Localization.MessageStrings.Dialog_DiscardChangesQuestion,
																						 FrmGenie.DialogButtons.YesNo,
																						 FrmGenie.DialogIcons.Exclamation) == DialogResult.No)
			{
				// The buttons carry no DialogResult (Mono closes a modal form as soon as one is
				// applied, before this handler runs). None keeps it open when the user refuses to
				// discard changes.
				DialogResult = DialogResult.None;
			}
			else
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		private void BtnOK_Click(object sender, EventArgs e)
		{
			if (SettingsChanged())
			{
				if (FrmGenie.Show(Localization.MessageStrings.Dialog_ConfirmChangesQuestion,
													FrmGenie.DialogButtons.YesNo,
													FrmGenie.DialogIcons.Exclamation) == DialogResult.Yes)
				{
					SettingsHelper.General_GraphicsQuality = _graphicsQuality;
					SettingsHelper.General_TextToSpeech = _textToSpeech;
					SettingsHelper.General_AutoSave = ChkAutoSave.Checked;
					DialogResult = DialogResult.OK;
				}
				else
				{
					// None leaves the dialog open so the user can keep editing.
					DialogResult = DialogResult.None;
				}
			}
			else
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Shared by all four buttons, so it fires for both the unchecked and the newly checked
		/// one; it reads the current state, not the sender, and any state other than the first
		/// three maps to Ultra.
		/// </summary>
		private void RdbGraphicsQuality_CheckedChanged(object sender, EventArgs e)
		{
			if (RdbGraphicsQualityLow.Checked)
			{
				_graphicsQuality = GraphicsHelper.GraphicsQualities.Low;
			}
			else if (RdbGraphicsQualityMedium.Checked)
			{
				_graphicsQuality = GraphicsHelper.GraphicsQualities.Medium;
			}
			else if (RdbGraphicsQualityHigh.Checked)
			{
				_graphicsQuality = GraphicsHelper.GraphicsQualities.High;
			}
			else
			{
				_graphicsQuality = GraphicsHelper.GraphicsQualities.Ultra;
			}
		}

		private void ChkAutoSave_CheckedChanged(object sender, EventArgs e)
		{
			_autoSave = ChkAutoSave.Checked;
		}

		private void ChkTextToSpeech_CheckedChanged(object sender, EventArgs e)
		{
			_textToSpeech = ChkTextToSpeech.Checked;
		}

		/// <summary>
		/// Lays the radio buttons out side by side with 8-pixel gaps and widens the group box to
		/// fit its title plus 16 or the last button plus 8. It then grows the width to the widest
		/// remaining control and sizes the client area with an 8-pixel margin.
		/// </summary>
		private void DoResize()
		{
			int iWidth = TextRenderer.MeasureText(GrpGraphicsQuality.Text, GrpGraphicsQuality.Font).Width + 16;

			RdbGraphicsQualityMedium.Left = RdbGraphicsQualityLow.Right + 8;
			RdbGraphicsQualityHigh.Left = RdbGraphicsQualityMedium.Right + 8;
			RdbGraphicsQualityUltra.Left = RdbGraphicsQualityHigh.Right + 8;

			// Check greater right
			if ((RdbGraphicsQualityUltra.Right + 8) > iWidth)
			{
				iWidth = RdbGraphicsQualityUltra.Right + 8;
			}

			GrpGraphicsQuality.Width = iWidth;

			BtnCancel.Left = ChkAutoSave.Right + 8;
			BtnOK.Left = BtnCancel.Right + 4;

			// Check greater right
			if (BtnOK.Right > iWidth)
			{
				iWidth = BtnOK.Right;
			}

			if (ChkTextToSpeech.Right > iWidth)
			{
				iWidth = ChkTextToSpeech.Right;
			}

			if (ChkAutoSave.Right > iWidth)
			{
				iWidth = ChkAutoSave.Right;
			}

			int iHeight = BtnOK.Bottom;

			ClientSize = new System.Drawing.Size(iWidth + 8, iHeight + 8);

			// Re-anchors the buttons to the right edge, e.g. width 309 gives client width 317, OK
			// at 285 and Cancel at 257.
			BtnOK.Left = ClientSize.Width - 8 - BtnOK.Width;
			BtnCancel.Left = BtnOK.Left - 4 - BtnCancel.Width;
		}

		private void LoadGraphicsQuality()
		{
			_graphicsQuality = SettingsHelper.General_GraphicsQuality;

			// With no default case, an unlisted value changes no button and the field keeps the
			// stored value.
			switch (_graphicsQuality)
			{
				case GraphicsHelper.GraphicsQualities.Low:
					RdbGraphicsQualityLow.Checked = true;
					break;

				case GraphicsHelper.GraphicsQualities.Medium:
					RdbGraphicsQualityMedium.Checked = true;
					break;

				case GraphicsHelper.GraphicsQualities.High:
					RdbGraphicsQualityHigh.Checked = true;
					break;

				case GraphicsHelper.GraphicsQualities.Ultra:
					RdbGraphicsQualityUltra.Checked = true;
					break;
			}
		}

		private void LoadTextToSpeech()
		{
			_textToSpeech = SettingsHelper.General_TextToSpeech;

			ChkTextToSpeech.Checked = _textToSpeech;
		}

		private void LoadAutoSave()
		{
			_autoSave = SettingsHelper.General_AutoSave;

			ChkAutoSave.Checked = _autoSave;
		}

		/// <summary>
		/// Returns true at the first field that differs from the stored value.
		/// </summary>
		private bool SettingsChanged()
		{
			if (_graphicsQuality != SettingsHelper.General_GraphicsQuality)
			{
				return true;
			}

			if (_textToSpeech != SettingsHelper.General_TextToSpeech)
			{
				return true;
			}

			if (_autoSave != SettingsHelper.General_AutoSave)
			{
				return true;
			}

			return false;
		}
	}
}
