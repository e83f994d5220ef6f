namespace GenIA.GFormControls;

/// <summary>
/// A small (16x16 unscaled) picture, such as the debug cursor of a running flowchart or a lock mark
/// on internal media.
/// </summary>
public class GPictureBoxSmall : GPictureBoxSized
{
    protected override Size UnscaledSize => ProgControl.ControlsSizeSmall;
}
