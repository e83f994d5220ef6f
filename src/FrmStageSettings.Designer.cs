using GenIA.Icons;

namespace GenIA;

partial class FrmStageSettings
{
    private System.ComponentModel.IContainer components;

    private GroupBox GrpGraphicsQuality;
    private RadioButton RdbGraphicsQualityMedium;
    private RadioButton RdbGraphicsQualityLow;
    private RadioButton RdbGraphicsQualityUltra;
    private RadioButton RdbGraphicsQualityHigh;
    private Button BtnCancel;
    private Button BtnOK;
    private GroupBox GrpFps;
    private RadioButton RdbFpsUnlimited;
    private RadioButton RdbFps60;
    private RadioButton RdbFps30;
    private RadioButton RdbFps15;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        GrpGraphicsQuality = new GroupBox();
        RdbGraphicsQualityMedium = new RadioButton();
        RdbGraphicsQualityLow = new RadioButton();
        RdbGraphicsQualityUltra = new RadioButton();
        RdbGraphicsQualityHigh = new RadioButton();
        BtnCancel = new Button();
        BtnOK = new Button();
        GrpFps = new GroupBox();
        RdbFpsUnlimited = new RadioButton();
        RdbFps60 = new RadioButton();
        RdbFps30 = new RadioButton();
        RdbFps15 = new RadioButton();
        GrpGraphicsQuality.SuspendLayout();
        GrpFps.SuspendLayout();
        SuspendLayout();
        // 
        // GrpGraphicsQuality
        // 
        GrpGraphicsQuality.Controls.Add(RdbGraphicsQualityMedium);
        GrpGraphicsQuality.Controls.Add(RdbGraphicsQualityLow);
        GrpGraphicsQuality.Controls.Add(RdbGraphicsQualityUltra);
        GrpGraphicsQuality.Controls.Add(RdbGraphicsQualityHigh);
        GrpGraphicsQuality.Location = new Point(8, 8);
        GrpGraphicsQuality.Name = "GrpGraphicsQuality";
        GrpGraphicsQuality.Size = new Size(114, 115);
        GrpGraphicsQuality.TabIndex = 32;
        GrpGraphicsQuality.TabStop = false;
        GrpGraphicsQuality.Text = "Graphics quality:";
        // 
        // RdbGraphicsQualityMedium
        // 
        RdbGraphicsQualityMedium.AutoSize = true;
        RdbGraphicsQualityMedium.Checked = true;
        RdbGraphicsQualityMedium.Location = new Point(10, 42);
        RdbGraphicsQualityMedium.Name = "RdbGraphicsQualityMedium";
        RdbGraphicsQualityMedium.Size = new Size(70, 19);
        RdbGraphicsQualityMedium.TabIndex = 25;
        RdbGraphicsQualityMedium.TabStop = true;
        RdbGraphicsQualityMedium.Text = "Medium";
        RdbGraphicsQualityMedium.UseVisualStyleBackColor = true;
        RdbGraphicsQualityMedium.CheckedChanged += RdbGraphicsQuality_CheckedChanged;
        // 
        // RdbGraphicsQualityLow
        // 
        RdbGraphicsQualityLow.AutoSize = true;
        RdbGraphicsQualityLow.Location = new Point(10, 20);
        RdbGraphicsQualityLow.Name = "RdbGraphicsQualityLow";
        RdbGraphicsQualityLow.Size = new Size(47, 19);
        RdbGraphicsQualityLow.TabIndex = 24;
        RdbGraphicsQualityLow.Text = "Low";
        RdbGraphicsQualityLow.UseVisualStyleBackColor = true;
        RdbGraphicsQualityLow.CheckedChanged += RdbGraphicsQuality_CheckedChanged;
        // 
        // RdbGraphicsQualityUltra
        // 
        RdbGraphicsQualityUltra.AutoSize = true;
        RdbGraphicsQualityUltra.Location = new Point(10, 86);
        RdbGraphicsQualityUltra.Name = "RdbGraphicsQualityUltra";
        RdbGraphicsQualityUltra.Size = new Size(50, 19);
        RdbGraphicsQualityUltra.TabIndex = 27;
        RdbGraphicsQualityUltra.TabStop = true;
        RdbGraphicsQualityUltra.Text = "Ultra";
        RdbGraphicsQualityUltra.UseVisualStyleBackColor = true;
        RdbGraphicsQualityUltra.CheckedChanged += RdbGraphicsQuality_CheckedChanged;
        // 
        // RdbGraphicsQualityHigh
        // 
        RdbGraphicsQualityHigh.AutoSize = true;
        RdbGraphicsQualityHigh.Location = new Point(10, 64);
        RdbGraphicsQualityHigh.Name = "RdbGraphicsQualityHigh";
        RdbGraphicsQualityHigh.Size = new Size(51, 19);
        RdbGraphicsQualityHigh.TabIndex = 26;
        RdbGraphicsQualityHigh.TabStop = true;
        RdbGraphicsQualityHigh.Text = "High";
        RdbGraphicsQualityHigh.UseVisualStyleBackColor = true;
        RdbGraphicsQualityHigh.CheckedChanged += RdbGraphicsQuality_CheckedChanged;
        // 
        // BtnCancel
        // 
        BtnCancel.BackgroundImage = SmallIcons.DialogCancel;
        BtnCancel.BackgroundImageLayout = ImageLayout.Center;
        BtnCancel.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        BtnCancel.FlatStyle = FlatStyle.Flat;
        BtnCancel.ForeColor = SystemColors.ButtonFace;
        BtnCancel.Location = new Point(221, 129);
        BtnCancel.Name = "BtnCancel";
        BtnCancel.Size = new Size(24, 24);
        BtnCancel.TabIndex = 34;
        BtnCancel.UseVisualStyleBackColor = true;
        BtnCancel.Click += BtnCancel_Click;
        // 
        // BtnOK
        // 
        BtnOK.BackgroundImage = SmallIcons.DialogOK;
        BtnOK.BackgroundImageLayout = ImageLayout.Center;
        BtnOK.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        BtnOK.FlatStyle = FlatStyle.Flat;
        BtnOK.ForeColor = SystemColors.ButtonFace;
        BtnOK.Location = new Point(251, 129);
        BtnOK.Name = "BtnOK";
        BtnOK.Size = new Size(24, 24);
        BtnOK.TabIndex = 35;
        BtnOK.UseVisualStyleBackColor = true;
        BtnOK.Click += BtnOK_Click;
        // 
        // GrpFps
        // 
        GrpFps.Controls.Add(RdbFpsUnlimited);
        GrpFps.Controls.Add(RdbFps60);
        GrpFps.Controls.Add(RdbFps30);
        GrpFps.Controls.Add(RdbFps15);
        GrpFps.Location = new Point(140, 8);
        GrpFps.Name = "GrpFps";
        GrpFps.Size = new Size(135, 115);
        GrpFps.TabIndex = 36;
        GrpFps.TabStop = false;
        GrpFps.Text = "Update speed:";
        // 
        // RdbFpsUnlimited
        // 
        RdbFpsUnlimited.AutoSize = true;
        RdbFpsUnlimited.Location = new Point(12, 86);
        RdbFpsUnlimited.Name = "RdbFpsUnlimited";
        RdbFpsUnlimited.Size = new Size(77, 19);
        RdbFpsUnlimited.TabIndex = 4;
        RdbFpsUnlimited.Text = "Unlimited";
        RdbFpsUnlimited.UseVisualStyleBackColor = true;
        RdbFpsUnlimited.CheckedChanged += RdbFps_CheckedChanged;
        // 
        // RdbFps60
        // 
        RdbFps60.AutoSize = true;
        RdbFps60.Location = new Point(12, 64);
        RdbFps60.Name = "RdbFps60";
        RdbFps60.Size = new Size(56, 19);
        RdbFps60.TabIndex = 3;
        RdbFps60.Text = "60 fps";
        RdbFps60.UseVisualStyleBackColor = true;
        RdbFps60.CheckedChanged += RdbFps_CheckedChanged;
        // 
        // RdbFps30
        // 
        RdbFps30.AutoSize = true;
        RdbFps30.Checked = true;
        RdbFps30.Location = new Point(12, 42);
        RdbFps30.Name = "RdbFps30";
        RdbFps30.Size = new Size(56, 19);
        RdbFps30.TabIndex = 2;
        RdbFps30.TabStop = true;
        RdbFps30.Text = "30 fps";
        RdbFps30.UseVisualStyleBackColor = true;
        RdbFps30.CheckedChanged += RdbFps_CheckedChanged;
        // 
        // RdbFps15
        // 
        RdbFps15.AutoSize = true;
        RdbFps15.Location = new Point(12, 20);
        RdbFps15.Name = "RdbFps15";
        RdbFps15.Size = new Size(56, 19);
        RdbFps15.TabIndex = 1;
        RdbFps15.Text = "15 fps";
        RdbFps15.UseVisualStyleBackColor = true;
        RdbFps15.CheckedChanged += RdbFps_CheckedChanged;
        // 
        // FrmStageSettings
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(283, 161);
        ControlBox = false;
        Controls.Add(GrpFps);
        Controls.Add(BtnCancel);
        Controls.Add(BtnOK);
        Controls.Add(GrpGraphicsQuality);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Name = "FrmStageSettings";
        StartPosition = FormStartPosition.Manual;
        Text = "FrmStageSetup";
        Load += FrmStageSettings_Load;
        GrpGraphicsQuality.ResumeLayout(false);
        GrpGraphicsQuality.PerformLayout();
        GrpFps.ResumeLayout(false);
        GrpFps.PerformLayout();
        ResumeLayout(false);
    }
}
