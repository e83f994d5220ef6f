namespace GenIA;

partial class ContainerSrcPencils
{
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
        BtnAddSrcPencil = new System.Windows.Forms.Button();
        LblPencils = new System.Windows.Forms.Label();
        FlwSrcPencils = new FlowLayoutSource();
        SuspendLayout();
        // 
        // BtnAddSrcPencil
        // 
        BtnAddSrcPencil.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        BtnAddSrcPencil.FlatAppearance.BorderSize = 0;
        BtnAddSrcPencil.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        BtnAddSrcPencil.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        BtnAddSrcPencil.ForeColor = System.Drawing.SystemColors.ButtonFace;
        BtnAddSrcPencil.Image = GenIA.Icons.SmallIcons.Add;
        BtnAddSrcPencil.Location = new System.Drawing.Point(52, 0);
        BtnAddSrcPencil.Name = "BtnAddSrcPencil";
        BtnAddSrcPencil.Size = new System.Drawing.Size(22, 22);
        BtnAddSrcPencil.TabIndex = 26;
        BtnAddSrcPencil.UseVisualStyleBackColor = true;
        BtnAddSrcPencil.MouseClick += BtnAddSrcPencil_MouseClick;
        // 
        // LblPencils
        // 
        LblPencils.AutoSize = true;
        LblPencils.Location = new System.Drawing.Point(4, 3);
        LblPencils.Name = "LblPencils";
        LblPencils.Size = new System.Drawing.Size(47, 15);
        LblPencils.TabIndex = 28;
        LblPencils.Text = "Pencils:";
        LblPencils.SizeChanged += LblPencils_SizeChanged;
        // 
        // FlwSrcPencils
        // 
        FlwSrcPencils.AutoScroll = true;
        FlwSrcPencils.BackColor = System.Drawing.SystemColors.Window;
        FlwSrcPencils.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        FlwSrcPencils.Location = new System.Drawing.Point(4, 22);
        FlwSrcPencils.Name = "FlwSrcPencils";
        FlwSrcPencils.Size = new System.Drawing.Size(219, 174);
        FlwSrcPencils.TabIndex = 32;
        // 
        // ContainerSrcPencils
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(FlwSrcPencils);
        Controls.Add(LblPencils);
        Controls.Add(BtnAddSrcPencil);
        Name = "SrcPencilsContainer";
        Size = new System.Drawing.Size(228, 201);
        EnabledChanged += SrcPencilContainer_EnabledChanged;
        SizeChanged += SrcPencilContainer_SizeChanged;
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.Button BtnAddSrcPencil;
    private System.Windows.Forms.Label LblPencils;
    private FlowLayoutSource FlwSrcPencils;
}
