using GenIA.Helpers;
using GenIA.Icons;

namespace GenIA;

/// <summary>
/// Control container for managing <see cref="SrcPencil"/> controls.
/// </summary>
public partial class ContainerSrcPencils : ContainerSourceControls
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerSrcPencils"/> class.
    /// </summary>
    public ContainerSrcPencils()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;

        // Assigned on the type, so the panel of the most recently constructed container is the one
        // in effect.
        SrcPencil.DefaultParent = FlwSrcPencils;

        BackColor = ProgControl.UnselectedValueControlBackColor;

        BtnAddSrcPencil.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
        // The add button takes the hidden label's place. This happens only once, since nothing
        // here re-aligns it later.
        BtnAddSrcPencil.Left = LblPencils.Left;

        // Hidden but still measured: the SizeChanged handler places the list below its Bottom.
        LblPencils.Hide();
    }

    /// <summary>
    /// Handles the change of the Enabled property of the container, 
    /// updating the background color of the FlowLayoutPanel accordingly.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void SrcPencilContainer_EnabledChanged(object sender, EventArgs e)
        => FlwSrcPencils.BackColor =
            Enabled ? SystemColors.Window : SystemColors.Control;
    /// <summary>
    /// Handles the size change of the container, adjusting the size
    /// of the FlowLayoutPanel accordingly.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void SrcPencilContainer_SizeChanged(object sender, EventArgs e)
        => FlwSrcPencils.Size = new(
            ClientSize.Width - 8,
            ClientSize.Height - LblPencils.Bottom - 4
        );

    /// <summary>
    /// Must stay while the designer hooks LblPencils.SizeChanged to it, or InitializeComponent no
    /// longer compiles.
    /// </summary>
    private void LblPencils_SizeChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Handles the MouseClick event for the BtnAddSrcPencil control.
    /// Creates a new SrcPencil instance and adds it to the layout.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The mouse event data.</param>
    private void BtnAddSrcPencil_MouseClick(object sender, MouseEventArgs e)
        => AddSrcPencil();

    /// <summary>
    /// Adds a new SrcPencil instance to the container.
    /// </summary>
    private void AddSrcPencil()
    {
        CursorsHelper.SetWait(true, this);
        // Resume below runs only when this returned a form.
        Form? form = LayoutHelper.SuspendDrawing(this);
        SrcPencil.CreateInstance();

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);
        CursorsHelper.SetWait(false, this);
    }
}
