namespace GenIA.GFormControls;

/// <summary>
/// A medium (32x32 unscaled) picture. As a control's PicControl it makes ProgControl.DoScale size
/// the picture as medium instead of large.
/// </summary>
public class GPictureBoxMedium : GPictureBoxSized
{
    protected override Size UnscaledSize => ProgControl.ControlsSizeMedium;
}
