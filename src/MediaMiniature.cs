using GenIA.Icons;

namespace GenIA;

/// <summary>
/// One media item in the media browser (FrmMediaBrowser): its picture (an image's own picture, a
/// sound's icon) above its friendly name. A click selects it in the browser; a double click
/// selects it too, as the user's pick.
/// </summary>
public class MediaMiniature : UserControl
{
    private const int MINIATURE_SIZE = 96;

    private readonly FrmMediaBrowser _frmMediaBrowser;
    private PictureBox PicMiniature;
    private Label LblFriendlyName;
    private Font _regularFont;
    private Font _boldFont;

    /// <summary>
    /// The media this miniature shows.
    /// </summary>
    public SrcMedia CurrentSrcMedia { get; private set; }

    public MediaMiniature(SrcMedia srcMedia, FrmMediaBrowser frmMediaBrowser)
    {
        InitializeComponent();

        _frmMediaBrowser = frmMediaBrowser;

        foreach (Control control in new Control[] { this, PicMiniature, LblFriendlyName })
        {
            control.MouseClick += Miniature_MouseClick;
            control.MouseDoubleClick += Miniature_MouseClick;
        }

        UpdateMiniature(srcMedia);
        SelectMiniature(false);
    }

    /// <summary>
    /// Shows the media again (after it changed), or another media.
    /// </summary>
    public void UpdateMiniature(SrcMedia srcMedia)
    {
        CurrentSrcMedia = srcMedia;

        PicMiniature.Image = srcMedia switch
        {
            SrcMedImage srcMedImage => srcMedImage.Image ?? LargeIcons.MissingFile,
            SrcMedAudio => MediumIcons.MedAudio,
            _ => LargeIcons.MissingFile
        };
        LblFriendlyName.Text = srcMedia?.FriendlyName ?? string.Empty;
    }

    /// <summary>
    /// A selected miniature is highlighted; the browser keeps at most one selected.
    /// </summary>
    public void SelectMiniature(bool selected)
    {
        BackColor = selected ? ProgControl.SelectedControlBackColor : SystemColors.Window;
        _regularFont ??= LblFriendlyName.Font;
        _boldFont ??= new Font(_regularFont, FontStyle.Bold);
        LblFriendlyName.Font = selected ? _boldFont : _regularFont;
    }

    private void Miniature_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
            _frmMediaBrowser?.SelectMedia(this);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _boldFont?.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        PicMiniature = new PictureBox();
        LblFriendlyName = new Label();
        ((System.ComponentModel.ISupportInitialize)PicMiniature).BeginInit();
        SuspendLayout();
        // 
        // PicMiniature
        // 
        PicMiniature.BackColor = Color.Transparent;
        PicMiniature.Location = new Point(4, 4);
        PicMiniature.Name = "PicMiniature";
        PicMiniature.Size = new Size(MINIATURE_SIZE, MINIATURE_SIZE);
        PicMiniature.SizeMode = PictureBoxSizeMode.Zoom;
        PicMiniature.TabStop = false;
        // 
        // LblFriendlyName
        // 
        LblFriendlyName.AutoEllipsis = true;
        LblFriendlyName.BackColor = Color.Transparent;
        LblFriendlyName.Location = new Point(2, MINIATURE_SIZE + 6);
        LblFriendlyName.Name = "LblFriendlyName";
        LblFriendlyName.Size = new Size(MINIATURE_SIZE + 4, 18);
        LblFriendlyName.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // MediaMiniature
        // 
        AutoScaleMode = AutoScaleMode.None;
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(PicMiniature);
        Controls.Add(LblFriendlyName);
        Cursor = Cursors.Hand;
        Margin = new Padding(6);
        Name = "MediaMiniature";
        Size = new Size(MINIATURE_SIZE + 10, MINIATURE_SIZE + 28);
        ((System.ComponentModel.ISupportInitialize)PicMiniature).EndInit();
        ResumeLayout(false);
    }
}
