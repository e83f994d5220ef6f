namespace GenIA;

partial class ContainerSrcFlowcharts
{
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
        components = new System.ComponentModel.Container();
        StpFlowcharts = new System.Windows.Forms.ToolStrip();
        StpBtnAddFlowchart = new System.Windows.Forms.ToolStripButton();
        StpBtnDeleteFlowchart = new System.Windows.Forms.ToolStripButton();
        StpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        StpLblFlowchart = new System.Windows.Forms.ToolStripLabel();
        TxtFlowchartFriendlyName = new System.Windows.Forms.TextBox();
        StpBtnEditFlowchartFriendlyName = new System.Windows.Forms.ToolStripButton();
        StpBtnMainSelect = new System.Windows.Forms.ToolStripButton();
        StpBtnMainCheck = new System.Windows.Forms.ToolStripButton();
        StpSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        StpBtnRunFlowchart = new System.Windows.Forms.ToolStripButton();
        StpBtnRunMainFlowchart = new System.Windows.Forms.ToolStripButton();
        StpBtnStepFlowchart = new System.Windows.Forms.ToolStripButton();
        StpBtnDebugFlowchart = new System.Windows.Forms.ToolStripButton();
        StpBtnStopFlowchart = new System.Windows.Forms.ToolStripButton();
        StpSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        StpBtnZoomFlowchart = new System.Windows.Forms.ToolStripDropDownButton();
        StpBtnFlowchartEdits = new System.Windows.Forms.ToolStripDropDownButton();
        StpBtnAlignFlowchartLeft = new System.Windows.Forms.ToolStripMenuItem();
        StpBtnAlignFlowchartCenter = new System.Windows.Forms.ToolStripMenuItem();
        StpBtnAutoAlignFlowControls = new System.Windows.Forms.ToolStripMenuItem();
        StpSeparatorEdits1 = new System.Windows.Forms.ToolStripSeparator();
        StpBtnCollapseFlowControls = new System.Windows.Forms.ToolStripMenuItem();
        StpBtnExpandFlowControls = new System.Windows.Forms.ToolStripMenuItem();
        StpSeparatorEdits2 = new System.Windows.Forms.ToolStripSeparator();
        StpBtnTransportFlowControls = new System.Windows.Forms.ToolStripMenuItem();
        StpSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        StpBtnMLAddContext = new System.Windows.Forms.ToolStripButton();
        TabFlowcharts = new System.Windows.Forms.TabControl();
        ImgFlowchartTabs = new System.Windows.Forms.ImageList(components);
        StpFlowcharts.SuspendLayout();
        SuspendLayout();
        // 
        // StpFlowcharts
        // 
        StpFlowcharts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        StpFlowcharts.ImageScalingSize = new System.Drawing.Size(16, 16);
        // A narrow flowcharts area wraps the buttons onto a second row instead of hiding them.
        StpFlowcharts.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        StpFlowcharts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            StpBtnAddFlowchart, StpBtnDeleteFlowchart, StpSeparator1, StpLblFlowchart,
            StpBtnEditFlowchartFriendlyName, StpBtnMainSelect, StpBtnMainCheck, StpSeparator2, StpBtnRunFlowchart,
            StpBtnRunMainFlowchart, StpBtnStepFlowchart, StpBtnDebugFlowchart, StpBtnStopFlowchart, StpSeparator3,
            StpBtnZoomFlowchart, StpBtnFlowchartEdits, StpSeparator4, StpBtnMLAddContext });
        StpFlowcharts.Location = new System.Drawing.Point(0, 0);
        StpFlowcharts.Name = "StpFlowcharts";
        StpFlowcharts.Size = new System.Drawing.Size(600, 25);
        StpFlowcharts.TabIndex = 0;
        // 
        // StpBtnAddFlowchart
        // 
        StpBtnAddFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnAddFlowchart.Image = GenIA.Icons.SmallIcons.Add;
        StpBtnAddFlowchart.Name = "StpBtnAddFlowchart";
        StpBtnAddFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnAddFlowchart.Click += StpBtnAddFlowchart_Click;
        // 
        // StpBtnDeleteFlowchart
        // 
        StpBtnDeleteFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnDeleteFlowchart.Image = GenIA.Icons.SmallIcons.Delete;
        StpBtnDeleteFlowchart.Name = "StpBtnDeleteFlowchart";
        StpBtnDeleteFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnDeleteFlowchart.Click += StpBtnDeleteFlowchart_Click;
        // 
        // StpSeparator1
        // 
        StpSeparator1.Name = "StpSeparator1";
        // 
        // StpLblFlowchart
        // 
        StpLblFlowchart.Name = "StpLblFlowchart";
        StpLblFlowchart.Text = "Flowchart:";
        // 
        // TxtFlowchartFriendlyName
        // 
        TxtFlowchartFriendlyName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        TxtFlowchartFriendlyName.Name = "TxtFlowchartFriendlyName";
        TxtFlowchartFriendlyName.Size = new System.Drawing.Size(120, 23);
        TxtFlowchartFriendlyName.TabIndex = 2;
        TxtFlowchartFriendlyName.Visible = false;
        TxtFlowchartFriendlyName.KeyDown += TxtFlowchartFriendlyName_KeyDown;
        TxtFlowchartFriendlyName.Leave += TxtFlowchartFriendlyName_Leave;
        // 
        // StpBtnEditFlowchartFriendlyName
        // 
        StpBtnEditFlowchartFriendlyName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnEditFlowchartFriendlyName.Image = GenIA.Icons.SmallIcons.Edit;
        StpBtnEditFlowchartFriendlyName.Name = "StpBtnEditFlowchartFriendlyName";
        StpBtnEditFlowchartFriendlyName.Size = new System.Drawing.Size(23, 22);
        StpBtnEditFlowchartFriendlyName.Click += StpBtnEditFlowchartFriendlyName_Click;
        // 
        // StpBtnMainSelect
        // 
        StpBtnMainSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnMainSelect.Image = GenIA.Icons.SmallIcons.Main;
        StpBtnMainSelect.Name = "StpBtnMainSelect";
        StpBtnMainSelect.Size = new System.Drawing.Size(23, 22);
        StpBtnMainSelect.Click += StpBtnMainSelect_Click;
        // 
        // StpBtnMainCheck
        // 
        StpBtnMainCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnMainCheck.Image = GenIA.Icons.SmallIcons.MainCheck;
        StpBtnMainCheck.Name = "StpBtnMainCheck";
        StpBtnMainCheck.Size = new System.Drawing.Size(23, 22);
        StpBtnMainCheck.Click += StpBtnMainCheck_Click;
        // 
        // StpSeparator2
        // 
        StpSeparator2.Name = "StpSeparator2";
        // 
        // StpBtnRunFlowchart
        // 
        StpBtnRunFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnRunFlowchart.Image = GenIA.Icons.SmallIcons.Run;
        StpBtnRunFlowchart.Name = "StpBtnRunFlowchart";
        StpBtnRunFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnRunFlowchart.Click += StpBtnRunFlowchart_Click;
        // 
        // StpBtnRunMainFlowchart
        // 
        StpBtnRunMainFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnRunMainFlowchart.Image = GenIA.Icons.SmallIcons.RunMain;
        StpBtnRunMainFlowchart.Name = "StpBtnRunMainFlowchart";
        StpBtnRunMainFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnRunMainFlowchart.Click += StpBtnRunMainFlowchart_Click;
        // 
        // StpBtnStepFlowchart
        // 
        StpBtnStepFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnStepFlowchart.Image = GenIA.Icons.SmallIcons.Step;
        StpBtnStepFlowchart.Name = "StpBtnStepFlowchart";
        StpBtnStepFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnStepFlowchart.Click += StpBtnStepFlowchart_Click;
        // 
        // StpBtnDebugFlowchart
        // 
        StpBtnDebugFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnDebugFlowchart.Image = GenIA.Icons.SmallIcons.Debug;
        StpBtnDebugFlowchart.Name = "StpBtnDebugFlowchart";
        StpBtnDebugFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnDebugFlowchart.Click += StpBtnDebugFlowchart_Click;
        // 
        // StpBtnStopFlowchart
        // 
        StpBtnStopFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnStopFlowchart.Enabled = false;
        StpBtnStopFlowchart.Image = GenIA.Icons.SmallIcons.Stop;
        StpBtnStopFlowchart.Name = "StpBtnStopFlowchart";
        StpBtnStopFlowchart.Size = new System.Drawing.Size(23, 22);
        StpBtnStopFlowchart.Click += StpBtnStopFlowchart_Click;
        // 
        // StpSeparator3
        // 
        StpSeparator3.Name = "StpSeparator3";
        // 
        // StpBtnZoomFlowchart
        // 
        StpBtnZoomFlowchart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
        StpBtnZoomFlowchart.Image = GenIA.Icons.SmallIcons.Zoom;
        StpBtnZoomFlowchart.Name = "StpBtnZoomFlowchart";
        StpBtnZoomFlowchart.Size = new System.Drawing.Size(60, 22);
        StpBtnZoomFlowchart.Text = "100%";
        // 
        // StpBtnFlowchartEdits
        // 
        StpBtnFlowchartEdits.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnFlowchartEdits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            StpBtnAlignFlowchartLeft, StpBtnAlignFlowchartCenter, StpBtnAutoAlignFlowControls, StpSeparatorEdits1,
            StpBtnCollapseFlowControls, StpBtnExpandFlowControls, StpSeparatorEdits2, StpBtnTransportFlowControls });
        StpBtnFlowchartEdits.Image = GenIA.Icons.SmallIcons.Layout;
        StpBtnFlowchartEdits.Name = "StpBtnFlowchartEdits";
        StpBtnFlowchartEdits.Size = new System.Drawing.Size(29, 22);
        StpBtnFlowchartEdits.DropDownOpening += StpBtnFlowchartEdits_DropDownOpening;
        // 
        // StpBtnAlignFlowchartLeft
        // 
        StpBtnAlignFlowchartLeft.Image = GenIA.Icons.SmallIcons.AlignFlowchartLeft;
        StpBtnAlignFlowchartLeft.Name = "StpBtnAlignFlowchartLeft";
        StpBtnAlignFlowchartLeft.Text = "Align left";
        StpBtnAlignFlowchartLeft.Click += StpBtnAlignFlowchartLeft_Click;
        // 
        // StpBtnAlignFlowchartCenter
        // 
        StpBtnAlignFlowchartCenter.Image = GenIA.Icons.SmallIcons.AlignFlowchartCenter;
        StpBtnAlignFlowchartCenter.Name = "StpBtnAlignFlowchartCenter";
        StpBtnAlignFlowchartCenter.Text = "Align center";
        StpBtnAlignFlowchartCenter.Click += StpBtnAlignFlowchartCenter_Click;
        // 
        // StpBtnAutoAlignFlowControls
        // 
        StpBtnAutoAlignFlowControls.Image = GenIA.Icons.SmallIcons.AutoAlignFlowControls;
        StpBtnAutoAlignFlowControls.Name = "StpBtnAutoAlignFlowControls";
        StpBtnAutoAlignFlowControls.Text = "Auto-align blocks";
        StpBtnAutoAlignFlowControls.Click += StpBtnAutoAlignFlowControls_Click;
        // 
        // StpSeparatorEdits1
        // 
        StpSeparatorEdits1.Name = "StpSeparatorEdits1";
        // 
        // StpBtnCollapseFlowControls
        // 
        StpBtnCollapseFlowControls.Image = GenIA.Icons.SmallIcons.CollapseFlowControls;
        StpBtnCollapseFlowControls.Name = "StpBtnCollapseFlowControls";
        StpBtnCollapseFlowControls.Text = "Collapse blocks";
        StpBtnCollapseFlowControls.Click += StpBtnCollapseFlowControls_Click;
        // 
        // StpBtnExpandFlowControls
        // 
        StpBtnExpandFlowControls.Image = GenIA.Icons.SmallIcons.ExpandFlowControls;
        StpBtnExpandFlowControls.Name = "StpBtnExpandFlowControls";
        StpBtnExpandFlowControls.Text = "Expand blocks";
        StpBtnExpandFlowControls.Click += StpBtnExpandFlowControls_Click;
        // 
        // StpSeparatorEdits2
        // 
        StpSeparatorEdits2.Name = "StpSeparatorEdits2";
        // 
        // StpBtnTransportFlowControls
        // 
        StpBtnTransportFlowControls.Image = GenIA.Icons.SmallIcons.TransportFlowControls;
        StpBtnTransportFlowControls.Name = "StpBtnTransportFlowControls";
        StpBtnTransportFlowControls.Text = "Move blocks to flowchart";
        // 
        // StpSeparator4
        // 
        StpSeparator4.Name = "StpSeparator4";
        // 
        // StpBtnMLAddContext
        // 
        StpBtnMLAddContext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        StpBtnMLAddContext.Image = GenIA.Icons.SmallIcons.MLContextAdd;
        StpBtnMLAddContext.Name = "StpBtnMLAddContext";
        StpBtnMLAddContext.Size = new System.Drawing.Size(23, 22);
        StpBtnMLAddContext.Click += StpBtnMLAddContext_Click;
        // 
        // ImgFlowchartTabs
        // 
        ImgFlowchartTabs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        ImgFlowchartTabs.ImageSize = new System.Drawing.Size(16, 16);
        // 
        // TabFlowcharts
        // 
        TabFlowcharts.Dock = System.Windows.Forms.DockStyle.Fill;
        TabFlowcharts.ImageList = ImgFlowchartTabs;
        TabFlowcharts.Location = new System.Drawing.Point(0, 25);
        TabFlowcharts.Name = "TabFlowcharts";
        TabFlowcharts.Size = new System.Drawing.Size(600, 375);
        TabFlowcharts.TabIndex = 1;
        TabFlowcharts.SelectedIndexChanged += TabFlowcharts_SelectedIndexChanged;
        TabFlowcharts.Deselecting += TabFlowcharts_Deselecting;
        // 
        // ContainerSrcFlowcharts
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(TxtFlowchartFriendlyName);
        Controls.Add(TabFlowcharts);
        Controls.Add(StpFlowcharts);
        Name = "ContainerSrcFlowcharts";
        Size = new System.Drawing.Size(600, 400);
        StpFlowcharts.ResumeLayout(false);
        StpFlowcharts.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.ToolStrip StpFlowcharts;
    private System.Windows.Forms.ToolStripButton StpBtnAddFlowchart;
    private System.Windows.Forms.ToolStripButton StpBtnDeleteFlowchart;
    private System.Windows.Forms.ToolStripSeparator StpSeparator1;
    private System.Windows.Forms.ToolStripLabel StpLblFlowchart;
    private System.Windows.Forms.TextBox TxtFlowchartFriendlyName;
    private System.Windows.Forms.ToolStripButton StpBtnEditFlowchartFriendlyName;
    private System.Windows.Forms.ToolStripButton StpBtnMainSelect;
    private System.Windows.Forms.ToolStripButton StpBtnMainCheck;
    private System.Windows.Forms.ToolStripSeparator StpSeparator2;
    private System.Windows.Forms.ToolStripButton StpBtnRunFlowchart;
    private System.Windows.Forms.ToolStripButton StpBtnRunMainFlowchart;
    private System.Windows.Forms.ToolStripButton StpBtnStepFlowchart;
    private System.Windows.Forms.ToolStripButton StpBtnDebugFlowchart;
    private System.Windows.Forms.ToolStripButton StpBtnStopFlowchart;
    private System.Windows.Forms.ToolStripSeparator StpSeparator3;
    private System.Windows.Forms.ToolStripDropDownButton StpBtnZoomFlowchart;
    private System.Windows.Forms.ToolStripDropDownButton StpBtnFlowchartEdits;
    private System.Windows.Forms.ToolStripMenuItem StpBtnAlignFlowchartLeft;
    private System.Windows.Forms.ToolStripMenuItem StpBtnAlignFlowchartCenter;
    private System.Windows.Forms.ToolStripMenuItem StpBtnAutoAlignFlowControls;
    private System.Windows.Forms.ToolStripSeparator StpSeparatorEdits1;
    private System.Windows.Forms.ToolStripMenuItem StpBtnCollapseFlowControls;
    private System.Windows.Forms.ToolStripMenuItem StpBtnExpandFlowControls;
    private System.Windows.Forms.ToolStripSeparator StpSeparatorEdits2;
    private System.Windows.Forms.ToolStripMenuItem StpBtnTransportFlowControls;
    private System.Windows.Forms.ToolStripSeparator StpSeparator4;
    private System.Windows.Forms.ToolStripButton StpBtnMLAddContext;
    private System.Windows.Forms.TabControl TabFlowcharts;
    private System.Windows.Forms.ImageList ImgFlowchartTabs;
}
