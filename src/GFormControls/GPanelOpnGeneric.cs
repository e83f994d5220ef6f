namespace GenIA.GFormControls;

/// <summary>
/// The input that gives an object its picture (SrcActObject.PnlObject): it takes one image mirror,
/// dropped from the images container or the toolbox, and GetImage returns that image. It may stay
/// empty; the object then shows on the stage as a missing picture.
/// </summary>
public class GPanelOpnGeneric : GPanelOperand
{
    public GPanelOpnGeneric()
    {
        AcceptedTypes = [typeof(MirMedImage)];
        IsOptional = true;
    }

    /// <summary>
    /// The image of the mirror held here, or null when empty or when the mirror has no image (its
    /// source gone). The image belongs to the mirror: the caller copies it and does not dispose it.
    /// </summary>
    public Image GetImage()
    {
        try
        {
            return Operand?.GetValue() as Image;
        }
        catch (OperandException)
        {
            return null;
        }
    }

    /// <summary>
    /// A mirror dropped here joins the panel while it is being built, before it knows its source,
    /// so its owner, reading the image on ControlAdded, finds none yet. Once the mirror is complete
    /// ControlAdded is raised again, so the owner reads the image then.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);

        if (e.Control is Operand && GetImage() == null && IsHandleCreated)
        {
            BeginInvoke(new Action(() =>
            {
                if (!IsDisposed && Controls.Contains(e.Control) && GetImage() != null)
                    base.OnControlAdded(e);
            }));
        }
    }
}
