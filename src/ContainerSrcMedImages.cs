using GenIA.Helpers;
using GenIA.Icons;

namespace GenIA;

/// <summary>
/// Control container for managing SrcMedImage controls.
/// </summary>
public partial class ContainerSrcMedImages : ContainerSourceControls
{
    /// <summary>
    /// Gets the current miniature size in percent, based on the selected thumbnail size.
    /// </summary>
    /// <remarks>It returns:
    /// <list type="bullet">
    /// <item><description>0 (no thumbnail)</description></item>
    /// <item><description>50 (small size)</description></item>
    /// <item><description>100 (medium size)</description></item>
    /// <item><description>150 (large size)</description></item>
    /// </list>
    /// Used to determine the scale factor for miniature creation.</remarks>
    public float CurrentMiniaturePercent => _currentMiniatureScaleSize * 50;

    /// <summary>
    /// The current miniature creation scale factor.
    /// this is in a [0 .. 3] range and is multiplied by 50 to get the final scale factor.
    /// so thumbnails may be created at 50%, 100% or 150% of their default size, or not at all.
    /// default value is 2 (100%).
    /// </summary>
    private int _currentMiniatureScaleSize = 2;

    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerSrcMedImages"/> class.
    /// </summary>
    public ContainerSrcMedImages()
    {
        InitializeComponent();

        // Runs with the default size 2. This matches the Medium radio, which the designer checks
        // before attaching CheckedChanged, so no event fires for it at startup.
        UpdateSrcMedImagesMiniatures();

        // DefaultParent is set on the type, not on this instance, so the panel of the most
        // recently constructed container is the one in effect.
        SrcMedImage.DefaultParent = FlwSrcMedImages;
        Dock = DockStyle.Fill;

        BackColor = ProgControl.UnselectedValueControlBackColor;

        BtnAddSrcMedImage.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
        // The label is hidden but still anchors the layout. DoResize aligns the add button to its
        // Left, and the SizeChanged handler starts the list below its Bottom (3 + 15 = 18 with
        // designer values).
        LblImages.Hide();

        // Lays the toolbar out once here. Afterwards it reruns whenever an autosized label or
        // thumbnail radio changes size.
        DoResize();
    }

    /// <summary>
    /// Handles the change of the Enabled property of the container, 
    /// updating the background color of the FlowLayoutPanel accordingly.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void SrcMedImageContainer_EnabledChanged(object sender, EventArgs e)
        => FlwSrcMedImages.BackColor =
            Enabled ? SystemColors.Window : SystemColors.Control;

    /// <summary>
    /// Handles the size change of the container, adjusting the size
    /// of the FlowLayoutPanel accordingly.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void SrcMedImageContainer_SizeChanged(object sender, EventArgs e)
        => FlwSrcMedImages.Size = new(
            ClientSize.Width - 8,
            ClientSize.Height - LblImages.Bottom - 4
        );

    /// <summary>
    /// on every control size changed, resize all controls.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void Controls_SizeChanged(object sender, EventArgs e)
        => DoResize();

    /// <summary>
    /// Handles the MouseClick event for the BtnAddSrcMedImage control.
    /// Creates a new SrcMedImage instance and adds it to the layout.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The mouse event data.</param>
    private void BtnAddSrcMedImage_MouseClick(object sender, MouseEventArgs e)
        => AddSrcMedImage();

    /// <summary>
    /// Handles the CheckedChanged event for the ChkShowInternal checkbox.
    /// Shows or hides all the possible internal SrcMedImages based on the checkbox state.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The event data.</param>
    private void ChkShowInternal_CheckedChanged(object sender, EventArgs e)
        => ShowInternal(ChkShowInternal.Checked);

    /// <summary>
    /// Handles the CheckedChanged event for the thumbnail size radio buttons.
    /// Updates the size of the displayed media image miniatures based on 
    /// the selected size.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The event data.</param>
    private void RdbThumbnailSize_CheckedChanged(object sender, EventArgs e)
    {
        int selectedSize = RdbThumbnailSmall.Checked ? 1 : // 1
            RdbThumbnailMedium.Checked ? 2 : // 2
            RdbThumbnailLarge.Checked ? 3 : // 3
            0; // 0 if none

        // The handler fires for the radio being unchecked as well as the one being checked. This
        // guard makes the repeat a no-op, so the thumbnails are not rebuilt twice.
        if (selectedSize != _currentMiniatureScaleSize)
        {
            // CurrentMiniaturePercent derives from this value: Small stores 1, giving 50;
            // Large stores 3, giving 150.
            _currentMiniatureScaleSize = selectedSize;
            UpdateSrcMedImagesMiniatures();
        }
    }

    /// <summary>
    /// Resizes and repositions various controls and their child controls 
    /// on the container to ensure proper layout and alignment.
    /// </summary>
    private void DoResize()
    {
        // Each position below reads the Right of the control placed before it, so these lines must
        // stay in order.
        BtnAddSrcMedImage.Left = LblImages.Left;
        LblSeparator1.Left = BtnAddSrcMedImage.Right + 6;

        ChkShowInternal.Left = LblSeparator1.Right + 6;

        LblSeparator2.Left = ChkShowInternal.Right + 2;

        PnlGrpThumbnail.Left = LblSeparator2.Right + 2;
        // From here on the coordinates are inside PnlGrpThumbnail, so its first child starts at 0.
        LblThumbnail.Left = 0;
        RdbThumbnailNone.Left = LblThumbnail.Right + 2;
        RdbThumbnailSmall.Left = RdbThumbnailNone.Right + 2;
        RdbThumbnailMedium.Left = RdbThumbnailSmall.Right + 2;
        RdbThumbnailLarge.Left = RdbThumbnailMedium.Right + 2;
        // The group is sized to the last radio's right edge, so it stays tight around its children
        // when text widths change.
        PnlGrpThumbnail.Width = RdbThumbnailLarge.Right;
    }

    /// <summary>
    /// Adds a new SrcMedImage instance to the layout.
    /// </summary>
    private void AddSrcMedImage()
    {
        CursorsHelper.SetWait(true, this);

        // Drawing is resumed only when SuspendDrawing returned a form; on null the resume call is
        // skipped.
        Form? form = LayoutHelper.SuspendDrawing(this);

        SrcMedImage.CreateInstance(false);

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);

        CursorsHelper.SetWait(false, this);
    }

    /// <summary>
    /// Shows or hides all the possible internal SrcMedImage controls in the container
    /// based on input passed as argument.
    /// </summary>
    private void ShowInternal(bool showInternal)
    {
        Form? form = LayoutHelper.SuspendDrawing(this);

        foreach (var srcMedImage in SrcMedImage.SrcMedImages)
        {
            // Only internal media follow the checkbox; other images keep their current visibility.
            if (srcMedImage.IsInternalMedia)
                srcMedImage.Visible = showInternal;
        }
        if (form is not null)
            LayoutHelper.ResumeDrawing(this);
    }

    /// <summary>
    /// Updates the miniatura images of the media images displayed in the container.
    /// </summary>
    /// <remarks>This loops through the media links and attempts to update the miniatura
    /// image of each media link.</remarks>
    private void UpdateSrcMedImagesMiniatures()
    {
        Form? form = LayoutHelper.SuspendDrawing(this);

        foreach (SrcMedImage srcMedImage in SrcMedImage.SrcMedImages)
        {
            srcMedImage.UpdateMedImageMiniature();
        }

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);
    }
}
