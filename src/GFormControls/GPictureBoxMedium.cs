namespace GenIA.GFormControls;

/// <summary>
/// A medium (32x32 unscaled) transparent picture that zooms its image to fit. As a control's
/// PicControl it makes ProgControl.DoScale size the picture as medium instead of large.
/// </summary>
public class GPictureBoxMedium : PictureBox
{
    public GPictureBoxMedium()
    {
        BackColor = Color.Transparent;
        BackgroundImageLayout = ImageLayout.Zoom;
        SizeMode = PictureBoxSizeMode.Zoom;
        Size = ProgControl.ControlsSizeMedium;
        TabStop = false;
    }

    protected override Size DefaultSize => ProgControl.ControlsSizeMedium;

    public void DoScale(float scaleFactor)
    {
        Size = new Size((int)(ProgControl.ControlsSizeMedium.Width * scaleFactor), (int)(ProgControl.ControlsSizeMedium.Height * scaleFactor));
    }
}
