namespace GenIA;

partial class ContainerSrcMedImages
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
        LblImages = new System.Windows.Forms.Label();
        BtnAddSrcMedImage = new System.Windows.Forms.Button();
        FlwSrcMedImages = new FlowLayoutSource();
        PnlGrpThumbnail = new GenIA.GFormControls.GPanelGroup();
        LblThumbnail = new System.Windows.Forms.Label();
        RdbThumbnailLarge = new System.Windows.Forms.RadioButton();
        RdbThumbnailMedium = new System.Windows.Forms.RadioButton();
        RdbThumbnailSmall = new System.Windows.Forms.RadioButton();
        RdbThumbnailNone = new System.Windows.Forms.RadioButton();
        ChkShowInternal = new System.Windows.Forms.CheckBox();
        LblSeparator1 = new System.Windows.Forms.Label();
        LblSeparator2 = new System.Windows.Forms.Label();
        PnlGrpThumbnail.SuspendLayout();
        SuspendLayout();
        // 
        // LblImages
        // 
        LblImages.AutoSize = true;
        LblImages.Location = new System.Drawing.Point(4, 3);
        LblImages.Name = "LblImages";
        LblImages.Size = new System.Drawing.Size(48, 15);
        LblImages.TabIndex = 24;
        LblImages.Text = "Images:";
        LblImages.SizeChanged += Controls_SizeChanged;
        // 
        // BtnAddSrcMedImage
        // 
        BtnAddSrcMedImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        BtnAddSrcMedImage.FlatAppearance.BorderSize = 0;
        BtnAddSrcMedImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        BtnAddSrcMedImage.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        BtnAddSrcMedImage.ForeColor = System.Drawing.SystemColors.ButtonFace;
        BtnAddSrcMedImage.Image = GenIA.Icons.SmallIcons.Add;
        BtnAddSrcMedImage.Location = new System.Drawing.Point(55, 0);
        BtnAddSrcMedImage.Name = "BtnAddSrcMedImage";
        BtnAddSrcMedImage.Size = new System.Drawing.Size(22, 22);
        BtnAddSrcMedImage.TabIndex = 26;
        BtnAddSrcMedImage.UseVisualStyleBackColor = true;
        BtnAddSrcMedImage.MouseClick += BtnAddSrcMedImage_MouseClick;
        // 
        // FlwSrcMedImages
        // 
        FlwSrcMedImages.AutoScroll = true;
        FlwSrcMedImages.BackColor = System.Drawing.SystemColors.Window;
        FlwSrcMedImages.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        FlwSrcMedImages.Location = new System.Drawing.Point(4, 22);
        FlwSrcMedImages.Name = "FlwSrcMedImages";
        FlwSrcMedImages.Size = new System.Drawing.Size(571, 174);
        FlwSrcMedImages.TabIndex = 33;
        // 
        // PnlGrpThumbnail
        // 
        PnlGrpThumbnail.Controls.Add(LblThumbnail);
        PnlGrpThumbnail.Controls.Add(RdbThumbnailLarge);
        PnlGrpThumbnail.Controls.Add(RdbThumbnailMedium);
        PnlGrpThumbnail.Controls.Add(RdbThumbnailSmall);
        PnlGrpThumbnail.Controls.Add(RdbThumbnailNone);
        PnlGrpThumbnail.Location = new System.Drawing.Point(93, 0);
        PnlGrpThumbnail.Name = "PnlGrpThumbnail";
        PnlGrpThumbnail.Size = new System.Drawing.Size(335, 22);
        PnlGrpThumbnail.TabIndex = 34;
        // 
        // LblThumbnail
        // 
        LblThumbnail.AutoSize = true;
        LblThumbnail.Location = new System.Drawing.Point(3, 3);
        LblThumbnail.Name = "LblThumbnail";
        LblThumbnail.Size = new System.Drawing.Size(67, 15);
        LblThumbnail.TabIndex = 4;
        LblThumbnail.Text = "Thumbnail:";
        LblThumbnail.SizeChanged += Controls_SizeChanged;
        // 
        // RdbThumbnailLarge
        // 
        RdbThumbnailLarge.AutoSize = true;
        RdbThumbnailLarge.Location = new System.Drawing.Point(277, 1);
        RdbThumbnailLarge.Name = "RdbThumbnailLarge";
        RdbThumbnailLarge.Size = new System.Drawing.Size(54, 19);
        RdbThumbnailLarge.TabIndex = 3;
        RdbThumbnailLarge.Text = "Large";
        RdbThumbnailLarge.UseVisualStyleBackColor = true;
        RdbThumbnailLarge.CheckedChanged += RdbThumbnailSize_CheckedChanged;
        RdbThumbnailLarge.SizeChanged += Controls_SizeChanged;
        // 
        // RdbThumbnailMedium
        // 
        RdbThumbnailMedium.AutoSize = true;
        RdbThumbnailMedium.Checked = true;
        RdbThumbnailMedium.Location = new System.Drawing.Point(201, 1);
        RdbThumbnailMedium.Name = "RdbThumbnailMedium";
        RdbThumbnailMedium.Size = new System.Drawing.Size(70, 19);
        RdbThumbnailMedium.TabIndex = 2;
        RdbThumbnailMedium.TabStop = true;
        RdbThumbnailMedium.Text = "Medium";
        RdbThumbnailMedium.UseVisualStyleBackColor = true;
        RdbThumbnailMedium.CheckedChanged += RdbThumbnailSize_CheckedChanged;
        RdbThumbnailMedium.SizeChanged += Controls_SizeChanged;
        // 
        // RdbThumbnailSmall
        // 
        RdbThumbnailSmall.AutoSize = true;
        RdbThumbnailSmall.Location = new System.Drawing.Point(141, 1);
        RdbThumbnailSmall.Name = "RdbThumbnailSmall";
        RdbThumbnailSmall.Size = new System.Drawing.Size(54, 19);
        RdbThumbnailSmall.TabIndex = 1;
        RdbThumbnailSmall.Text = "Small";
        RdbThumbnailSmall.UseVisualStyleBackColor = true;
        RdbThumbnailSmall.CheckedChanged += RdbThumbnailSize_CheckedChanged;
        RdbThumbnailSmall.SizeChanged += Controls_SizeChanged;
        // 
        // RdbThumbnailNone
        // 
        RdbThumbnailNone.AutoSize = true;
        RdbThumbnailNone.Location = new System.Drawing.Point(81, 1);
        RdbThumbnailNone.Name = "RdbThumbnailNone";
        RdbThumbnailNone.Size = new System.Drawing.Size(54, 19);
        RdbThumbnailNone.TabIndex = 0;
        RdbThumbnailNone.Text = "None";
        RdbThumbnailNone.UseVisualStyleBackColor = true;
        RdbThumbnailNone.CheckedChanged += RdbThumbnailSize_CheckedChanged;
        RdbThumbnailNone.SizeChanged += Controls_SizeChanged;
        // 
        // ChkShowInternal
        // 
        ChkShowInternal.AutoSize = true;
        ChkShowInternal.Checked = true;
        ChkShowInternal.CheckState = System.Windows.Forms.CheckState.Checked;
        ChkShowInternal.Location = new System.Drawing.Point(439, 2);
        ChkShowInternal.Name = "ChkShowInternal";
        ChkShowInternal.Size = new System.Drawing.Size(139, 19);
        ChkShowInternal.TabIndex = 35;
        ChkShowInternal.Text = "Show internal images";
        ChkShowInternal.UseVisualStyleBackColor = true;
        ChkShowInternal.CheckedChanged += ChkShowInternal_CheckedChanged;
        // 
        // LblSeparator1
        // 
        LblSeparator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        LblSeparator1.Location = new System.Drawing.Point(84, 1);
        LblSeparator1.Name = "LblSeparator1";
        LblSeparator1.Size = new System.Drawing.Size(2, 20);
        LblSeparator1.TabIndex = 36;
        // 
        // LblSeparator2
        // 
        LblSeparator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        LblSeparator2.Location = new System.Drawing.Point(431, 1);
        LblSeparator2.Name = "LblSeparator2";
        LblSeparator2.Size = new System.Drawing.Size(2, 20);
        LblSeparator2.TabIndex = 37;
        // 
        // ContainerSrcMedImages
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(LblSeparator2);
        Controls.Add(LblSeparator1);
        Controls.Add(ChkShowInternal);
        Controls.Add(LblImages);
        Controls.Add(PnlGrpThumbnail);
        Controls.Add(FlwSrcMedImages);
        Controls.Add(BtnAddSrcMedImage);
        Name = "SrcMedImagesContainer";
        Size = new System.Drawing.Size(578, 202);
        EnabledChanged += SrcMedImageContainer_EnabledChanged;
        SizeChanged += SrcMedImageContainer_SizeChanged;
        PnlGrpThumbnail.ResumeLayout(false);
        PnlGrpThumbnail.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.Label LblImages;
    private System.Windows.Forms.Button BtnAddSrcMedImage;
    private FlowLayoutSource FlwSrcMedImages;
    private GenIA.GFormControls.GPanelGroup PnlGrpThumbnail;
    private System.Windows.Forms.RadioButton RdbThumbnailNone;
    private System.Windows.Forms.RadioButton RdbThumbnailSmall;
    private System.Windows.Forms.RadioButton RdbThumbnailLarge;
    private System.Windows.Forms.RadioButton RdbThumbnailMedium;
    private System.Windows.Forms.Label LblThumbnail;
    private System.Windows.Forms.CheckBox ChkShowInternal;
    private System.Windows.Forms.Label LblSeparator1;
    private System.Windows.Forms.Label LblSeparator2;
}
