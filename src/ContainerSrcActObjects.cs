using GenIA.Helpers;

namespace GenIA;

/// <summary>
/// Control container for managing <see cref="SrcActObject"/> controls: an add button and the list of the
/// project's objects.
/// </summary>
public partial class ContainerSrcActObjects : ContainerSourceControls
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerSrcActObjects"/> class.
    /// </summary>
    public ContainerSrcActObjects()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;

        // Assigned on the type, so the panel of the most recently constructed container is the one
        // in effect.
        SrcActObject.DefaultParent = FlwSrcObjects;

        BackColor = ProgControl.UnselectedValueControlBackColor;

        BtnAddSrcObject.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
        // The add button takes the hidden label's place; the tab already names the list.
        BtnAddSrcObject.Left = LblObjects.Left;

        // Hidden but still measured: the SizeChanged handler places the list below its Bottom.
        LblObjects.Hide();
    }

    /// <summary>
    /// The add button's tooltip is kept under "ContainerSrcObjects" in the resources.
    /// </summary>
    public override void Localize()
    {
        base.Localize();

        TooltipHelper.CreateTooltip("ContainerSrcObjects", BtnAddSrcObject);
    }

    /// <summary>
    /// Puts an object read from a project file into the list.
    /// </summary>
    public void AddSrcObject(SrcActObject srcActObject)
    {
        if (srcActObject != null && srcActObject.Parent != FlwSrcObjects)
            srcActObject.Parent = FlwSrcObjects;
    }

    private void ContainerSrcActObjects_EnabledChanged(object sender, EventArgs e)
        => FlwSrcObjects.BackColor = Enabled ? SystemColors.Window : SystemColors.Control;

    private void ContainerSrcActObjects_SizeChanged(object sender, EventArgs e)
        => FlwSrcObjects.Size = new(
            Math.Max(0, ClientSize.Width - 8),
            Math.Max(0, ClientSize.Height - LblObjects.Bottom - 4)
        );

    private void BtnAddSrcObject_MouseClick(object sender, MouseEventArgs e)
        => AddNewSrcObject();

    /// <summary>
    /// Adds a new object to the project, at the end of the list.
    /// </summary>
    private void AddNewSrcObject()
    {
        CursorsHelper.SetWait(true, this);
        // Resume below runs only when this returned a form.
        Form form = LayoutHelper.SuspendDrawing(this);
        Project.SaveStateForUndo();
        SrcActObject.CreateInstance();
        Project.SetEditing();

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);

        CursorsHelper.SetWait(false, this);
    }
}
