namespace GenIA;

partial class ContainerSrcVariables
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
        BtnAddSrcVariable = new System.Windows.Forms.Button();
        LblVariables = new System.Windows.Forms.Label();
        FlwSrcVariables = new FlowLayoutSource();
        SuspendLayout();
        // 
        // BtnAddSrcVariable
        // 
        BtnAddSrcVariable.FlatAppearance.BorderSize = 0;
        BtnAddSrcVariable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        BtnAddSrcVariable.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        BtnAddSrcVariable.ForeColor = System.Drawing.SystemColors.ButtonFace;
        BtnAddSrcVariable.Image = GenIA.Icons.SmallIcons.Add;
        BtnAddSrcVariable.Location = new System.Drawing.Point(62, 0);
        BtnAddSrcVariable.Name = "BtnAddSrcVariable";
        BtnAddSrcVariable.Size = new System.Drawing.Size(22, 22);
        BtnAddSrcVariable.TabIndex = 24;
        BtnAddSrcVariable.UseVisualStyleBackColor = true;
        BtnAddSrcVariable.MouseClick += BtnAddSrcVariable_MouseClick;
        // 
        // LblVariables
        // 
        LblVariables.AutoSize = true;
        LblVariables.Location = new System.Drawing.Point(4, 3);
        LblVariables.Name = "LblVariables";
        LblVariables.Size = new System.Drawing.Size(53, 15);
        LblVariables.TabIndex = 29;
        LblVariables.Text = "Variables";
        LblVariables.SizeChanged += LblVariables_SizeChanged;
        // 
        // FlwSrcVariables
        // 
        FlwSrcVariables.AutoScroll = true;
        FlwSrcVariables.BackColor = System.Drawing.SystemColors.Window;
        FlwSrcVariables.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        FlwSrcVariables.Location = new System.Drawing.Point(4, 22);
        FlwSrcVariables.Name = "FlwSrcVariables";
        FlwSrcVariables.Size = new System.Drawing.Size(219, 174);
        FlwSrcVariables.TabIndex = 31;
        // 
        // ContainerSrcVariables
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(FlwSrcVariables);
        Controls.Add(LblVariables);
        Controls.Add(BtnAddSrcVariable);
        Name = "SrcVariablesContainer";
        Size = new System.Drawing.Size(228, 202);
        EnabledChanged += SrcVariableContainer_EnabledChanged;
        SizeChanged += SrcVariableContainer_SizeChanged;
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.Button BtnAddSrcVariable;
    private System.Windows.Forms.Label LblVariables;
    private FlowLayoutSource FlwSrcVariables;
}
