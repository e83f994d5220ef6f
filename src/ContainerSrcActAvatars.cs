using GenIA.Helpers;

namespace GenIA;

/// <summary>
/// Control container for managing <see cref="SrcActAvatar"/> controls: an add button and the list of the
/// project's avatars.
/// </summary>
public partial class ContainerSrcActAvatars : ContainerSourceControls
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ContainerSrcActAvatars"/> class.
    /// </summary>
    public ContainerSrcActAvatars()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;

        // Assigned on the type, so the panel of the most recently constructed container is the one
        // in effect.
        SrcActAvatar.DefaultParent = FlwSrcAvatars;

        BackColor = ProgControl.UnselectedValueControlBackColor;

        BtnAddSrcAvatar.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
        // The add button takes the hidden label's place; the tab already names the list.
        BtnAddSrcAvatar.Left = LblAvatars.Left;

        // Hidden but still measured: the SizeChanged handler places the list below its Bottom.
        LblAvatars.Hide();
    }

    /// <summary>
    /// The add button's tooltip is kept under "ContainerSrcAvatars" in the resources.
    /// </summary>
    public override void Localize()
    {
        base.Localize();

        TooltipHelper.CreateTooltip("ContainerSrcAvatars", BtnAddSrcAvatar);
    }

    /// <summary>
    /// Puts an avatar read from a project file into the list.
    /// </summary>
    public void AddSrcAvatar(SrcActAvatar srcActAvatar)
    {
        if (srcActAvatar != null && srcActAvatar.Parent != FlwSrcAvatars)
            srcActAvatar.Parent = FlwSrcAvatars;
    }

    private void ContainerSrcActAvatars_EnabledChanged(object sender, EventArgs e)
        => FlwSrcAvatars.BackColor = Enabled ? SystemColors.Window : SystemColors.Control;

    private void ContainerSrcActAvatars_SizeChanged(object sender, EventArgs e)
        => FlwSrcAvatars.Size = new(
            Math.Max(0, ClientSize.Width - 8),
            Math.Max(0, ClientSize.Height - LblAvatars.Bottom - 4)
        );

    private void BtnAddSrcAvatar_MouseClick(object sender, MouseEventArgs e)
        => AddNewSrcAvatar();

    /// <summary>
    /// Adds a new avatar to the project, at the end of the list.
    /// </summary>
    private void AddNewSrcAvatar()
    {
        CursorsHelper.SetWait(true, this);
        // Resume below runs only when this returned a form.
        Form form = LayoutHelper.SuspendDrawing(this);
        Project.SaveStateForUndo();
        SrcActAvatar.CreateInstance();
        Project.SetEditing();

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);

        CursorsHelper.SetWait(false, this);
    }
}
