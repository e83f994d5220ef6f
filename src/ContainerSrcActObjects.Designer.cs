namespace GenIA;

partial class ContainerSrcActObjects
{
    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
        BtnAddSrcObject = new System.Windows.Forms.Button();
        LblObjects = new System.Windows.Forms.Label();
        FlwSrcObjects = new FlowLayoutSource();
        SuspendLayout();
        // 
        // BtnAddSrcObject
        // 
        BtnAddSrcObject.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        BtnAddSrcObject.FlatAppearance.BorderSize = 0;
        BtnAddSrcObject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        BtnAddSrcObject.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        BtnAddSrcObject.ForeColor = System.Drawing.SystemColors.ButtonFace;
        BtnAddSrcObject.Image = GenIA.Icons.SmallIcons.Add;
        BtnAddSrcObject.Location = new System.Drawing.Point(56, 0);
        BtnAddSrcObject.Name = "BtnAddSrcObject";
        BtnAddSrcObject.Size = new System.Drawing.Size(22, 22);
        BtnAddSrcObject.TabIndex = 26;
        BtnAddSrcObject.UseVisualStyleBackColor = true;
        BtnAddSrcObject.MouseClick += BtnAddSrcObject_MouseClick;
        // 
        // LblObjects
        // 
        LblObjects.AutoSize = true;
        LblObjects.Location = new System.Drawing.Point(4, 3);
        LblObjects.Name = "LblObjects";
        LblObjects.Size = new System.Drawing.Size(50, 15);
        LblObjects.TabIndex = 28;
        LblObjects.Text = "Objects:";
        // 
        // FlwSrcObjects
        // 
        FlwSrcObjects.AutoScroll = true;
        FlwSrcObjects.BackColor = System.Drawing.SystemColors.Window;
        FlwSrcObjects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        FlwSrcObjects.Location = new System.Drawing.Point(4, 22);
        FlwSrcObjects.Name = "FlwSrcObjects";
        FlwSrcObjects.Size = new System.Drawing.Size(219, 174);
        FlwSrcObjects.TabIndex = 32;
        // 
        // ContainerSrcActObjects
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(FlwSrcObjects);
        Controls.Add(LblObjects);
        Controls.Add(BtnAddSrcObject);
        Name = "ContainerSrcActObjects";
        Size = new System.Drawing.Size(228, 201);
        EnabledChanged += ContainerSrcActObjects_EnabledChanged;
        SizeChanged += ContainerSrcActObjects_SizeChanged;
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.Button BtnAddSrcObject;
    private System.Windows.Forms.Label LblObjects;
    private FlowLayoutSource FlwSrcObjects;
}
