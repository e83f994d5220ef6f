using GenIA.Helpers;
using GenIA.Icons;

namespace GenIA;

/// <summary>
/// Control container for managing <see cref="SrcVariable"/> controls.
/// </summary>
public partial class ContainerSrcVariables : ContainerSourceControls
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerSrcVariables"/> class.
    /// </summary>
    public ContainerSrcVariables()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;

        // Assigned on the type, so the panel of the most recently constructed container is the one
        // in effect.
        SrcVariable.DefaultParent = FlwSrcVariables;

        BackColor = ProgControl.UnselectedValueControlBackColor;

        BtnAddSrcVariable.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
        // The add button moves into the hidden label's spot, left of its designer position at 62.
        // This happens once, in the constructor only.
        BtnAddSrcVariable.Left = LblVariables.Left;

        // Hidden but still measured: the SizeChanged handler places the list below its Bottom.
        LblVariables.Hide();
    }

    /// <summary>
    /// Handles the change of the Enabled property of the container, 
    /// updating the background color of the FlowLayoutPanel accordingly.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void SrcVariableContainer_EnabledChanged(object sender, EventArgs e)
        => FlwSrcVariables.BackColor =
            Enabled ? SystemColors.Window : SystemColors.Control;
    /// <summary>
    /// Handles the size change of the container, adjusting the size
    /// of the FlowLayoutPanel accordingly.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event data.</param>
    private void SrcVariableContainer_SizeChanged(object sender, EventArgs e)
        => FlwSrcVariables.Size = new(
            ClientSize.Width - 8,
            ClientSize.Height - LblVariables.Bottom - 4
        );

    /// <summary>
    /// Must stay while the designer hooks LblVariables.SizeChanged to it, or InitializeComponent no
    /// longer compiles.
    /// </summary>
    private void LblVariables_SizeChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Handles the MouseClick event for the BtnAddSrcVariable control.
    /// Creates a new SrcVariable instance and adds it to the container.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The mouse event data.</param>
    private void BtnAddSrcVariable_MouseClick(object sender, MouseEventArgs e)
        => AddSrcVariable();

    /// <summary>
    /// Adds a new SrcVariable instance to the container.
    /// </summary>
    private void AddSrcVariable()
    {
        CursorsHelper.SetWait(true, this);
        // Resume below runs only when this returned a form.
        Form? form = LayoutHelper.SuspendDrawing(this);
        SrcVariable.CreateInstance();

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);

        CursorsHelper.SetWait(false, this);
    }
}
