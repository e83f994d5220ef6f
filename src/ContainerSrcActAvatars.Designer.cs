namespace GenIA;

partial class ContainerSrcActAvatars
{
    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
        BtnAddSrcAvatar = new System.Windows.Forms.Button();
        LblAvatars = new System.Windows.Forms.Label();
        FlwSrcAvatars = new FlowLayoutSource();
        SuspendLayout();
        // 
        // BtnAddSrcAvatar
        // 
        BtnAddSrcAvatar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        BtnAddSrcAvatar.FlatAppearance.BorderSize = 0;
        BtnAddSrcAvatar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        BtnAddSrcAvatar.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        BtnAddSrcAvatar.ForeColor = System.Drawing.SystemColors.ButtonFace;
        BtnAddSrcAvatar.Image = GenIA.Icons.SmallIcons.Add;
        BtnAddSrcAvatar.Location = new System.Drawing.Point(56, 0);
        BtnAddSrcAvatar.Name = "BtnAddSrcAvatar";
        BtnAddSrcAvatar.Size = new System.Drawing.Size(22, 22);
        BtnAddSrcAvatar.TabIndex = 26;
        BtnAddSrcAvatar.UseVisualStyleBackColor = true;
        BtnAddSrcAvatar.MouseClick += BtnAddSrcAvatar_MouseClick;
        // 
        // LblAvatars
        // 
        LblAvatars.AutoSize = true;
        LblAvatars.Location = new System.Drawing.Point(4, 3);
        LblAvatars.Name = "LblAvatars";
        LblAvatars.Size = new System.Drawing.Size(50, 15);
        LblAvatars.TabIndex = 28;
        LblAvatars.Text = "Avatars:";
        // 
        // FlwSrcAvatars
        // 
        FlwSrcAvatars.AutoScroll = true;
        FlwSrcAvatars.BackColor = System.Drawing.SystemColors.Window;
        FlwSrcAvatars.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        FlwSrcAvatars.Location = new System.Drawing.Point(4, 22);
        FlwSrcAvatars.Name = "FlwSrcAvatars";
        FlwSrcAvatars.Size = new System.Drawing.Size(219, 174);
        FlwSrcAvatars.TabIndex = 32;
        // 
        // ContainerSrcActAvatars
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(FlwSrcAvatars);
        Controls.Add(LblAvatars);
        Controls.Add(BtnAddSrcAvatar);
        Name = "ContainerSrcActAvatars";
        Size = new System.Drawing.Size(228, 201);
        EnabledChanged += ContainerSrcActAvatars_EnabledChanged;
        SizeChanged += ContainerSrcActAvatars_SizeChanged;
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.Button BtnAddSrcAvatar;
    private System.Windows.Forms.Label LblAvatars;
    private FlowLayoutSource FlwSrcAvatars;
}
