/*
 * A settings dialog for the stage's graphics quality and update rate. Choices are held in two
 * fields and only written to SettingsHelper after the user confirms OK. On load the form localizes
 * itself and sizes its layout to the measured texts. It then reads the stored values into the
 * fields and checks the matching radio buttons, and the radio handlers keep the fields in step
 * with whichever buttons are checked. Both buttons call SettingsChanged, which compares the fields
 * with the stored values, to decide whether to ask before setting DialogResult.
 */
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;

namespace GenIA;

public partial class FrmStageSettings : Form
{
    /// <summary>
    /// Pending choice, rewritten from the checked buttons on every CheckedChanged.
    /// </summary>
    private GraphicsHelper.GraphicsQualities _graphicsQuality;
    /// <summary>
    /// Holds 15, 30 or 60, or -1 while Unlimited is checked.
    /// </summary>
    private int _fps;

    private readonly Stage _invokerStage;

    public FrmStageSettings(Stage stage)
    {
        InitializeComponent();
        Text = LabelStrings.FrmStageSettings_Text;
        _invokerStage = stage;
    }

    private void FrmStageSettings_Load(object sender, EventArgs e)
    {
        LocalizationHelper.Localize(typeof(FrmStageSettings).Name, this);
        // Runs after Localize because widths are measured from the translated group captions.
        DoResize();

        // Setting Checked here fires the handlers, which overwrite the fields from the buttons; a
        // button the designer already checked fires nothing, so the field keeps the stored value.
        LoadGraphicsQuality();
        LoadFps();
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        // The buttons carry no DialogResult (Mono closes a modal form as soon as one is applied,
        // before this handler runs), so the result is set here; None keeps the dialog open.
        if (SettingsChanged() && FrmGenie.Show(MessageStrings.Dialog_DiscardChangesQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Exclamation) == DialogResult.No)
        {
            DialogResult = DialogResult.None;
        }
        else
        {
            DialogResult = DialogResult.Cancel;
        }
    }

    private void BtnOK_Click(object sender, EventArgs e)
    {
        // Nothing differs from storage, so the dialog closes with OK and no prompt.
        if (!SettingsChanged())
        {
            DialogResult = DialogResult.OK;
            return;
        }

        if (FrmGenie.Show(MessageStrings.Dialog_ConfirmChangesQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Exclamation) == DialogResult.Yes)
        {
            // Storage is written only after Yes; answering No sets None so the user can keep
            // editing.
            SettingsHelper.Stage_Fps = _fps;
            SettingsHelper.Stage_GraphicsQuality = _graphicsQuality;
            DialogResult = DialogResult.OK;
        }
        else
        {
            DialogResult = DialogResult.None;
        }
    }

    /// <summary>
    /// The handler fires for both the button losing its check and the one gaining it, and each call
    /// rereads every button, so the order of the two calls does not matter.
    /// </summary>
    private void RdbFps_CheckedChanged(object sender, EventArgs e)
    {
        if (RdbFps15.Checked)
        {
            _fps = 15;
        }
        else if (RdbFps30.Checked)
        {
            _fps = 30;
        }
        else if (RdbFps60.Checked)
        {
            _fps = 60;
        }
        else
        {
            // Unlimited falls through to -1, so a stored 45 loads as Unlimited, becomes -1, and
            // SettingsChanged then reports a change.
            _fps = -1;
        }
    }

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
            // Ultra is reached only as the else branch.
            _graphicsQuality = GraphicsHelper.GraphicsQualities.Ultra;
        }
    }

    private void DoResize()
    {
        // Width is the caption width plus 16, raised to the rightmost button edge, plus 4: a 100
        // px caption with buttons ending at 80 gives 116, so the width is 120.
        int right = TextRenderer.MeasureText(GrpGraphicsQuality.Text, GrpGraphicsQuality.Font).Width + 16;
        if (RdbGraphicsQualityLow.Right > right)
        {
            right = RdbGraphicsQualityLow.Right;
        }
        if (RdbGraphicsQualityMedium.Right > right)
        {
            right = RdbGraphicsQualityMedium.Right;
        }
        if (RdbGraphicsQualityHigh.Right > right)
        {
            right = RdbGraphicsQualityHigh.Right;
        }
        if (RdbGraphicsQualityUltra.Right > right)
        {
            right = RdbGraphicsQualityUltra.Right;
        }

        GrpGraphicsQuality.Width = right + 4;


        right = GrpGraphicsQuality.Right;
        // The FPS group sits 8 px right of the quality group after that group's width changes.
        GrpFps.Left = right + 8;


        right = TextRenderer.MeasureText(GrpFps.Text, GrpFps.Font).Width + 16;
        if (RdbFps15.Right > right)
        {
            right = RdbFps15.Right;
        }
        if (RdbFps30.Right > right)
        {
            right = RdbFps30.Right;
        }
        if (RdbFps60.Right > right)
        {
            right = RdbFps60.Right;
        }
        if (RdbFpsUnlimited.Right > right)
        {
            right = RdbFpsUnlimited.Right;
        }

        GrpFps.Width = right + 4;


        // positioning
        right = GrpFps.Right;

        int bottom = GrpGraphicsQuality.Bottom;
        // Buttons are placed 4 px below the quality group; its bottom alone is used, and the
        // designer gives both groups a height of 115.
        BtnCancel.Top = BtnOK.Top = bottom + 4;
        BtnOK.Left = right - BtnOK.Width;
        // Cancel sits one OK-width plus 4 px left of OK, which matches because both buttons are 24
        // px wide.
        BtnCancel.Left = BtnOK.Left - BtnOK.Width - 4;


        // form size adjust
        bottom = BtnOK.Bottom;
        // Leaves an 8 px margin right of the FPS group and below the buttons.
        ClientSize = new(right + 8, bottom + 8);
    }

    private void LoadFps()
    {
        _fps = SettingsHelper.Stage_Fps;
        switch (_fps)
        {
            case 15:
                RdbFps15.Checked = true;
                break;

            case 30:
                RdbFps30.Checked = true;
                break;

            case 60:
                RdbFps60.Checked = true;
                break;

            default:
                RdbFpsUnlimited.Checked = true;
                break;
        }
    }

    private void LoadGraphicsQuality()
    {
        _graphicsQuality = SettingsHelper.Stage_GraphicsQuality;
        // No default branch: an unlisted value keeps the designer's Medium check while the field
        // keeps the stored value.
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

    private bool SettingsChanged()
    {
        if (_fps != SettingsHelper.Stage_Fps)
        {
            return true;
        }

        if (_graphicsQuality != SettingsHelper.Stage_GraphicsQuality)
        {
            return true;
        }

        return false;
    }
}
