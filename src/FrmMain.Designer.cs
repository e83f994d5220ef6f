using GenIA.GFormControls;
using GenIA.Icons;

namespace GenIA
{
    partial class FrmMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the main window: the tool strip and toolbox on the left, the flowcharts and the stage
        /// (split) on the right. The stage, the source containers and every run-time text are added by
        /// FrmMain_Load (LocalizationHelper and SetTabControlsVisuals), so no design-time texts are set
        /// here except where no resource text exists.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolStripContainerMain = new() { Name = "ToolStripContainerMain" };
            ToolStripMain = new() { Name = "ToolStripMain" };
            PnlToolBox = new() { Name = "PnlToolBox" };
            SplFlowchartSideStage = new() { Name = "SplFlowchartSideStage" };
            ToolStripContainerMain.ContentPanel.SuspendLayout();
            ToolStripContainerMain.TopToolStripPanel.SuspendLayout();
            ToolStripContainerMain.SuspendLayout();
            ToolStripMain.SuspendLayout();
            PnlToolBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)SplFlowchartSideStage).BeginInit();
            SplFlowchartSideStage.SuspendLayout();
            SuspendLayout();

            // Tool strip: image-only buttons; their tooltips and the menu texts come from the resources.
            // Menu items are added with DropDownItems.AddRange: Mono ignores the items given to the constructor.
            StpBtnLanguage = new(null, SmallIcons.LanguageEN) { Name = "StpBtnLanguage" };
            StpBtnLanguage.DropDownItems.AddRange(new ToolStripItem[] {
                StpBtnLanguagePTBR = new(null, SmallIcons.LanguagePT, StpBtnLanguagePTBR_Click, "StpBtnLanguagePTBR"),
                StpBtnLanguageENUS = new(null, SmallIcons.LanguageEN, StpBtnLanguageENUS_Click, "StpBtnLanguageENUS") });
            StpBtnLanguage.ButtonClick += StpBtnLanguage_ButtonClick;
            StpBtnNewProject = new(null, SmallIcons.New, StpBtnNewProject_Click, "StpBtnNewProject");
            StpBtnOpenProject = new(null, SmallIcons.Open, StpBtnOpenProject_Click, "StpBtnOpenProject");
            StpBtnCloseProject = new(null, SmallIcons.Close, StpBtnCloseProject_Click, "StpBtnCloseProject");
            StpBtnSaveProject = new(null, SmallIcons.Save, StpBtnSaveProject_Click, "StpBtnSaveProject");
            StpBtnSaveProjectCopy = new(null, SmallIcons.SaveCopy, StpBtnSaveProjectCopy_Click, "StpBtnSaveProjectCopy");
            StpBtnProjectInfo = new(null, SmallIcons.ProjectInfo, StpBtnProjectInfo_Click, "StpBtnProjectInfo");
            StpBtnStageDocking = new(null, SmallIcons.Layout) { Name = "StpBtnStageDocking" };
            StpBtnStageDocking.DropDownItems.AddRange(new ToolStripItem[] {
                StpBtnStageDockingEmbedded = new(null, SmallIcons.Layout, StpBtnStageDockingEmbedded_Click, "StpBtnStageDockingEmbedded"),
                StpBtnStageDockingFullscreen = new(null, SmallIcons.Stage, StpBtnStageDockingFullscreen_Click, "StpBtnStageDockingFullscreen") });
            StpBtnStageDocking.ButtonClick += StpBtnStageDocking_ButtonClick;
            StpBtnTools = new(null, SmallIcons.Tools) { Name = "StpBtnTools" };
            StpBtnTools.DropDownItems.AddRange(new ToolStripItem[] {
                StpBtnToolsGeneralSettings = new(null, SmallIcons.Settings, StpBtnGeneralSettings_Click, "StpBtnToolsGeneralSettings"),
                StpBtnToolsAbout = new(null, SmallIcons.Information, StpBtnAbout_Click, "StpBtnToolsAbout") });
            // The Tools button has no action of its own, so a click on it opens the same menu as its arrow.
            StpBtnTools.ButtonClick += (sender, e) => StpBtnTools.ShowDropDown();
            ToolStripMain.Items.AddRange(new ToolStripItem[] { StpBtnLanguage, StpBtnNewProject, StpBtnOpenProject, StpBtnCloseProject, StpBtnSaveProject, StpBtnSaveProjectCopy, StpBtnProjectInfo, StpBtnStageDocking, StpBtnTools });
            foreach (ToolStripItem item in ToolStripMain.Items)
            {
                item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                item.ImageTransparentColor = Color.Magenta;
            }
            ToolStripMain.Dock = DockStyle.None;
            ToolStripMain.GripStyle = ToolStripGripStyle.Hidden;
            ToolStripMain.Size = new Size(260, 25);
            ToolStripMain.Stretch = true;

            ToolStripContainerMain.TopToolStripPanel.Controls.Add(ToolStripMain);
            ToolStripContainerMain.ContentPanel.Controls.Add(PnlToolBox);
            ToolStripContainerMain.BottomToolStripPanelVisible = false;
            ToolStripContainerMain.LeftToolStripPanelVisible = false;
            ToolStripContainerMain.RightToolStripPanelVisible = false;
            ToolStripContainerMain.Location = new Point(4, 4);
            // The height follows the window (FrmMain_SizeChanged); the width stays that of the toolbox.
            ToolStripContainerMain.Size = new Size(260, 752);

            // Toolbox. Its size is set before anything is added: the anchored tab controls keep their
            // distance to the right edge of the size they were added to.
            PnlToolBox.Dock = DockStyle.Fill;
            PnlToolBox.Size = new Size(260, 727);
            PnlToolBox.SizeChanged += PnlToolBox_SizeChanged;
            AnchorStyles anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            AddHeading(LblCommands = new(), "LblCommands", 2);
            PnlToolBox.Controls.Add(TabCommands = new() { Name = "TabCommands", Anchor = anchor, Location = new Point(4, 18), Size = new Size(252, 232) });
            TabCommands.Controls.AddRange(new Control[] {
                TabSeqLogic = new() { Name = "TabSeqLogic" },
                TabSeqGeometry = new() { Name = "TabSeqGeometry" },
                TabSeqMedia = new() { Name = "TabSeqMedia" },
                // The only page without a resource text.
                TabSeqAvatar = new() { Name = "TabSeqAvatar", Text = "Avatar" } });
            AddCommand(TabSeqLogic, BtnSeqLogicOutput = new(), LblSeqLogicOutput = new(), "SeqLogicOutput", LargeIcons.SeqLogicOutput, 0, 0);
            AddCommand(TabSeqLogic, BtnSeqLogicInput = new(), LblSeqLogicInput = new(), "SeqLogicInput", LargeIcons.SeqLogicInput, 1, 0);
            AddCommand(TabSeqLogic, BtnSeqLogicWait = new(), LblSeqLogicWait = new(), "SeqLogicWait", LargeIcons.SeqLogicWait, 2, 0);
            AddCommand(TabSeqLogic, BtnSeqLogicSet = new(), LblSeqLogicSet = new(), "SeqLogicSet", LargeIcons.SeqLogicSet, 3, 0);
            AddCommand(TabSeqLogic, BtnSeqLogicGoto = new(), LblSeqLogicGoto = new(), "SeqLogicGoto", LargeIcons.SeqLogicGoto, 0, 1);
            AddCommand(TabSeqLogic, BtnSeqLogicFlowchart = new(), LblSeqLogicFlowchart = new(), "SeqLogicFlowchart", LargeIcons.SeqLogicFlowchart, 1, 1);
            AddCommand(TabSeqLogic, BtnSeqLogicRepeat = new(), LblSeqLogicRepeat = new(), "SeqLogicRepeat", LargeIcons.SeqLogicRepeat, 2, 1);
            AddCommand(TabSeqLogic, BtnFlwDecide = new(), LblFlwDecide = new(), "FlwDecide", LargeIcons.FlwDecide, 3, 1);
            AddCommand(TabSeqGeometry, BtnSeqGeometryPoint = new(), LblSeqGeometryPoint = new(), "SeqGeometryPoint", LargeIcons.SeqGeometryPoint, 0, 0);
            AddCommand(TabSeqGeometry, BtnSeqGeometryLine = new(), LblSeqGeometryLine = new(), "SeqGeometryLine", LargeIcons.SeqGeometryLine, 1, 0);
            AddCommand(TabSeqGeometry, BtnSeqGeometryLineSegment = new(), LblSeqGeometryLineSegment = new(), "SeqGeometryLineSegment", LargeIcons.SeqGeometryLineSegment, 2, 0);
            AddCommand(TabSeqGeometry, BtnSeqGeometryRectangle = new(), LblSeqGeometryRectangle = new(), "SeqGeometryRectangle", LargeIcons.SeqGeometryRectangle, 3, 0);
            AddCommand(TabSeqGeometry, BtnSeqGeometryEllipse = new(), LblSeqGeometryEllipse = new(), "SeqGeometryEllipse", LargeIcons.SeqGeometryEllipse, 0, 1);
            AddCommand(TabSeqMedia, BtnSeqMusic = new(), LblSeqMusic = new(), "SeqMusic", LargeIcons.SeqMusic, 0, 0);
            AddCommand(TabSeqMedia, BtnSeqSound = new(), LblSeqSound = new(), "SeqSound", LargeIcons.SeqSound, 1, 0);
            AddCommand(TabSeqMedia, BtnSeqBackdrop = new(), LblSeqBackdrop = new(), "SeqBackdrop", LargeIcons.SeqBackdrop, 2, 0);
            AddCommand(TabSeqAvatar, BtnSeqAvatarMove = new(), LblSeqAvatarMove = new(), "SeqAvatarMove", LargeIcons.SeqAvatarMove, 0, 0);
            AddCommand(TabSeqAvatar, BtnSeqAvatarRotate = new(), LblSeqAvatarRotate = new(), "SeqAvatarRotate", LargeIcons.SeqAvatarRotate, 1, 0);
            AddCommand(TabSeqAvatar, BtnSeqAvatarVisible = new(), LblSeqAvatarVisible = new(), "SeqAvatarVisible", LargeIcons.SeqAvatarVisible, 2, 0);
            AddCommand(TabSeqAvatar, BtnSeqAvatarPosition = new(), LblSeqAvatarPosition = new(), "SeqAvatarPosition", LargeIcons.SeqAvatarPosition, 3, 0);
            AddCommand(TabSeqAvatar, BtnSeqAvatarPencil = new(), LblSeqAvatarPencil = new(), "SeqAvatarPencil", LargeIcons.SeqAvatarPencil, 0, 1);
            AddCommand(TabSeqAvatar, BtnSeqAvatarCostume = new(), LblSeqAvatarCostume = new(), "SeqAvatarCostume", LargeIcons.SeqAvatarCostume, 1, 1);
            AddCommand(TabSeqAvatar, BtnSeqAvatarInteract = new(), LblSeqAvatarInteract = new(), "SeqAvatarInteract", LargeIcons.SeqAvatarInteract, 2, 1);
            AddCommand(TabSeqAvatar, BtnSeqAvatarClick = new(), LblSeqAvatarClick = new(), "SeqAvatarClick", LargeIcons.SeqAvatarClick, 3, 1);
            AddCommand(TabSeqAvatar, BtnSeqObjectVisible = new(), LblSeqObjectVisible = new(), "SeqObjectVisible", LargeIcons.SeqObjectVisible, 0, 2);
            AddCommand(TabSeqAvatar, BtnSeqObjectPosition = new(), LblSeqObjectPosition = new(), "SeqObjectPosition", LargeIcons.SeqObjectPosition, 1, 2);
            AddCommand(TabSeqAvatar, BtnSeqObjectClick = new(), LblSeqObjectClick = new(), "SeqObjectClick", LargeIcons.SeqObjectClick, 2, 2);

            AddHeading(LblOperators = new(), "LblOperators", 254);
            PnlToolBox.Controls.Add(TabOperators = new() { Name = "TabOperators", Anchor = anchor, Location = new Point(4, 270), Size = new Size(252, 70) });
            TabOperators.Controls.AddRange(new Control[] {
                TabOprLogic = new() { Name = "TabOprLogic" },
                TabOprRelational = new() { Name = "TabOprRelational" },
                TabOprMath = new() { Name = "TabOprMath" } });
            AddButton(TabOprLogic, BtnOprLogicNot = new(), "BtnOprLogicNot", MediumIcons.OprLogicNot, 4, 4);
            AddButton(TabOprLogic, BtnOprLogicAnd = new(), "BtnOprLogicAnd", MediumIcons.OprLogicAnd, 42, 4);
            AddButton(TabOprLogic, BtnOprLogicOr = new(), "BtnOprLogicOr", MediumIcons.OprLogicOr, 80, 4);
            AddButton(TabOprLogic, BtnOprLogicXor = new(), "BtnOprLogicXor", MediumIcons.OprLogicXor, 118, 4);
            AddButton(TabOprRelational, BtnOprRelationalEquals = new(), "BtnOprRelationalEquals", MediumIcons.OprRelationalEquals, 4, 4);
            AddButton(TabOprRelational, BtnOprRelationalDiff = new(), "BtnOprRelationalDiff", MediumIcons.OprRelationalDiff, 42, 4);
            AddButton(TabOprRelational, BtnOprRelationalGreater = new(), "BtnOprRelationalGreater", MediumIcons.OprRelationalGreater, 80, 4);
            AddButton(TabOprRelational, BtnOprRelationalLess = new(), "BtnOprRelationalLess", MediumIcons.OprRelationalLess, 118, 4);
            AddButton(TabOprRelational, BtnOprRelationalGreaterEqual = new(), "BtnOprRelationalGreaterEqual", MediumIcons.OprRelationalGreaterEqual, 156, 4);
            AddButton(TabOprRelational, BtnOprRelationalLessEqual = new(), "BtnOprRelationalLessEqual", MediumIcons.OprRelationalLessEqual, 194, 4);
            AddButton(TabOprMath, BtnOprMathPower = new(), "BtnOprMathPower", MediumIcons.OprMathPower, 4, 4);
            AddButton(TabOprMath, BtnOprMathRoot = new(), "BtnOprMathRoot", MediumIcons.OprMathRoot, 42, 4);
            AddButton(TabOprMath, BtnOprMathMultiply = new(), "BtnOprMathMultiply", MediumIcons.OprMathMultiply, 80, 4);
            AddButton(TabOprMath, BtnOprMathDivide = new(), "BtnOprMathDivide", MediumIcons.OprMathDivide, 118, 4);
            AddButton(TabOprMath, BtnOprMathAdd = new(), "BtnOprMathAdd", MediumIcons.OprMathAdd, 156, 4);
            AddButton(TabOprMath, BtnOprMathSubtract = new(), "BtnOprMathSubtract", MediumIcons.OprMathSubtract, 194, 4);

            // SetTabControlsVisuals gives these buttons the value hover colour; the panel shows the matching back colour.
            PnlToolBox.Controls.Add(PnlContents = new() { Name = "PnlContents", Anchor = anchor, BackColor = ProgControl.UnselectedValueControlBackColor, Location = new Point(4, 344), Size = new Size(252, 40) });
            AddButton(PnlContents, BtnOpnLiteral = new(), "BtnOpnLiteral", MediumIcons.Literal, 4, 4);
            AddButton(PnlContents, BtnOpnColor = new(), "BtnOpnColor", MediumIcons.Color, 42, 4);
            AddButton(PnlContents, BtnOpnBoolean = new(), "BtnOpnBoolean", MediumIcons.Boolean, 80, 4);
            AddButton(PnlContents, BtnMirMedImage = new(), "BtnMirMedImage", MediumIcons.MedImage, 118, 4);
            AddButton(PnlContents, BtnMirMedAudio = new(), "BtnMirMedAudio", MediumIcons.MedAudio, 156, 4);

            AddHeading(LblOperands = new(), "LblOperands", 388);
            // Eight pages do not fit in one row of the toolbox's width; rows keep every page in sight.
            PnlToolBox.Controls.Add(TabOperands = new() { Name = "TabOperands", Anchor = anchor, Location = new Point(4, 404), Multiline = true, Size = new Size(252, 319) });
            TabOperands.Controls.AddRange(new Control[] {
                TabVariables = new() { Name = "TabVariables" },
                TabFunctions = new() { Name = "TabFunctions" },
                TabAvatars = new() { Name = "TabAvatars" },
                TabObjects = new() { Name = "TabObjects" },
                TabPencils = new() { Name = "TabPencils" },
                TabFonts = new() { Name = "TabFonts" },
                TabImages = new() { Name = "TabImages" },
                TabAudios = new() { Name = "TabAudios" } });
            // FrmMain_Load fills these pages with the source containers (docked to fill).
            foreach (TabPage page in new[] { TabVariables, TabAvatars, TabObjects, TabPencils, TabFonts, TabImages, TabAudios })
            {
                page.Padding = new Padding(3);
                page.UseVisualStyleBackColor = true;
            }
            TabVariables.SizeChanged += TabVariables_SizeChanged;
            AddCommand(TabFunctions, BtnFunNumbers = new(), LblFunNumbers = new(), "FunNumbers", LargeIcons.FunNumbers, 0, 0);
            AddCommand(TabFunctions, BtnFunTrigonometry = new(), LblFunTrigonometry = new(), "FunTrigonometry", LargeIcons.FunTrigonometry, 1, 0);
            AddCommand(TabFunctions, BtnFunLinearFunction = new(), LblFunLinearFunction = new(), "FunLinearFunction", LargeIcons.FunLinearFunction, 2, 0);
            AddCommand(TabFunctions, BtnFunRandomNumber = new(), LblFunRandomNumber = new(), "FunRandomNumber", LargeIcons.FunRandomNumber, 0, 1);
            AddCommand(TabFunctions, BtnOprStringJoin = new(), LblOprStringJoin = new(), "OprStringJoin", LargeIcons.OprStringJoin, 1, 1);

            // Flowcharts (Panel1, added by FrmMain_Load) and the stage while it is embedded (Panel2).
            SplFlowchartSideStage.Location = new Point(268, 4);
            // Zero lets SetStageDocking close the stage panel completely (SplitterDistance = Width)
            // when the stage goes to its own window.
            SplFlowchartSideStage.Panel2MinSize = 0;
            SplFlowchartSideStage.Size = new Size(1008, 752);
            SplFlowchartSideStage.SplitterDistance = 504;
            SplFlowchartSideStage.DoubleClick += SplFlowchartSideStage_DoubleClick;

            // No automatic scaling: the toolbox buttons must keep the exact pixel size of their icons
            // (ProgControl.ControlsSizeLarge/Medium), which a font-based scale would stretch when the
            // system lacks Segoe UI.
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(1280, 760);
            Controls.Add(SplFlowchartSideStage);
            Controls.Add(ToolStripContainerMain);
            Font = new Font("Segoe UI", 9F);
            Icon = Properties.Resources.LampIcon;
            KeyPreview = true;
            MinimumSize = new Size(800, 600);
            Name = "FrmMain";
            StartPosition = FormStartPosition.Manual;
            Text = "GenIA";
            ToolStripContainerMain.ContentPanel.ResumeLayout(false);
            ToolStripContainerMain.TopToolStripPanel.ResumeLayout(false);
            ToolStripContainerMain.TopToolStripPanel.PerformLayout();
            ToolStripContainerMain.ResumeLayout(false);
            ToolStripContainerMain.PerformLayout();
            ToolStripMain.ResumeLayout(false);
            ToolStripMain.PerformLayout();
            PnlToolBox.ResumeLayout(false);
            PnlToolBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)SplFlowchartSideStage).EndInit();
            SplFlowchartSideStage.ResumeLayout(false);
            ResumeLayout(false);
            // Under Mono the last item is still in the overflow menu at this point, although the strip is
            // wide enough for all of them; one more layout at the final width puts it back on the strip.
            ToolStripMain.PerformLayout();
            // The window's own events are wired last: a size or place change while the layout above
            // settles would otherwise overwrite the saved window size and place before FrmMain_Shown
            // reads them, and FrmMain_LocationChanged needs Program.TheFrmGenie, created after this form.
            Load += FrmMain_Load;
            Shown += FrmMain_Shown;
            FormClosing += FrmMain_FormClosing;
            FormClosed += FrmMain_FormClosed;
            KeyDown += FrmMain_KeyDown;
            KeyUp += FrmMain_KeyUp;
            LocationChanged += FrmMain_LocationChanged;
            SizeChanged += FrmMain_SizeChanged;
        }

        /// <summary>
        /// A bold section title of the toolbox; its text comes from the resources.
        /// </summary>
        private void AddHeading(Label label, string name, int top)
        {
            label.AutoSize = true;
            label.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            label.Location = new Point(4, top);
            label.Name = name;
            PnlToolBox.Controls.Add(label);
        }

        /// <summary>
        /// A toolbox button that is dragged onto a flowchart (see BtnProgControl_MouseDown).
        /// </summary>
        private void AddButton(Control parent, GButton button, string name, Image image, int x, int y)
        {
            button.Location = new Point(x, y);
            button.Name = name;
            button.UnscaledBackgroundImage = image;
            button.MouseDown += BtnProgControl_MouseDown;
            button.GiveFeedback += BtnProgControl_GiveFeedback;
            parent.Controls.Add(button);
        }

        /// <summary>
        /// A command or function button in the cell (column, row) of its page, with the label
        /// "Lbl" + name under it that SetTabControlsVisuals fills with the type's text. Function
        /// names are longer, so that page has wider cells with two-line labels.
        /// </summary>
        private void AddCommand(TabPage page, GButtonLarge button, Label label, string name, Image image, int column, int row)
        {
            Size cell = page == TabFunctions ? new Size(80, 80) : new Size(60, 66);
            int left = 2 + column * cell.Width;
            int top = 4 + row * cell.Height;
            AddButton(page, button, "Btn" + name, image, left + (cell.Width - ProgControl.ControlsSizeLarge.Width) / 2, top);
            label.AutoEllipsis = true;
            label.Font = new Font("Segoe UI", 7F);
            label.Location = new Point(left, top + 50);
            label.Name = "Lbl" + name;
            label.Size = new Size(cell.Width, cell.Height - 52);
            label.TextAlign = ContentAlignment.TopCenter;
            page.Controls.Add(label);
        }

        #endregion
    }
}
