using GenIA.Helpers;

namespace GenIA;

/// <summary>
/// Base of the avatars' and the objects' containers: an add button and the list of the project's
/// actors of one kind. The children are named after the kind ("BtnAddSrcAvatar", "LblAvatars",
/// "FlwSrcAvatars"), since their texts and tooltips are found in the resources by those names.
/// </summary>
public abstract class ContainerSrcActors : ContainerSourceControls
{
    private readonly string _tooltipName;

    private Button BtnAddSrcActor;
    private Label LblActors;
    protected FlowLayoutSource FlwSrcActors;

    /// <param name="kind">"Avatar" or "Object".</param>
    /// <param name="tooltipName">The name the add button's tooltip is kept under in the resources.</param>
    protected ContainerSrcActors(string kind, string tooltipName)
    {
        _tooltipName = tooltipName;
        InitializeComponent(kind);
        Dock = DockStyle.Fill;
        BackColor = ProgControl.UnselectedValueControlBackColor;

        BtnAddSrcActor.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;
        // The add button takes the hidden label's place; the tab already names the list.
        BtnAddSrcActor.Left = LblActors.Left;

        // Hidden but still measured: the SizeChanged handler places the list below its Bottom.
        LblActors.Hide();
    }

    /// <summary>
    /// Makes a new actor of the container's kind.
    /// </summary>
    protected abstract void CreateActor();

    public override void Localize()
    {
        base.Localize();

        TooltipHelper.CreateTooltip(_tooltipName, BtnAddSrcActor);
    }

    /// <summary>
    /// Puts an actor read from a project file into the list.
    /// </summary>
    protected void AddToList(SrcActor srcActor)
    {
        if (srcActor != null && srcActor.Parent != FlwSrcActors)
            srcActor.Parent = FlwSrcActors;
    }

    private void ContainerSrcActors_EnabledChanged(object sender, EventArgs e)
        => FlwSrcActors.BackColor = Enabled ? SystemColors.Window : SystemColors.Control;

    private void ContainerSrcActors_SizeChanged(object sender, EventArgs e)
        => FlwSrcActors.Size = new(
            Math.Max(0, ClientSize.Width - 8),
            Math.Max(0, ClientSize.Height - LblActors.Bottom - 4)
        );

    /// <summary>
    /// Adds a new actor to the project, at the end of the list.
    /// </summary>
    private void BtnAddSrcActor_MouseClick(object sender, MouseEventArgs e)
    {
        CursorsHelper.SetWait(true, this);
        // Resume below runs only when this returned a form.
        Form form = LayoutHelper.SuspendDrawing(this);
        Project.SaveStateForUndo();
        CreateActor();
        Project.SetEditing();

        if (form is not null)
            LayoutHelper.ResumeDrawing(this);

        CursorsHelper.SetWait(false, this);
    }

    private void InitializeComponent(string kind)
    {
        BtnAddSrcActor = new Button();
        LblActors = new Label();
        FlwSrcActors = new FlowLayoutSource();
        SuspendLayout();
        // 
        // BtnAddSrcActor
        // 
        BtnAddSrcActor.BackgroundImageLayout = ImageLayout.Center;
        BtnAddSrcActor.FlatAppearance.BorderSize = 0;
        BtnAddSrcActor.FlatStyle = FlatStyle.Flat;
        BtnAddSrcActor.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point);
        BtnAddSrcActor.ForeColor = SystemColors.ButtonFace;
        BtnAddSrcActor.Image = Icons.SmallIcons.Add;
        BtnAddSrcActor.Location = new Point(56, 0);
        BtnAddSrcActor.Name = "BtnAddSrc" + kind;
        BtnAddSrcActor.Size = new Size(22, 22);
        BtnAddSrcActor.TabIndex = 26;
        BtnAddSrcActor.UseVisualStyleBackColor = true;
        BtnAddSrcActor.MouseClick += BtnAddSrcActor_MouseClick;
        // 
        // LblActors
        // 
        LblActors.AutoSize = true;
        LblActors.Location = new Point(4, 3);
        LblActors.Name = "Lbl" + kind + "s";
        LblActors.Size = new Size(50, 15);
        LblActors.TabIndex = 28;
        LblActors.Text = kind + "s:";
        // 
        // FlwSrcActors
        // 
        FlwSrcActors.AutoScroll = true;
        FlwSrcActors.BackColor = SystemColors.Window;
        FlwSrcActors.BorderStyle = BorderStyle.Fixed3D;
        FlwSrcActors.Location = new Point(4, 22);
        FlwSrcActors.Name = "FlwSrc" + kind + "s";
        FlwSrcActors.Size = new Size(219, 174);
        FlwSrcActors.TabIndex = 32;
        // 
        // ContainerSrcActors
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(FlwSrcActors);
        Controls.Add(LblActors);
        Controls.Add(BtnAddSrcActor);
        Name = GetType().Name;
        Size = new Size(228, 201);
        EnabledChanged += ContainerSrcActors_EnabledChanged;
        SizeChanged += ContainerSrcActors_SizeChanged;
        ResumeLayout(false);
        PerformLayout();
    }
}
