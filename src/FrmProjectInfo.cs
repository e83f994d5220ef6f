/*
 * Edits the current project's metadata, language and canvas size, changing nothing until the user
 * confirms. On load it reads the main form's current project into both the controls and a set of
 * private fields, which then serve as the baseline InfoChanged compares against. Cancel asks
 * before discarding edits. OK first validates the canvas size and then, if anything differs, asks
 * for confirmation before writing the fields back to the project, updating its temp-folder info
 * and resizing the main stage. Each click handler sets DialogResult itself, and None keeps the
 * dialog open.
 */
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Serials;
using System.Globalization;
using System.Runtime.Versioning;

namespace GenIA
{
    [SupportedOSPlatform("windows")]
    public partial class FrmProjectInfo : Form
    {
        /// <summary>
        /// Values as loaded from the project, written only in FrmProjectInfo_Load and used by
        /// InfoChanged as the baseline for the controls. If no project is open they keep their
        /// defaults.
        /// </summary>
        private string _title;
        private string _description;
        private string _authorship;
        private string _keywords;
        private DateTime _creationDate;
        private string _language;
        private Version _version;
        private GSize _canvasSize;

        public FrmProjectInfo()
        {
            InitializeComponent();
            Text = LabelStrings.FrmProjectInfo_Title;
            LocalizationHelper.Localize(Name, this);
        }

        private void FrmProjectInfo_Load(object sender, EventArgs e)
        {
            // Read on every load, so the dialog shows whatever project the main form holds at that
            // moment.
            Project project = Program.TheFrmMain.CurrentProject;

            // Populate the language dropdown list:
            PopulateLanguageComboBox(CboLanguage);

            // The list is bound first because SelectedValue below is matched against the bound
            // items' LanguageCode values.
            if (project != null)
            {
                // Each line assigns the field and the control from one read, so both start equal
                // and InfoChanged reports false until the user edits something.
                TxtTitle.Text = _title = project.Title;
                TxtDescription.Text = _description = project.Description;
                TxtAuthorship.Text = _authorship = project.Authorship;
                TxtKeywords.Text = _keywords = project.Keywords;
                DtpCreationDate.Value = _creationDate = project.CreationDate;
                CboLanguage.SelectedValue = _language = project.Language;
                _version = project.Version;
                TxtVersion.Text = GeneralHelper.SemanticVersionString(_version, 3);
                _canvasSize = project.CanvasSize;
                // The sizes are shown as plain integers. InfoChanged compares this text, so typing
                // "0800" where the width is 800 counts as a change even though it parses to the
                // same number.
                TxtCanvasSizeW.Text = _canvasSize.Width.ToString();
                TxtCanvasSizeH.Text = _canvasSize.Height.ToString();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The buttons carry no DialogResult (Mono closes a modal form as soon as one is applied,
            // before this handler runs), so the result is set here; None keeps the dialog open.
            if (InfoChanged())
            {
                // The project has not been touched at this point, so Yes only has to close the
                // dialog with Cancel.
                DialogResult result = FrmGenie.Show(MessageStrings.Dialog_DiscardChangesQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Exclamation);
                if (result == DialogResult.No)
                    DialogResult = DialogResult.None;
                else
                    DialogResult = DialogResult.Cancel;
            }
            else
                DialogResult = DialogResult.Cancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Validation runs before the confirmation prompt, so an invalid size never reaches the
            // question. None keeps the dialog open.
            if (!ValidateCanvasSize(out GSize canvasSize))
            {
                DialogResult = DialogResult.None;
                return;
            }

            // Unchanged info closes with OK without asking or writing to the project. A No to the
            // question keeps the dialog open for further edits.
            if (InfoChanged())
            {
                DialogResult result = FrmGenie.Show(MessageStrings.Dialog_ConfirmChangesQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Exclamation);
                if (result == DialogResult.Yes)
                {
                    // Reached only after validation and a Yes. canvasSize is the value
                    // ValidateCanvasSize parsed, not the raw text in the boxes.
                    Project p = Program.TheFrmMain.CurrentProject;
                    p.Title = TxtTitle.Text;
                    p.Description = TxtDescription.Text;
                    p.Authorship = TxtAuthorship.Text;
                    p.Keywords = TxtKeywords.Text;
                    p.CreationDate = DtpCreationDate.Value;
                    p.Language = CboLanguage.SelectedValue.ToString();
                    p.CanvasSize = canvasSize;
                    // Runs after every property is set, so the temp-folder update and the stage
                    // resize both see the new values, including CanvasSize.
                    Project.UpdateProjectInfoInTempFolder(p);
                    Program.TheFrmMain.MainStage.DoResize();
                    DialogResult = DialogResult.OK;
                }
                else
                    DialogResult = DialogResult.None;
            }
            else
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns true at the first control that differs from its loaded value. The version is not
        /// compared because its box is read-only.
        /// </summary>
        private bool InfoChanged()
        {
            if (_title != TxtTitle.Text)
                return true;

            if (_description != TxtDescription.Text)
                return true;

            if (_authorship != TxtAuthorship.Text)
                return true;

            if (_keywords != TxtKeywords.Text)
                return true;

            if (_creationDate != DtpCreationDate.Value)
                return true;

            if (_language != CboLanguage.SelectedValue.ToString())
                return true;

            if (_canvasSize.Width.ToString() != TxtCanvasSizeW.Text)
                return true;

            if (_canvasSize.Height.ToString() != TxtCanvasSizeH.Text)
                return true;

            return false;
        }


        /// <summary>
        /// Lists every specific culture, a language with a region such as pt-BR, sorted by its raw
        /// NativeName before that name is title-cased with the current culture's rules for display.
        /// Each item's value is the culture name, which is what Project.Language stores.
        /// </summary>
        private static void PopulateLanguageComboBox(ComboBox comboBox)
        {
            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .OrderBy(c => c.NativeName)
                .Select(c => new
                {
                    NativeName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(c.NativeName),
                    LanguageCode = c.Name
                })
                .ToList();

            comboBox.DataSource = cultures;
            comboBox.DisplayMember = "NativeName";
            comboBox.ValueMember = "LanguageCode";
        }

        /// <summary>
        /// Non-numeric text, zero or a negative value shows the invalid-size message and fails. A
        /// size beyond DEFAULT_CANVAS_SIZE in either dimension is only warned about: Yes accepts
        /// it, No fails. For example, a width over the default width prompts, and answering No
        /// returns false, so BtnOK_Click keeps the dialog open.
        /// </summary>
        private bool ValidateCanvasSize(out GSize canvasSize)
        {
            GSize screenSize = GSize.ToGSize(Screen.PrimaryScreen.WorkingArea.Size);
            // The out value must be assigned on every path. BtnOK_Click uses it only when true is
            // returned.
            canvasSize = new GSize(0, 0);
            if (!int.TryParse(TxtCanvasSizeW.Text, out int width))
            {
                FrmGenie.Show(MessageStrings.Project_InvalidCanvasSize, FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
                return false;
            }
            if (!int.TryParse(TxtCanvasSizeH.Text, out int height))
            {
                FrmGenie.Show(MessageStrings.Project_InvalidCanvasSize, FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
                return false;
            }
            if (width <= 0 || height <= 0)
            {
                FrmGenie.Show(MessageStrings.Project_InvalidCanvasSize, FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
                return false;
            }
            if (width > Project.DEFAULT_CANVAS_SIZE.Width || height > Project.DEFAULT_CANVAS_SIZE.Height)
            {
                DialogResult result = FrmGenie.Show(MessageStrings.Project_InadequateCanvasSize, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Exclamation);
                if (result == DialogResult.No)
                    return false;
            }
            canvasSize = new GSize(width, height);
            return true;
        }
    }
}
