namespace GenIA;

partial class ContainerSrcFlowcharts
{
    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        StpFlowcharts = new ToolStrip();
        StpBtnAddFlowchart = new ToolStripButton();
        StpBtnDeleteFlowchart = new ToolStripButton();
        StpSeparator1 = new ToolStripSeparator();
        StpLblFlowchart = new ToolStripLabel();
        TxtFlowchartFriendlyName = new TextBox();
        StpBtnEditFlowchartFriendlyName = new ToolStripButton();
        StpBtnMainSelect = new ToolStripButton();
        StpBtnMainCheck = new ToolStripButton();
        StpSeparator2 = new ToolStripSeparator();
        StpBtnRunFlowchart = new ToolStripButton();
        StpBtnRunMainFlowchart = new ToolStripButton();
        StpBtnStepFlowchart = new ToolStripButton();
        StpBtnDebugFlowchart = new ToolStripButton();
        StpBtnStopFlowchart = new ToolStripButton();
        StpSeparator3 = new ToolStripSeparator();
        StpBtnZoomFlowchart = new ToolStripDropDownButton();
        StpBtnFlowchartEdits = new ToolStripDropDownButton();
        StpBtnAlignFlowchartLeft = new ToolStripMenuItem();
        StpBtnAlignFlowchartCenter = new ToolStripMenuItem();
        StpBtnAutoAlignFlowControls = new ToolStripMenuItem();
        StpSeparatorEdits1 = new ToolStripSeparator();
        StpBtnCollapseFlowControls = new ToolStripMenuItem();
        StpBtnExpandFlowControls = new ToolStripMenuItem();
        StpSeparatorEdits2 = new ToolStripSeparator();
        StpBtnTransportFlowControls = new ToolStripMenuItem();
        StpSeparator4 = new ToolStripSeparator();
        StpBtnMLAddContext = new ToolStripButton();
        TabFlowcharts = new TabControl();
        ImgFlowchartTabs = new ImageList(components);
        StpFlowcharts.SuspendLayout();
        SuspendLayout();
        // 
        // StpFlowcharts
        // 
        StpFlowcharts.GripStyle = ToolStripGripStyle.Hidden;
        StpFlowcharts.ImageScalingSize = new Size(16, 16);
        // A narrow flowcharts area wraps the buttons onto a second row instead of hiding them.
        StpFlowcharts.LayoutStyle = ToolStripLayoutStyle.Flow;
        StpFlowcharts.Items.AddRange(new ToolStripItem[] {
            StpBtnAddFlowchart, StpBtnDeleteFlowchart, StpSeparator1, StpLblFlowchart,
            StpBtnEditFlowchartFriendlyName, StpBtnMainSelect, StpBtnMainCheck, StpSeparator2, StpBtnRunFlowchart,
            StpBtnRunMainFlowchart, StpBtnStepFlowchart, StpBtnDebugFlowchart, StpBtnStopFlowchart, StpSeparator3,
            StpBtnZoomFlowchart, StpBtnFlowchartEdits, StpSeparator4, StpBtnMLAddContext });
        StpFlowcharts.Location = new Point(0, 0);
        StpFlowcharts.Name = "StpFlowcharts";
        StpFlowcharts.Size = new Size(600, 25);
        StpFlowcharts.TabIndex = 0;
        // 
        // StpBtnAddFlowchart
        // 
        StpBtnAddFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnAddFlowchart.Image = Icons.SmallIcons.Add;
        StpBtnAddFlowchart.Name = "StpBtnAddFlowchart";
        StpBtnAddFlowchart.Size = new Size(23, 22);
        StpBtnAddFlowchart.Click += StpBtnAddFlowchart_Click;
        // 
        // StpBtnDeleteFlowchart
        // 
        StpBtnDeleteFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnDeleteFlowchart.Image = Icons.SmallIcons.Delete;
        StpBtnDeleteFlowchart.Name = "StpBtnDeleteFlowchart";
        StpBtnDeleteFlowchart.Size = new Size(23, 22);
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
        TxtFlowchartFriendlyName.BorderStyle = BorderStyle.FixedSingle;
        TxtFlowchartFriendlyName.Name = "TxtFlowchartFriendlyName";
        TxtFlowchartFriendlyName.Size = new Size(120, 23);
        TxtFlowchartFriendlyName.TabIndex = 2;
        TxtFlowchartFriendlyName.Visible = false;
        TxtFlowchartFriendlyName.KeyDown += TxtFlowchartFriendlyName_KeyDown;
        TxtFlowchartFriendlyName.Leave += TxtFlowchartFriendlyName_Leave;
        // 
        // StpBtnEditFlowchartFriendlyName
        // 
        StpBtnEditFlowchartFriendlyName.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnEditFlowchartFriendlyName.Image = Icons.SmallIcons.Edit;
        StpBtnEditFlowchartFriendlyName.Name = "StpBtnEditFlowchartFriendlyName";
        StpBtnEditFlowchartFriendlyName.Size = new Size(23, 22);
        StpBtnEditFlowchartFriendlyName.Click += StpBtnEditFlowchartFriendlyName_Click;
        // 
        // StpBtnMainSelect
        // 
        StpBtnMainSelect.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnMainSelect.Image = Icons.SmallIcons.Main;
        StpBtnMainSelect.Name = "StpBtnMainSelect";
        StpBtnMainSelect.Size = new Size(23, 22);
        StpBtnMainSelect.Click += StpBtnMainSelect_Click;
        // 
        // StpBtnMainCheck
        // 
        StpBtnMainCheck.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnMainCheck.Image = Icons.SmallIcons.MainCheck;
        StpBtnMainCheck.Name = "StpBtnMainCheck";
        StpBtnMainCheck.Size = new Size(23, 22);
        StpBtnMainCheck.Click += StpBtnMainCheck_Click;
        // 
        // StpSeparator2
        // 
        StpSeparator2.Name = "StpSeparator2";
        // 
        // StpBtnRunFlowchart
        // 
        StpBtnRunFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnRunFlowchart.Image = Icons.SmallIcons.Run;
        StpBtnRunFlowchart.Name = "StpBtnRunFlowchart";
        StpBtnRunFlowchart.Size = new Size(23, 22);
        StpBtnRunFlowchart.Click += StpBtnRunFlowchart_Click;
        // 
        // StpBtnRunMainFlowchart
        // 
        StpBtnRunMainFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnRunMainFlowchart.Image = Icons.SmallIcons.RunMain;
        StpBtnRunMainFlowchart.Name = "StpBtnRunMainFlowchart";
        StpBtnRunMainFlowchart.Size = new Size(23, 22);
        StpBtnRunMainFlowchart.Click += StpBtnRunMainFlowchart_Click;
        // 
        // StpBtnStepFlowchart
        // 
        StpBtnStepFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnStepFlowchart.Image = Icons.SmallIcons.Step;
        StpBtnStepFlowchart.Name = "StpBtnStepFlowchart";
        StpBtnStepFlowchart.Size = new Size(23, 22);
        StpBtnStepFlowchart.Click += StpBtnStepFlowchart_Click;
        // 
        // StpBtnDebugFlowchart
        // 
        StpBtnDebugFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnDebugFlowchart.Image = Icons.SmallIcons.Debug;
        StpBtnDebugFlowchart.Name = "StpBtnDebugFlowchart";
        StpBtnDebugFlowchart.Size = new Size(23, 22);
        StpBtnDebugFlowchart.Click += StpBtnDebugFlowchart_Click;
        // 
        // StpBtnStopFlowchart
        // 
        StpBtnStopFlowchart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnStopFlowchart.Enabled = false;
        StpBtnStopFlowchart.Image = Icons.SmallIcons.Stop;
        StpBtnStopFlowchart.Name = "StpBtnStopFlowchart";
        StpBtnStopFlowchart.Size = new Size(23, 22);
        StpBtnStopFlowchart.Click += StpBtnStopFlowchart_Click;
        // 
        // StpSeparator3
        // 
        StpSeparator3.Name = "StpSeparator3";
        // 
        // StpBtnZoomFlowchart
        // 
        StpBtnZoomFlowchart.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        StpBtnZoomFlowchart.Image = Icons.SmallIcons.Zoom;
        StpBtnZoomFlowchart.Name = "StpBtnZoomFlowchart";
        StpBtnZoomFlowchart.Size = new Size(60, 22);
        StpBtnZoomFlowchart.Text = "100%";
        // 
        // StpBtnFlowchartEdits
        // 
        StpBtnFlowchartEdits.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnFlowchartEdits.DropDownItems.AddRange(new ToolStripItem[] {
            StpBtnAlignFlowchartLeft, StpBtnAlignFlowchartCenter, StpBtnAutoAlignFlowControls, StpSeparatorEdits1,
            StpBtnCollapseFlowControls, StpBtnExpandFlowControls, StpSeparatorEdits2, StpBtnTransportFlowControls });
        StpBtnFlowchartEdits.Image = Icons.SmallIcons.Layout;
        StpBtnFlowchartEdits.Name = "StpBtnFlowchartEdits";
        StpBtnFlowchartEdits.Size = new Size(29, 22);
        StpBtnFlowchartEdits.DropDownOpening += StpBtnFlowchartEdits_DropDownOpening;
        // 
        // StpBtnAlignFlowchartLeft
        // 
        StpBtnAlignFlowchartLeft.Image = Icons.SmallIcons.AlignFlowchartLeft;
        StpBtnAlignFlowchartLeft.Name = "StpBtnAlignFlowchartLeft";
        StpBtnAlignFlowchartLeft.Text = "Align left";
        StpBtnAlignFlowchartLeft.Click += StpBtnAlignFlowchartLeft_Click;
        // 
        // StpBtnAlignFlowchartCenter
        // 
        StpBtnAlignFlowchartCenter.Image = Icons.SmallIcons.AlignFlowchartCenter;
        StpBtnAlignFlowchartCenter.Name = "StpBtnAlignFlowchartCenter";
        StpBtnAlignFlowchartCenter.Text = "Align center";
        StpBtnAlignFlowchartCenter.Click += StpBtnAlignFlowchartCenter_Click;
        // 
        // StpBtnAutoAlignFlowControls
        // 
        StpBtnAutoAlignFlowControls.Image = Icons.SmallIcons.AutoAlignFlowControls;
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
        StpBtnCollapseFlowControls.Image = Icons.SmallIcons.CollapseFlowControls;
        StpBtnCollapseFlowControls.Name = "StpBtnCollapseFlowControls";
        StpBtnCollapseFlowControls.Text = "Collapse blocks";
        StpBtnCollapseFlowControls.Click += StpBtnCollapseFlowControls_Click;
        // 
        // StpBtnExpandFlowControls
        // 
        StpBtnExpandFlowControls.Image = Icons.SmallIcons.ExpandFlowControls;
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
        StpBtnTransportFlowControls.Image = Icons.SmallIcons.TransportFlowControls;
        StpBtnTransportFlowControls.Name = "StpBtnTransportFlowControls";
        StpBtnTransportFlowControls.Text = "Move blocks to flowchart";
        // 
        // StpSeparator4
        // 
        StpSeparator4.Name = "StpSeparator4";
        // 
        // StpBtnMLAddContext
        // 
        StpBtnMLAddContext.DisplayStyle = ToolStripItemDisplayStyle.Image;
        StpBtnMLAddContext.Image = Icons.SmallIcons.MLContextAdd;
        StpBtnMLAddContext.Name = "StpBtnMLAddContext";
        StpBtnMLAddContext.Size = new Size(23, 22);
        StpBtnMLAddContext.Click += StpBtnMLAddContext_Click;
        // 
        // ImgFlowchartTabs
        // 
        ImgFlowchartTabs.ColorDepth = ColorDepth.Depth32Bit;
        ImgFlowchartTabs.ImageSize = new Size(16, 16);
        // 
        // TabFlowcharts
        // 
        TabFlowcharts.Dock = DockStyle.Fill;
        TabFlowcharts.ImageList = ImgFlowchartTabs;
        TabFlowcharts.Location = new Point(0, 25);
        TabFlowcharts.Name = "TabFlowcharts";
        TabFlowcharts.Size = new Size(600, 375);
        TabFlowcharts.TabIndex = 1;
        TabFlowcharts.SelectedIndexChanged += TabFlowcharts_SelectedIndexChanged;
        TabFlowcharts.Deselecting += TabFlowcharts_Deselecting;
        // 
        // ContainerSrcFlowcharts
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(TxtFlowchartFriendlyName);
        Controls.Add(TabFlowcharts);
        Controls.Add(StpFlowcharts);
        Name = "ContainerSrcFlowcharts";
        Size = new Size(600, 400);
        StpFlowcharts.ResumeLayout(false);
        StpFlowcharts.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private ToolStrip StpFlowcharts;
    private ToolStripButton StpBtnAddFlowchart;
    private ToolStripButton StpBtnDeleteFlowchart;
    private ToolStripSeparator StpSeparator1;
    private ToolStripLabel StpLblFlowchart;
    private TextBox TxtFlowchartFriendlyName;
    private ToolStripButton StpBtnEditFlowchartFriendlyName;
    private ToolStripButton StpBtnMainSelect;
    private ToolStripButton StpBtnMainCheck;
    private ToolStripSeparator StpSeparator2;
    private ToolStripButton StpBtnRunFlowchart;
    private ToolStripButton StpBtnRunMainFlowchart;
    private ToolStripButton StpBtnStepFlowchart;
    private ToolStripButton StpBtnDebugFlowchart;
    private ToolStripButton StpBtnStopFlowchart;
    private ToolStripSeparator StpSeparator3;
    private ToolStripDropDownButton StpBtnZoomFlowchart;
    private ToolStripDropDownButton StpBtnFlowchartEdits;
    private ToolStripMenuItem StpBtnAlignFlowchartLeft;
    private ToolStripMenuItem StpBtnAlignFlowchartCenter;
    private ToolStripMenuItem StpBtnAutoAlignFlowControls;
    private ToolStripSeparator StpSeparatorEdits1;
    private ToolStripMenuItem StpBtnCollapseFlowControls;
    private ToolStripMenuItem StpBtnExpandFlowControls;
    private ToolStripSeparator StpSeparatorEdits2;
    private ToolStripMenuItem StpBtnTransportFlowControls;
    private ToolStripSeparator StpSeparator4;
    private ToolStripButton StpBtnMLAddContext;
    private TabControl TabFlowcharts;
    private ImageList ImgFlowchartTabs;
}
