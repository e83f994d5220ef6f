namespace GenIA.GFormControls;

/// <summary>
/// A small (16x16 unscaled) transparent picture that zooms its image to fit, such as the debug
/// cursor of a running flowchart or a lock mark on internal media.
/// </summary>
public class GPictureBoxSmall : PictureBox
{
    public GPictureBoxSmall()
    {
        BackColor = Color.Transparent;
        BackgroundImageLayout = ImageLayout.Zoom;
        SizeMode = PictureBoxSizeMode.Zoom;
        Size = ProgControl.ControlsSizeSmall;
        TabStop = false;
    }

    protected override Size DefaultSize => ProgControl.ControlsSizeSmall;

    /// <summary>
    /// Sizes the picture for a zoom, always from the unscaled size, so zooming again never
    /// compounds.
    /// </summary>
    public void DoScale(float scaleFactor)
    {
        Size = new Size((int)(ProgControl.ControlsSizeSmall.Width * scaleFactor), (int)(ProgControl.ControlsSizeSmall.Height * scaleFactor));
    }
}
