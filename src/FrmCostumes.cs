using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;

namespace GenIA;

/// <summary>
/// The costumes dialog of an avatar. It works on temporary copies of the avatar's costumes, shown
/// in sequence: each can be moved left or right, deleted, or given an image (imported or linked);
/// new costumes come from image files, from a blank costume, or from the Pi pictures. OK makes the
/// copies the avatar's costumes; Cancel (or closing) leaves the avatar as it was. In select mode the
/// costumes only wait for a click, which chooses one (SelectedCostumeIndex).
/// </summary>
public class FrmCostumes : Form
{
    #region Fields and properties

    private System.ComponentModel.IContainer components;
    private ToolStrip StpCostumes;
    private ToolStripLabel StpLblSequence;
    private ToolStripButton StpBtnOK;
    private ToolStripButton StpBtnCancel;
    private ToolStripSeparator StpSeparator1;
    private ToolStripButton StpBtnNewCostumes;
    private ToolStripButton StpBtnOpenCostumes;
    private ToolStripButton StpBtnSinglePi;
    private ToolStripButton StpBtnPiSequence;
    private ToolStripButton StpBtnSaveCostumes;
    private FlowLayoutPanel FlwCostumes;
    private GButtonMedium BtnAddCostume;

    private readonly SrcActAvatar _srcActAvatar;
    private readonly bool _isSelectMode;

    /// <summary>
    /// The copies, in sequence; CostumeIndex is each one's place.
    /// </summary>
    private readonly List<Costume> _costumes = [];

    /// <summary>
    /// The avatar's costumes and their images as they were, to go back to on Cancel.
    /// </summary>
    private readonly List<(Costume Costume, MirMedImage Image)> _originals = [];

    /// <summary>
    /// Images of the copies deleted here: kept aside until OK deletes them or Cancel gives them
    /// back.
    /// </summary>
    private readonly List<MirMedImage> _removedImages = [];

    private bool _isClosing;

    /// <summary>
    /// True once the user changed something (set by the costumes' own buttons too).
    /// </summary>
    public bool Changed { get; set; }

    /// <summary>
    /// The costume clicked in select mode; -1 when none was.
    /// </summary>
    public int SelectedCostumeIndex { get; private set; } = -1;

    #endregion

    #region Constructor

    public FrmCostumes(SrcActAvatar srcActAvatar) : this(srcActAvatar, false)
    {
    }

    public FrmCostumes(SrcActAvatar srcActAvatar, bool isSelectMode)
    {
        InitializeComponent();

        _srcActAvatar = srcActAvatar ?? throw new ArgumentNullException(nameof(srcActAvatar));
        _isSelectMode = isSelectMode;

        Text = LabelStrings.Costume_Plural + " - " + srcActAvatar.FriendlyName;
        Icon = Properties.Resources.LampIcon;
    }

    private void FrmCostumes_Load(object sender, EventArgs e)
    {
        LocalizationHelper.Localize(nameof(FrmCostumes), this);
        StpLblSequence.Text = _isSelectMode ? LabelStrings.FrmCostumes_StpLblSequence_Select : LabelStrings.FrmCostumes_StpLblSequence_Editable;

        foreach (var item in new ToolStripItem[] { StpBtnNewCostumes, StpBtnOpenCostumes, StpBtnSinglePi, StpBtnPiSequence, StpBtnSaveCostumes, StpSeparator1 })
            item.Visible = !_isSelectMode;
        BtnAddCostume.Visible = !_isSelectMode;
        BtnAddCostume.DoScale(1f);

        var suspended = LayoutHelper.SuspendDrawing(this);
        foreach (var costume in _srcActAvatar.GetCostumeSequence())
        {
            _originals.Add((costume, costume.CostumeImage));
            AddCopy(costume.Name, costume.CostumeImage?.Name ?? costume.CostumeImageName);
        }
        if (suspended != null)
            LayoutHelper.ResumeDrawing(this);

        Changed = false;
    }

    #endregion

    #region Copies

    /// <summary>
    /// A temporary costume at the end of the sequence, holding the named image mirror (moved into
    /// it) or none.
    /// </summary>
    private Costume AddCopy(string name, string costumeImageName)
    {
        var editMode = _isSelectMode ? ProgControl.EditModes.Select : ProgControl.EditModes.Full;
        var costume = new Costume(name, 1f, Point.Empty, FlwCostumes, editMode, true, _costumes.Count, null, costumeImageName, this);
        costume.PicControl.Paint += (sender, e) => costume.StampIndex(e.Graphics);
        costume.DoVisuals(true);
        costume.DoVisualsPost(true);

        _costumes.Add(costume);
        ArrangeCopies();

        return costume;
    }

    /// <summary>
    /// Shows the copies in their order, the add button last, each numbered by its place.
    /// </summary>
    private void ArrangeCopies()
    {
        for (int i = 0; i < _costumes.Count; i++)
        {
            _costumes[i].CostumeIndex = i;
            FlwCostumes.Controls.SetChildIndex(_costumes[i], i);
        }

        FlwCostumes.Controls.SetChildIndex(BtnAddCostume, FlwCostumes.Controls.Count - 1);
    }

    /// <summary>
    /// Moves a costume one place left (-1) or right (1) in the sequence.
    /// </summary>
    public void SwapCostumes(Costume costume, int direction)
    {
        int index = _costumes.IndexOf(costume);
        int newIndex = index + Math.Sign(direction);
        if (index < 0 || newIndex < 0 || newIndex >= _costumes.Count)
            return;

        (_costumes[index], _costumes[newIndex]) = (_costumes[newIndex], _costumes[index]);
        ArrangeCopies();
        Changed = true;
    }

    /// <summary>
    /// Takes a deleted copy out of the sequence. Its image is kept aside: it may still be an image
    /// of the avatar if the dialog is cancelled.
    /// </summary>
    public void RemoveCostume(Costume costume)
    {
        if (_isClosing || !_costumes.Remove(costume))
            return;

        var image = costume.CostumeImage;
        if (image != null)
        {
            image.Parent = null;
            _removedImages.Add(image);
        }

        ArrangeCopies();
        Changed = true;
    }

    /// <summary>
    /// Select mode: the clicked costume is the answer.
    /// </summary>
    public void SelectCostumeIndex(int costumeIndex)
    {
        SelectedCostumeIndex = costumeIndex;
        if (_isSelectMode)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    #endregion

    #region New costumes

    private void StpBtnNewCostumes_Click(object sender, EventArgs e)
    {
        AddCopy(ProgControl.GetNewAutoName(), null);
        Changed = true;
    }

    private void StpBtnOpenCostumes_Click(object sender, EventArgs e)
    {
        OpenCostumeFiles();
    }

    private void BtnAddCostume_MouseClick(object sender, MouseEventArgs e)
    {
        OpenCostumeFiles();
    }

    /// <summary>
    /// Each image file chosen becomes an image of the project and a new costume showing it.
    /// </summary>
    private void OpenCostumeFiles()
    {
        using var openFileDialog = new OpenFileDialog
        {
            Multiselect = true,
            Title = LabelStrings.Dialog_OpenImage_Title,
            Filter = LabelStrings.Dialog_OpenImage_FilterImageFiles,
            InitialDirectory = SettingsHelper.General_LastDialogDirectory
        };
        if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            return;

        SettingsHelper.General_LastDialogDirectory = Path.GetDirectoryName(openFileDialog.FileName);

        CursorsHelper.SetWait(true, this);
        foreach (var fileName in openFileDialog.FileNames)
        {
            var srcMedImage = SrcMedImage.CreateInstanceFromFile(fileName);
            if (srcMedImage == null)
                continue;

            var image = MirMedImage.CreateInstance(Point.Empty, null, ProgControl.EditModes.Full, false, true, srcMedImage);
            AddCopy(ProgControl.GetNewAutoName(), image.Name);
            Changed = true;
        }
        CursorsHelper.SetWait(false, this);
    }

    private void StpBtnSinglePi_Click(object sender, EventArgs e)
    {
        AddPiCostumes(Costume.CreateSinglePiInstance(FlwCostumes, ProgControl.EditModes.Full, this));
    }

    private void StpBtnPiSequence_Click(object sender, EventArgs e)
    {
        AddPiCostumes(Costume.CreatePiSequenceInstances(FlwCostumes, ProgControl.EditModes.Full, this));
    }

    /// <summary>
    /// The Pi costumes come ready-made; they join the end of the sequence. Their images get names
    /// of their own, so adding the same Pi twice keeps every image apart.
    /// </summary>
    private void AddPiCostumes(List<Costume> piCostumes)
    {
        foreach (var costume in piCostumes)
        {
            if (costume.CostumeImage != null)
                costume.CostumeImage.Name = ProgControl.GetNewAutoName();
            costume.Name = ProgControl.GetNewAutoName();
            costume.PicControl.Paint += (sender, e) => costume.StampIndex(e.Graphics);
            _costumes.Add(costume);
        }

        ArrangeCopies();
        Changed = true;
    }

    /// <summary>
    /// Writes the costumes' images as PNG files into a folder, named by their place.
    /// </summary>
    private void StpBtnSaveCostumes_Click(object sender, EventArgs e)
    {
        using var folderBrowserDialog = new FolderBrowserDialog { SelectedPath = SettingsHelper.General_LastDialogDirectory };
        if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
            return;

        SettingsHelper.General_LastDialogDirectory = folderBrowserDialog.SelectedPath;
        foreach (var costume in _costumes)
        {
            Image image = null;
            try
            {
                image = costume.CostumeImage?.GetValue() as Image;
            }
            catch (OperandException)
            {
            }

            if (image == null)
                continue;

            var fileName = $"{_srcActAvatar.FriendlyName}_{LabelStrings.Costume_Single}_{costume.CostumeIndex + 1}.png";
            image.Save(Path.Combine(folderBrowserDialog.SelectedPath, fileName), System.Drawing.Imaging.ImageFormat.Png);
        }
    }

    #endregion

    #region Closing

    private void StpBtnOK_Click(object sender, EventArgs e)
    {
        if (_costumes.Exists(x => x.CostumeImage == null))
        {
            GeneralHelper.AlertMessage(MessageStrings.Image_Missing);
            return;
        }

        DialogResult = DialogResult.OK;
        Close();
    }

    private void StpBtnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// OK in the editable sequence applies the copies; any other way out puts everything back.
    /// </summary>
    private void FrmCostumes_FormClosing(object sender, FormClosingEventArgs e)
    {
        _isClosing = true;

        if (!_isSelectMode && DialogResult == DialogResult.OK && Changed)
            Apply();
        else
            Revert();

        foreach (var costume in _costumes)
            ProgControl.TemporaryProgControls.Remove(costume);
    }

    /// <summary>
    /// The copies become the avatar's costumes (new registered costumes, with the copies' images);
    /// the old costumes go, and so do the images deleted here.
    /// </summary>
    private void Apply()
    {
        Project.SaveStateForUndo();

        var keptImages = _costumes.Select(x => x.CostumeImage).Where(x => x != null).ToList();

        foreach (var (costume, _) in _originals)
        {
            costume.Delete();
            costume.DeletePost();
        }

        foreach (var image in _removedImages.Where(x => !keptImages.Contains(x)))
        {
            image.Delete();
            image.DeletePost();
        }

        foreach (var copy in _costumes)
        {
            var image = copy.CostumeImage;
            var costume = new Costume(ProgControl.GetNewAutoName(), 1f, Point.Empty, null, ProgControl.EditModes.Full, false, copy.CostumeIndex, _srcActAvatar, null);
            if (image != null)
            {
                image.EditMode = ProgControl.EditModes.Full;
                costume.CostumeImage = image;
            }

            _srcActAvatar.Costumes.Add(costume);
        }

        Changed = true;
    }

    /// <summary>
    /// The avatar's costumes take their images back; images made here go.
    /// </summary>
    private void Revert()
    {
        var originalImages = _originals.Select(x => x.Image).Where(x => x != null).ToList();

        foreach (var image in _costumes.Select(x => x.CostumeImage).Concat(_removedImages).Where(x => x != null).Distinct().ToList())
        {
            if (originalImages.Contains(image))
                continue;

            image.Delete();
            image.DeletePost();
        }

        foreach (var (costume, image) in _originals)
        {
            if (image != null)
                costume.CostumeImage = image;
        }

        Changed = false;
    }

    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            components?.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        StpCostumes = new ToolStrip();
        StpLblSequence = new ToolStripLabel();
        StpBtnOK = new ToolStripButton();
        StpBtnCancel = new ToolStripButton();
        StpSeparator1 = new ToolStripSeparator();
        StpBtnNewCostumes = new ToolStripButton();
        StpBtnOpenCostumes = new ToolStripButton();
        StpBtnSinglePi = new ToolStripButton();
        StpBtnPiSequence = new ToolStripButton();
        StpBtnSaveCostumes = new ToolStripButton();
        FlwCostumes = new FlowLayoutPanel();
        BtnAddCostume = new GButtonMedium();
        StpCostumes.SuspendLayout();
        FlwCostumes.SuspendLayout();
        SuspendLayout();
        // 
        // StpCostumes
        // 
        StpCostumes.GripStyle = ToolStripGripStyle.Hidden;
        StpCostumes.Items.AddRange(new ToolStripItem[] { StpBtnOK, StpBtnCancel, StpSeparator1, StpBtnNewCostumes, StpBtnOpenCostumes, StpBtnSinglePi, StpBtnPiSequence, StpBtnSaveCostumes, StpLblSequence });
        StpCostumes.Name = "StpCostumes";
        // 
        // StpLblSequence
        // 
        StpLblSequence.Name = "StpLblSequence";
        // 
        // Tool strip buttons
        // 
        SetupButton(StpBtnOK, "StpBtnOK", SmallIcons.DialogOK, StpBtnOK_Click);
        SetupButton(StpBtnCancel, "StpBtnCancel", SmallIcons.DialogCancel, StpBtnCancel_Click);
        SetupButton(StpBtnNewCostumes, "StpBtnNewCostumes", SmallIcons.New, StpBtnNewCostumes_Click);
        SetupButton(StpBtnOpenCostumes, "StpBtnOpenCostumes", SmallIcons.Open, StpBtnOpenCostumes_Click);
        SetupButton(StpBtnSinglePi, "StpBtnSinglePi", SmallIcons.SinglePi, StpBtnSinglePi_Click);
        SetupButton(StpBtnPiSequence, "StpBtnPiSequence", SmallIcons.PiSequence, StpBtnPiSequence_Click);
        SetupButton(StpBtnSaveCostumes, "StpBtnSaveCostumes", SmallIcons.Save, StpBtnSaveCostumes_Click);
        // 
        // FlwCostumes
        // 
        FlwCostumes.AutoScroll = true;
        FlwCostumes.BackColor = SystemColors.Window;
        FlwCostumes.Controls.Add(BtnAddCostume);
        FlwCostumes.Dock = DockStyle.Fill;
        FlwCostumes.Name = "FlwCostumes";
        FlwCostumes.Padding = new Padding(4);
        // 
        // BtnAddCostume
        // 
        BtnAddCostume.Name = "BtnAddCostume";
        BtnAddCostume.UnscaledBackgroundImage = SmallIcons.Add;
        BtnAddCostume.FlatAppearance.BorderSize = 1;
        BtnAddCostume.MouseClick += BtnAddCostume_MouseClick;
        // 
        // FrmCostumes
        // 
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(640, 320);
        // The fill-docked list is added first so that the top-docked tool strip takes its band.
        Controls.Add(FlwCostumes);
        Controls.Add(StpCostumes);
        MinimizeBox = false;
        MaximizeBox = false;
        Name = "FrmCostumes";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        FormClosing += FrmCostumes_FormClosing;
        Load += FrmCostumes_Load;
        StpCostumes.ResumeLayout(false);
        StpCostumes.PerformLayout();
        FlwCostumes.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    private static void SetupButton(ToolStripButton button, string name, Image image, EventHandler click)
    {
        button.DisplayStyle = ToolStripItemDisplayStyle.Image;
        button.Image = image;
        button.Name = name;
        button.Click += click;
    }

    #endregion
}
