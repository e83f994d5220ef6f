namespace GenIA.GFormControls;

/// <summary>
/// The panel of the backdrop dialog (FrmStageBackdropChange) that holds the project's SeqBackdrop.
/// It takes the size of the block it holds and makes its form just big enough for it, keeping the
/// same margin around the panel on every side.
/// </summary>
public class GPanelSeqBackdrop : GPanel
{
    public GPanelSeqBackdrop()
    {
        BorderStyle = BorderStyle.None;
    }

    public override void DoScale(float scaleFactor)
    {
        _scaleFactor = scaleFactor;
        foreach (var progControl in Controls.OfType<ProgControl>())
            progControl.ScaleFactor = scaleFactor;
    }

    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);

        e.Control.SizeChanged += Child_SizeChanged;
        FitToContent();
    }

    protected override void OnControlRemoved(ControlEventArgs e)
    {
        base.OnControlRemoved(e);

        e.Control.SizeChanged -= Child_SizeChanged;
        if (!IsDisposed && !Disposing)
            FitToContent();
    }

    private void Child_SizeChanged(object sender, EventArgs e)
    {
        FitToContent();
    }

    /// <summary>
    /// The block sits at the panel's corner; an empty panel keeps its unscaled size.
    /// </summary>
    public void FitToContent()
    {
        var block = Controls.OfType<ProgControl>().FirstOrDefault();
        Size size;
        if (block != null)
        {
            if (block.Location != Point.Empty)
                block.Location = Point.Empty;
            size = block.Size;
        }
        else
        {
            size = new Size(Math.Max(1, UnscaledSize.Width), Math.Max(1, UnscaledSize.Height));
        }

        if (ClientSize != size)
            ClientSize = size;

        var form = Parent as Form;
        if (form != null && !form.IsDisposed)
        {
            var formClientSize = new Size(Right + Left, Bottom + Top);
            if (form.ClientSize != formClientSize)
                form.ClientSize = formClientSize;
        }
    }
}
