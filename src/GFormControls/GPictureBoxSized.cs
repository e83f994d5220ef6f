namespace GenIA.GFormControls;

/// <summary>
/// A transparent picture of one of the controls' sizes (UnscaledSize at 100%) that zooms its image
/// to fit.
/// </summary>
public abstract class GPictureBoxSized : PictureBox
{
    protected GPictureBoxSized()
    {
        BackColor = Color.Transparent;
        BackgroundImageLayout = ImageLayout.Zoom;
        SizeMode = PictureBoxSizeMode.Zoom;
        Size = UnscaledSize;
        TabStop = false;
    }

    /// <summary>
    /// The size at 100%. The base constructors read it, so it depends on nothing the subclass's
    /// constructor sets.
    /// </summary>
    protected abstract Size UnscaledSize { get; }

    protected override Size DefaultSize => UnscaledSize;

    /// <summary>
    /// Sizes the picture for a zoom, always from the unscaled size, so zooming again never
    /// compounds.
    /// </summary>
    public void DoScale(float scaleFactor)
    {
        Size = new Size((int)(UnscaledSize.Width * scaleFactor), (int)(UnscaledSize.Height * scaleFactor));
    }
}
