namespace GenIA
{
    partial class FrmMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the main window: the tool strip and toolbox on the left, the flowcharts and the stage
        /// (split) on the right. The stage, the source containers and every run-time text are added by
        /// FrmMain_Load; the design-time texts below are only stand-ins (labels carry their own names).
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolStripContainerMain = new System.Windows.Forms.ToolStripContainer();
            PnlToolBox = new System.Windows.Forms.Panel();
            LblCommands = new System.Windows.Forms.Label();
            TabCommands = new System.Windows.Forms.TabControl();
            TabSeqLogic = new System.Windows.Forms.TabPage();
            TabSeqGeometry = new System.Windows.Forms.TabPage();
            TabSeqMedia = new System.Windows.Forms.TabPage();
            TabSeqAvatar = new System.Windows.Forms.TabPage();
            LblOperators = new System.Windows.Forms.Label();
            TabOperators = new System.Windows.Forms.TabControl();
            TabOprLogic = new System.Windows.Forms.TabPage();
            TabOprRelational = new System.Windows.Forms.TabPage();
            TabOprMath = new System.Windows.Forms.TabPage();
            PnlContents = new System.Windows.Forms.Panel();
            LblOperands = new System.Windows.Forms.Label();
            TabOperands = new System.Windows.Forms.TabControl();
            TabVariables = new System.Windows.Forms.TabPage();
            TabFunctions = new System.Windows.Forms.TabPage();
            TabAvatars = new System.Windows.Forms.TabPage();
            TabObjects = new System.Windows.Forms.TabPage();
            TabPencils = new System.Windows.Forms.TabPage();
            TabFonts = new System.Windows.Forms.TabPage();
            TabImages = new System.Windows.Forms.TabPage();
            TabAudios = new System.Windows.Forms.TabPage();
            BtnSeqLogicOutput = new GenIA.GFormControls.GButtonLarge();
            BtnSeqLogicInput = new GenIA.GFormControls.GButtonLarge();
            BtnSeqLogicWait = new GenIA.GFormControls.GButtonLarge();
            BtnSeqLogicSet = new GenIA.GFormControls.GButtonLarge();
            BtnSeqLogicGoto = new GenIA.GFormControls.GButtonLarge();
            BtnSeqLogicFlowchart = new GenIA.GFormControls.GButtonLarge();
            BtnSeqLogicRepeat = new GenIA.GFormControls.GButtonLarge();
            BtnFlwDecide = new GenIA.GFormControls.GButtonLarge();
            BtnSeqGeometryPoint = new GenIA.GFormControls.GButtonLarge();
            BtnSeqGeometryLine = new GenIA.GFormControls.GButtonLarge();
            BtnSeqGeometryLineSegment = new GenIA.GFormControls.GButtonLarge();
            BtnSeqGeometryRectangle = new GenIA.GFormControls.GButtonLarge();
            BtnSeqGeometryEllipse = new GenIA.GFormControls.GButtonLarge();
            BtnSeqMusic = new GenIA.GFormControls.GButtonLarge();
            BtnSeqSound = new GenIA.GFormControls.GButtonLarge();
            BtnSeqBackdrop = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarMove = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarRotate = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarVisible = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarPosition = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarPencil = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarCostume = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarInteract = new GenIA.GFormControls.GButtonLarge();
            BtnSeqAvatarClick = new GenIA.GFormControls.GButtonLarge();
            BtnSeqObjectVisible = new GenIA.GFormControls.GButtonLarge();
            BtnSeqObjectPosition = new GenIA.GFormControls.GButtonLarge();
            BtnSeqObjectClick = new GenIA.GFormControls.GButtonLarge();
            BtnFunNumbers = new GenIA.GFormControls.GButtonLarge();
            BtnFunTrigonometry = new GenIA.GFormControls.GButtonLarge();
            BtnFunLinearFunction = new GenIA.GFormControls.GButtonLarge();
            BtnFunRandomNumber = new GenIA.GFormControls.GButtonLarge();
            BtnOprStringJoin = new GenIA.GFormControls.GButtonLarge();
            LblSeqLogicOutput = new System.Windows.Forms.Label();
            LblSeqLogicInput = new System.Windows.Forms.Label();
            LblSeqLogicWait = new System.Windows.Forms.Label();
            LblSeqLogicSet = new System.Windows.Forms.Label();
            LblSeqLogicGoto = new System.Windows.Forms.Label();
            LblSeqLogicFlowchart = new System.Windows.Forms.Label();
            LblSeqLogicRepeat = new System.Windows.Forms.Label();
            LblFlwDecide = new System.Windows.Forms.Label();
            LblSeqGeometryPoint = new System.Windows.Forms.Label();
            LblSeqGeometryLine = new System.Windows.Forms.Label();
            LblSeqGeometryLineSegment = new System.Windows.Forms.Label();
            LblSeqGeometryRectangle = new System.Windows.Forms.Label();
            LblSeqGeometryEllipse = new System.Windows.Forms.Label();
            LblSeqMusic = new System.Windows.Forms.Label();
            LblSeqSound = new System.Windows.Forms.Label();
            LblSeqBackdrop = new System.Windows.Forms.Label();
            LblSeqAvatarMove = new System.Windows.Forms.Label();
            LblSeqAvatarRotate = new System.Windows.Forms.Label();
            LblSeqAvatarVisible = new System.Windows.Forms.Label();
            LblSeqAvatarPosition = new System.Windows.Forms.Label();
            LblSeqAvatarPencil = new System.Windows.Forms.Label();
            LblSeqAvatarCostume = new System.Windows.Forms.Label();
            LblSeqAvatarInteract = new System.Windows.Forms.Label();
            LblSeqAvatarClick = new System.Windows.Forms.Label();
            LblSeqObjectVisible = new System.Windows.Forms.Label();
            LblSeqObjectPosition = new System.Windows.Forms.Label();
            LblSeqObjectClick = new System.Windows.Forms.Label();
            LblFunNumbers = new System.Windows.Forms.Label();
            LblFunTrigonometry = new System.Windows.Forms.Label();
            LblFunLinearFunction = new System.Windows.Forms.Label();
            LblFunRandomNumber = new System.Windows.Forms.Label();
            LblOprStringJoin = new System.Windows.Forms.Label();
            BtnOprLogicNot = new GenIA.GFormControls.GButtonMedium();
            BtnOprLogicAnd = new GenIA.GFormControls.GButtonMedium();
            BtnOprLogicOr = new GenIA.GFormControls.GButtonMedium();
            BtnOprLogicXor = new GenIA.GFormControls.GButtonMedium();
            BtnOprRelationalEquals = new GenIA.GFormControls.GButtonMedium();
            BtnOprRelationalDiff = new GenIA.GFormControls.GButtonMedium();
            BtnOprRelationalGreater = new GenIA.GFormControls.GButtonMedium();
            BtnOprRelationalLess = new GenIA.GFormControls.GButtonMedium();
            BtnOprRelationalGreaterEqual = new GenIA.GFormControls.GButtonMedium();
            BtnOprRelationalLessEqual = new GenIA.GFormControls.GButtonMedium();
            BtnOprMathPower = new GenIA.GFormControls.GButtonMedium();
            BtnOprMathRoot = new GenIA.GFormControls.GButtonMedium();
            BtnOprMathMultiply = new GenIA.GFormControls.GButtonMedium();
            BtnOprMathDivide = new GenIA.GFormControls.GButtonMedium();
            BtnOprMathAdd = new GenIA.GFormControls.GButtonMedium();
            BtnOprMathSubtract = new GenIA.GFormControls.GButtonMedium();
            BtnOpnLiteral = new GenIA.GFormControls.GButtonMedium();
            BtnOpnColor = new GenIA.GFormControls.GButtonMedium();
            BtnOpnBoolean = new GenIA.GFormControls.GButtonMedium();
            BtnMirMedImage = new GenIA.GFormControls.GButtonMedium();
            BtnMirMedAudio = new GenIA.GFormControls.GButtonMedium();
            ToolStripMain = new System.Windows.Forms.ToolStrip();
            StpBtnLanguage = new System.Windows.Forms.ToolStripSplitButton();
            StpBtnLanguagePTBR = new System.Windows.Forms.ToolStripMenuItem();
            StpBtnLanguageENUS = new System.Windows.Forms.ToolStripMenuItem();
            StpBtnNewProject = new System.Windows.Forms.ToolStripButton();
            StpBtnOpenProject = new System.Windows.Forms.ToolStripButton();
            StpBtnCloseProject = new System.Windows.Forms.ToolStripButton();
            StpBtnSaveProject = new System.Windows.Forms.ToolStripButton();
            StpBtnSaveProjectCopy = new System.Windows.Forms.ToolStripButton();
            StpBtnProjectInfo = new System.Windows.Forms.ToolStripButton();
            StpBtnStageDocking = new System.Windows.Forms.ToolStripSplitButton();
            StpBtnStageDockingEmbedded = new System.Windows.Forms.ToolStripMenuItem();
            StpBtnStageDockingFullscreen = new System.Windows.Forms.ToolStripMenuItem();
            StpBtnTools = new System.Windows.Forms.ToolStripSplitButton();
            StpBtnToolsGeneralSettings = new System.Windows.Forms.ToolStripMenuItem();
            StpBtnToolsAbout = new System.Windows.Forms.ToolStripMenuItem();
            SplFlowchartSideStage = new System.Windows.Forms.SplitContainer();
            ToolStripContainerMain.ContentPanel.SuspendLayout();
            ToolStripContainerMain.TopToolStripPanel.SuspendLayout();
            ToolStripContainerMain.SuspendLayout();
            ToolStripMain.SuspendLayout();
            PnlToolBox.SuspendLayout();
            TabCommands.SuspendLayout();
            TabSeqLogic.SuspendLayout();
            TabSeqGeometry.SuspendLayout();
            TabSeqMedia.SuspendLayout();
            TabSeqAvatar.SuspendLayout();
            TabOperators.SuspendLayout();
            TabOprLogic.SuspendLayout();
            TabOprRelational.SuspendLayout();
            TabOprMath.SuspendLayout();
            PnlContents.SuspendLayout();
            TabOperands.SuspendLayout();
            TabFunctions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)SplFlowchartSideStage).BeginInit();
            SplFlowchartSideStage.SuspendLayout();
            SuspendLayout();
            // 
            // ToolStripContainerMain
            // 
            ToolStripContainerMain.BottomToolStripPanelVisible = false;
            // 
            // ToolStripContainerMain.ContentPanel
            // 
            ToolStripContainerMain.ContentPanel.Controls.Add(PnlToolBox);
            ToolStripContainerMain.ContentPanel.Size = new System.Drawing.Size(260, 727);
            ToolStripContainerMain.LeftToolStripPanelVisible = false;
            ToolStripContainerMain.Location = new System.Drawing.Point(4, 4);
            ToolStripContainerMain.Name = "ToolStripContainerMain";
            ToolStripContainerMain.RightToolStripPanelVisible = false;
            // The height follows the window (FrmMain_SizeChanged); the width stays that of the toolbox.
            ToolStripContainerMain.Size = new System.Drawing.Size(260, 752);
            ToolStripContainerMain.TabIndex = 1;
            // 
            // ToolStripContainerMain.TopToolStripPanel
            // 
            ToolStripContainerMain.TopToolStripPanel.Controls.Add(ToolStripMain);
            // 
            // StpBtnLanguage
            // 
            StpBtnLanguage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { StpBtnLanguagePTBR, StpBtnLanguageENUS });
            StpBtnLanguage.Image = GenIA.Icons.SmallIcons.LanguageEN;
            StpBtnLanguage.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnLanguage.Name = "StpBtnLanguage";
            StpBtnLanguage.Text = "Language";
            StpBtnLanguage.ToolTipText = "Change GenIA language.";
            StpBtnLanguage.ButtonClick += StpBtnLanguage_ButtonClick;
            // 
            // StpBtnLanguagePTBR
            // 
            StpBtnLanguagePTBR.Image = GenIA.Icons.SmallIcons.LanguagePT;
            StpBtnLanguagePTBR.Name = "StpBtnLanguagePTBR";
            StpBtnLanguagePTBR.Text = "Portuguese (Brazil)";
            StpBtnLanguagePTBR.Click += StpBtnLanguagePTBR_Click;
            // 
            // StpBtnLanguageENUS
            // 
            StpBtnLanguageENUS.Image = GenIA.Icons.SmallIcons.LanguageEN;
            StpBtnLanguageENUS.Name = "StpBtnLanguageENUS";
            StpBtnLanguageENUS.Text = "English (US)";
            StpBtnLanguageENUS.Click += StpBtnLanguageENUS_Click;
            // 
            // StpBtnNewProject
            // 
            StpBtnNewProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnNewProject.Image = GenIA.Icons.SmallIcons.New;
            StpBtnNewProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnNewProject.Name = "StpBtnNewProject";
            StpBtnNewProject.Text = "New project";
            StpBtnNewProject.ToolTipText = "Create a new Project.";
            StpBtnNewProject.Click += StpBtnNewProject_Click;
            // 
            // StpBtnOpenProject
            // 
            StpBtnOpenProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnOpenProject.Image = GenIA.Icons.SmallIcons.Open;
            StpBtnOpenProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnOpenProject.Name = "StpBtnOpenProject";
            StpBtnOpenProject.Text = "Open project";
            StpBtnOpenProject.ToolTipText = "Open a previously saved Project.";
            StpBtnOpenProject.Click += StpBtnOpenProject_Click;
            // 
            // StpBtnCloseProject
            // 
            StpBtnCloseProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnCloseProject.Image = GenIA.Icons.SmallIcons.Close;
            StpBtnCloseProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnCloseProject.Name = "StpBtnCloseProject";
            StpBtnCloseProject.Text = "Close project";
            StpBtnCloseProject.ToolTipText = "Close the open Project.";
            StpBtnCloseProject.Click += StpBtnCloseProject_Click;
            // 
            // StpBtnSaveProject
            // 
            StpBtnSaveProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnSaveProject.Image = GenIA.Icons.SmallIcons.Save;
            StpBtnSaveProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnSaveProject.Name = "StpBtnSaveProject";
            StpBtnSaveProject.Text = "Save project";
            StpBtnSaveProject.ToolTipText = "Save the current Project.";
            StpBtnSaveProject.Click += StpBtnSaveProject_Click;
            // 
            // StpBtnSaveProjectCopy
            // 
            StpBtnSaveProjectCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnSaveProjectCopy.Image = GenIA.Icons.SmallIcons.SaveCopy;
            StpBtnSaveProjectCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnSaveProjectCopy.Name = "StpBtnSaveProjectCopy";
            StpBtnSaveProjectCopy.Text = "Save a copy";
            StpBtnSaveProjectCopy.ToolTipText = "Save a copy of the Project.";
            StpBtnSaveProjectCopy.Click += StpBtnSaveProjectCopy_Click;
            // 
            // StpBtnProjectInfo
            // 
            StpBtnProjectInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnProjectInfo.Image = GenIA.Icons.SmallIcons.ProjectInfo;
            StpBtnProjectInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnProjectInfo.Name = "StpBtnProjectInfo";
            StpBtnProjectInfo.Text = "Project information";
            StpBtnProjectInfo.ToolTipText = "Edit Project information.";
            StpBtnProjectInfo.Click += StpBtnProjectInfo_Click;
            // 
            // StpBtnStageDocking
            // 
            StpBtnStageDocking.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnStageDocking.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { StpBtnStageDockingEmbedded, StpBtnStageDockingFullscreen });
            StpBtnStageDocking.Image = GenIA.Icons.SmallIcons.Layout;
            StpBtnStageDocking.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnStageDocking.Name = "StpBtnStageDocking";
            StpBtnStageDocking.Text = "Stage docking";
            StpBtnStageDocking.ToolTipText = "Sets the Stage to Docked with this dialog.";
            StpBtnStageDocking.ButtonClick += StpBtnStageDocking_ButtonClick;
            // 
            // StpBtnStageDockingEmbedded
            // 
            StpBtnStageDockingEmbedded.Image = GenIA.Icons.SmallIcons.Layout;
            StpBtnStageDockingEmbedded.Name = "StpBtnStageDockingEmbedded";
            StpBtnStageDockingEmbedded.Text = "Embedded stage";
            StpBtnStageDockingEmbedded.Click += StpBtnStageDockingEmbedded_Click;
            // 
            // StpBtnStageDockingFullscreen
            // 
            StpBtnStageDockingFullscreen.Image = GenIA.Icons.SmallIcons.Stage;
            StpBtnStageDockingFullscreen.Name = "StpBtnStageDockingFullscreen";
            StpBtnStageDockingFullscreen.Text = "Full-screen stage";
            StpBtnStageDockingFullscreen.Click += StpBtnStageDockingFullscreen_Click;
            // 
            // StpBtnTools
            // 
            StpBtnTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            StpBtnTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { StpBtnToolsGeneralSettings, StpBtnToolsAbout });
            StpBtnTools.Image = GenIA.Icons.SmallIcons.Tools;
            StpBtnTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            StpBtnTools.Name = "StpBtnTools";
            StpBtnTools.Text = "Tools";
            StpBtnTools.ToolTipText = "Open Tools submenu.";
            // The Tools button has no action of its own, so a click on it opens the same menu as its arrow.
            StpBtnTools.ButtonClick += (sender, e) => StpBtnTools.ShowDropDown();
            // 
            // StpBtnToolsGeneralSettings
            // 
            StpBtnToolsGeneralSettings.Image = GenIA.Icons.SmallIcons.Settings;
            StpBtnToolsGeneralSettings.Name = "StpBtnToolsGeneralSettings";
            StpBtnToolsGeneralSettings.Text = "General settings";
            StpBtnToolsGeneralSettings.Click += StpBtnGeneralSettings_Click;
            // 
            // StpBtnToolsAbout
            // 
            StpBtnToolsAbout.Image = GenIA.Icons.SmallIcons.Information;
            StpBtnToolsAbout.Name = "StpBtnToolsAbout";
            StpBtnToolsAbout.Text = "About GenIA";
            StpBtnToolsAbout.Click += StpBtnAbout_Click;
            // 
            // ToolStripMain
            // 
            ToolStripMain.Dock = System.Windows.Forms.DockStyle.None;
            ToolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            ToolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StpBtnLanguage, StpBtnNewProject, StpBtnOpenProject, StpBtnCloseProject, StpBtnSaveProject, StpBtnSaveProjectCopy, StpBtnProjectInfo, StpBtnStageDocking, StpBtnTools });
            ToolStripMain.Location = new System.Drawing.Point(0, 0);
            ToolStripMain.Name = "ToolStripMain";
            ToolStripMain.Size = new System.Drawing.Size(260, 25);
            ToolStripMain.Stretch = true;
            ToolStripMain.TabIndex = 2;
            // 
            // PnlToolBox
            // 
            PnlToolBox.Controls.Add(LblCommands);
            PnlToolBox.Controls.Add(TabCommands);
            PnlToolBox.Controls.Add(LblOperators);
            PnlToolBox.Controls.Add(TabOperators);
            PnlToolBox.Controls.Add(PnlContents);
            PnlToolBox.Controls.Add(LblOperands);
            PnlToolBox.Controls.Add(TabOperands);
            PnlToolBox.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlToolBox.Location = new System.Drawing.Point(0, 0);
            PnlToolBox.Name = "PnlToolBox";
            PnlToolBox.Size = new System.Drawing.Size(260, 727);
            PnlToolBox.TabIndex = 3;
            PnlToolBox.SizeChanged += PnlToolBox_SizeChanged;
            // 
            // LblCommands
            // 
            LblCommands.AutoSize = true;
            LblCommands.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            LblCommands.Location = new System.Drawing.Point(4, 2);
            LblCommands.Name = "LblCommands";
            LblCommands.Size = new System.Drawing.Size(90, 15);
            LblCommands.TabIndex = 4;
            LblCommands.Text = "LblCommands";
            // 
            // TabCommands
            // 
            TabCommands.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TabCommands.Controls.Add(TabSeqLogic);
            TabCommands.Controls.Add(TabSeqGeometry);
            TabCommands.Controls.Add(TabSeqMedia);
            TabCommands.Controls.Add(TabSeqAvatar);
            TabCommands.Location = new System.Drawing.Point(4, 18);
            TabCommands.Name = "TabCommands";
            TabCommands.SelectedIndex = 0;
            TabCommands.Size = new System.Drawing.Size(252, 232);
            TabCommands.TabIndex = 5;
            // 
            // TabSeqLogic
            // 
            TabSeqLogic.Controls.Add(BtnSeqLogicOutput);
            TabSeqLogic.Controls.Add(LblSeqLogicOutput);
            TabSeqLogic.Controls.Add(BtnSeqLogicInput);
            TabSeqLogic.Controls.Add(LblSeqLogicInput);
            TabSeqLogic.Controls.Add(BtnSeqLogicWait);
            TabSeqLogic.Controls.Add(LblSeqLogicWait);
            TabSeqLogic.Controls.Add(BtnSeqLogicSet);
            TabSeqLogic.Controls.Add(LblSeqLogicSet);
            TabSeqLogic.Controls.Add(BtnSeqLogicGoto);
            TabSeqLogic.Controls.Add(LblSeqLogicGoto);
            TabSeqLogic.Controls.Add(BtnSeqLogicFlowchart);
            TabSeqLogic.Controls.Add(LblSeqLogicFlowchart);
            TabSeqLogic.Controls.Add(BtnSeqLogicRepeat);
            TabSeqLogic.Controls.Add(LblSeqLogicRepeat);
            TabSeqLogic.Controls.Add(BtnFlwDecide);
            TabSeqLogic.Controls.Add(LblFlwDecide);
            TabSeqLogic.Location = new System.Drawing.Point(4, 24);
            TabSeqLogic.Name = "TabSeqLogic";
            TabSeqLogic.Padding = new System.Windows.Forms.Padding(3);
            TabSeqLogic.TabIndex = 6;
            TabSeqLogic.Text = "Logic";
            // SetTabControlsVisuals paints the page in the command colour, which visual styles would hide.
            TabSeqLogic.UseVisualStyleBackColor = false;
            // 
            // BtnSeqLogicOutput
            // 
            BtnSeqLogicOutput.Location = new System.Drawing.Point(8, 4);
            BtnSeqLogicOutput.Name = "BtnSeqLogicOutput";
            BtnSeqLogicOutput.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicOutput.TabIndex = 7;
            BtnSeqLogicOutput.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicOutput;
            BtnSeqLogicOutput.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicOutput.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicOutput
            // 
            LblSeqLogicOutput.AutoEllipsis = true;
            LblSeqLogicOutput.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicOutput.Location = new System.Drawing.Point(2, 54);
            LblSeqLogicOutput.Name = "LblSeqLogicOutput";
            LblSeqLogicOutput.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicOutput.TabIndex = 8;
            LblSeqLogicOutput.Text = "LblSeqLogicOutput";
            LblSeqLogicOutput.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqLogicInput
            // 
            BtnSeqLogicInput.Location = new System.Drawing.Point(68, 4);
            BtnSeqLogicInput.Name = "BtnSeqLogicInput";
            BtnSeqLogicInput.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicInput.TabIndex = 9;
            BtnSeqLogicInput.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicInput;
            BtnSeqLogicInput.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicInput.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicInput
            // 
            LblSeqLogicInput.AutoEllipsis = true;
            LblSeqLogicInput.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicInput.Location = new System.Drawing.Point(62, 54);
            LblSeqLogicInput.Name = "LblSeqLogicInput";
            LblSeqLogicInput.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicInput.TabIndex = 10;
            LblSeqLogicInput.Text = "LblSeqLogicInput";
            LblSeqLogicInput.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqLogicWait
            // 
            BtnSeqLogicWait.Location = new System.Drawing.Point(128, 4);
            BtnSeqLogicWait.Name = "BtnSeqLogicWait";
            BtnSeqLogicWait.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicWait.TabIndex = 11;
            BtnSeqLogicWait.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicWait;
            BtnSeqLogicWait.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicWait.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicWait
            // 
            LblSeqLogicWait.AutoEllipsis = true;
            LblSeqLogicWait.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicWait.Location = new System.Drawing.Point(122, 54);
            LblSeqLogicWait.Name = "LblSeqLogicWait";
            LblSeqLogicWait.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicWait.TabIndex = 12;
            LblSeqLogicWait.Text = "LblSeqLogicWait";
            LblSeqLogicWait.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqLogicSet
            // 
            BtnSeqLogicSet.Location = new System.Drawing.Point(188, 4);
            BtnSeqLogicSet.Name = "BtnSeqLogicSet";
            BtnSeqLogicSet.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicSet.TabIndex = 13;
            BtnSeqLogicSet.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicSet;
            BtnSeqLogicSet.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicSet.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicSet
            // 
            LblSeqLogicSet.AutoEllipsis = true;
            LblSeqLogicSet.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicSet.Location = new System.Drawing.Point(182, 54);
            LblSeqLogicSet.Name = "LblSeqLogicSet";
            LblSeqLogicSet.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicSet.TabIndex = 14;
            LblSeqLogicSet.Text = "LblSeqLogicSet";
            LblSeqLogicSet.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqLogicGoto
            // 
            BtnSeqLogicGoto.Location = new System.Drawing.Point(8, 70);
            BtnSeqLogicGoto.Name = "BtnSeqLogicGoto";
            BtnSeqLogicGoto.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicGoto.TabIndex = 15;
            BtnSeqLogicGoto.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicGoto;
            BtnSeqLogicGoto.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicGoto.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicGoto
            // 
            LblSeqLogicGoto.AutoEllipsis = true;
            LblSeqLogicGoto.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicGoto.Location = new System.Drawing.Point(2, 120);
            LblSeqLogicGoto.Name = "LblSeqLogicGoto";
            LblSeqLogicGoto.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicGoto.TabIndex = 16;
            LblSeqLogicGoto.Text = "LblSeqLogicGoto";
            LblSeqLogicGoto.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqLogicFlowchart
            // 
            BtnSeqLogicFlowchart.Location = new System.Drawing.Point(68, 70);
            BtnSeqLogicFlowchart.Name = "BtnSeqLogicFlowchart";
            BtnSeqLogicFlowchart.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicFlowchart.TabIndex = 17;
            BtnSeqLogicFlowchart.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicFlowchart;
            BtnSeqLogicFlowchart.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicFlowchart.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicFlowchart
            // 
            LblSeqLogicFlowchart.AutoEllipsis = true;
            LblSeqLogicFlowchart.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicFlowchart.Location = new System.Drawing.Point(62, 120);
            LblSeqLogicFlowchart.Name = "LblSeqLogicFlowchart";
            LblSeqLogicFlowchart.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicFlowchart.TabIndex = 18;
            LblSeqLogicFlowchart.Text = "LblSeqLogicFlowchart";
            LblSeqLogicFlowchart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqLogicRepeat
            // 
            BtnSeqLogicRepeat.Location = new System.Drawing.Point(128, 70);
            BtnSeqLogicRepeat.Name = "BtnSeqLogicRepeat";
            BtnSeqLogicRepeat.Size = new System.Drawing.Size(48, 48);
            BtnSeqLogicRepeat.TabIndex = 19;
            BtnSeqLogicRepeat.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqLogicRepeat;
            BtnSeqLogicRepeat.MouseDown += BtnProgControl_MouseDown;
            BtnSeqLogicRepeat.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqLogicRepeat
            // 
            LblSeqLogicRepeat.AutoEllipsis = true;
            LblSeqLogicRepeat.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqLogicRepeat.Location = new System.Drawing.Point(122, 120);
            LblSeqLogicRepeat.Name = "LblSeqLogicRepeat";
            LblSeqLogicRepeat.Size = new System.Drawing.Size(60, 14);
            LblSeqLogicRepeat.TabIndex = 20;
            LblSeqLogicRepeat.Text = "LblSeqLogicRepeat";
            LblSeqLogicRepeat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnFlwDecide
            // 
            BtnFlwDecide.Location = new System.Drawing.Point(188, 70);
            BtnFlwDecide.Name = "BtnFlwDecide";
            BtnFlwDecide.Size = new System.Drawing.Size(48, 48);
            BtnFlwDecide.TabIndex = 21;
            BtnFlwDecide.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.FlwDecide;
            BtnFlwDecide.MouseDown += BtnProgControl_MouseDown;
            BtnFlwDecide.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblFlwDecide
            // 
            LblFlwDecide.AutoEllipsis = true;
            LblFlwDecide.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblFlwDecide.Location = new System.Drawing.Point(182, 120);
            LblFlwDecide.Name = "LblFlwDecide";
            LblFlwDecide.Size = new System.Drawing.Size(60, 14);
            LblFlwDecide.TabIndex = 22;
            LblFlwDecide.Text = "LblFlwDecide";
            LblFlwDecide.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TabSeqGeometry
            // 
            TabSeqGeometry.Controls.Add(BtnSeqGeometryPoint);
            TabSeqGeometry.Controls.Add(LblSeqGeometryPoint);
            TabSeqGeometry.Controls.Add(BtnSeqGeometryLine);
            TabSeqGeometry.Controls.Add(LblSeqGeometryLine);
            TabSeqGeometry.Controls.Add(BtnSeqGeometryLineSegment);
            TabSeqGeometry.Controls.Add(LblSeqGeometryLineSegment);
            TabSeqGeometry.Controls.Add(BtnSeqGeometryRectangle);
            TabSeqGeometry.Controls.Add(LblSeqGeometryRectangle);
            TabSeqGeometry.Controls.Add(BtnSeqGeometryEllipse);
            TabSeqGeometry.Controls.Add(LblSeqGeometryEllipse);
            TabSeqGeometry.Location = new System.Drawing.Point(4, 24);
            TabSeqGeometry.Name = "TabSeqGeometry";
            TabSeqGeometry.Padding = new System.Windows.Forms.Padding(3);
            TabSeqGeometry.TabIndex = 23;
            TabSeqGeometry.Text = "Geometry";
            // SetTabControlsVisuals paints the page in the command colour, which visual styles would hide.
            TabSeqGeometry.UseVisualStyleBackColor = false;
            // 
            // BtnSeqGeometryPoint
            // 
            BtnSeqGeometryPoint.Location = new System.Drawing.Point(8, 4);
            BtnSeqGeometryPoint.Name = "BtnSeqGeometryPoint";
            BtnSeqGeometryPoint.Size = new System.Drawing.Size(48, 48);
            BtnSeqGeometryPoint.TabIndex = 24;
            BtnSeqGeometryPoint.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqGeometryPoint;
            BtnSeqGeometryPoint.MouseDown += BtnProgControl_MouseDown;
            BtnSeqGeometryPoint.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqGeometryPoint
            // 
            LblSeqGeometryPoint.AutoEllipsis = true;
            LblSeqGeometryPoint.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqGeometryPoint.Location = new System.Drawing.Point(2, 54);
            LblSeqGeometryPoint.Name = "LblSeqGeometryPoint";
            LblSeqGeometryPoint.Size = new System.Drawing.Size(60, 14);
            LblSeqGeometryPoint.TabIndex = 25;
            LblSeqGeometryPoint.Text = "LblSeqGeometryPoint";
            LblSeqGeometryPoint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqGeometryLine
            // 
            BtnSeqGeometryLine.Location = new System.Drawing.Point(68, 4);
            BtnSeqGeometryLine.Name = "BtnSeqGeometryLine";
            BtnSeqGeometryLine.Size = new System.Drawing.Size(48, 48);
            BtnSeqGeometryLine.TabIndex = 26;
            BtnSeqGeometryLine.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqGeometryLine;
            BtnSeqGeometryLine.MouseDown += BtnProgControl_MouseDown;
            BtnSeqGeometryLine.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqGeometryLine
            // 
            LblSeqGeometryLine.AutoEllipsis = true;
            LblSeqGeometryLine.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqGeometryLine.Location = new System.Drawing.Point(62, 54);
            LblSeqGeometryLine.Name = "LblSeqGeometryLine";
            LblSeqGeometryLine.Size = new System.Drawing.Size(60, 14);
            LblSeqGeometryLine.TabIndex = 27;
            LblSeqGeometryLine.Text = "LblSeqGeometryLine";
            LblSeqGeometryLine.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqGeometryLineSegment
            // 
            BtnSeqGeometryLineSegment.Location = new System.Drawing.Point(128, 4);
            BtnSeqGeometryLineSegment.Name = "BtnSeqGeometryLineSegment";
            BtnSeqGeometryLineSegment.Size = new System.Drawing.Size(48, 48);
            BtnSeqGeometryLineSegment.TabIndex = 28;
            BtnSeqGeometryLineSegment.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqGeometryLineSegment;
            BtnSeqGeometryLineSegment.MouseDown += BtnProgControl_MouseDown;
            BtnSeqGeometryLineSegment.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqGeometryLineSegment
            // 
            LblSeqGeometryLineSegment.AutoEllipsis = true;
            LblSeqGeometryLineSegment.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqGeometryLineSegment.Location = new System.Drawing.Point(122, 54);
            LblSeqGeometryLineSegment.Name = "LblSeqGeometryLineSegment";
            LblSeqGeometryLineSegment.Size = new System.Drawing.Size(60, 14);
            LblSeqGeometryLineSegment.TabIndex = 29;
            LblSeqGeometryLineSegment.Text = "LblSeqGeometryLineSegment";
            LblSeqGeometryLineSegment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqGeometryRectangle
            // 
            BtnSeqGeometryRectangle.Location = new System.Drawing.Point(188, 4);
            BtnSeqGeometryRectangle.Name = "BtnSeqGeometryRectangle";
            BtnSeqGeometryRectangle.Size = new System.Drawing.Size(48, 48);
            BtnSeqGeometryRectangle.TabIndex = 30;
            BtnSeqGeometryRectangle.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqGeometryRectangle;
            BtnSeqGeometryRectangle.MouseDown += BtnProgControl_MouseDown;
            BtnSeqGeometryRectangle.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqGeometryRectangle
            // 
            LblSeqGeometryRectangle.AutoEllipsis = true;
            LblSeqGeometryRectangle.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqGeometryRectangle.Location = new System.Drawing.Point(182, 54);
            LblSeqGeometryRectangle.Name = "LblSeqGeometryRectangle";
            LblSeqGeometryRectangle.Size = new System.Drawing.Size(60, 14);
            LblSeqGeometryRectangle.TabIndex = 31;
            LblSeqGeometryRectangle.Text = "LblSeqGeometryRectangle";
            LblSeqGeometryRectangle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqGeometryEllipse
            // 
            BtnSeqGeometryEllipse.Location = new System.Drawing.Point(8, 70);
            BtnSeqGeometryEllipse.Name = "BtnSeqGeometryEllipse";
            BtnSeqGeometryEllipse.Size = new System.Drawing.Size(48, 48);
            BtnSeqGeometryEllipse.TabIndex = 32;
            BtnSeqGeometryEllipse.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqGeometryEllipse;
            BtnSeqGeometryEllipse.MouseDown += BtnProgControl_MouseDown;
            BtnSeqGeometryEllipse.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqGeometryEllipse
            // 
            LblSeqGeometryEllipse.AutoEllipsis = true;
            LblSeqGeometryEllipse.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqGeometryEllipse.Location = new System.Drawing.Point(2, 120);
            LblSeqGeometryEllipse.Name = "LblSeqGeometryEllipse";
            LblSeqGeometryEllipse.Size = new System.Drawing.Size(60, 14);
            LblSeqGeometryEllipse.TabIndex = 33;
            LblSeqGeometryEllipse.Text = "LblSeqGeometryEllipse";
            LblSeqGeometryEllipse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TabSeqMedia
            // 
            TabSeqMedia.Controls.Add(BtnSeqMusic);
            TabSeqMedia.Controls.Add(LblSeqMusic);
            TabSeqMedia.Controls.Add(BtnSeqSound);
            TabSeqMedia.Controls.Add(LblSeqSound);
            TabSeqMedia.Controls.Add(BtnSeqBackdrop);
            TabSeqMedia.Controls.Add(LblSeqBackdrop);
            TabSeqMedia.Location = new System.Drawing.Point(4, 24);
            TabSeqMedia.Name = "TabSeqMedia";
            TabSeqMedia.Padding = new System.Windows.Forms.Padding(3);
            TabSeqMedia.TabIndex = 34;
            TabSeqMedia.Text = "Media";
            // SetTabControlsVisuals paints the page in the command colour, which visual styles would hide.
            TabSeqMedia.UseVisualStyleBackColor = false;
            // 
            // BtnSeqMusic
            // 
            BtnSeqMusic.Location = new System.Drawing.Point(8, 4);
            BtnSeqMusic.Name = "BtnSeqMusic";
            BtnSeqMusic.Size = new System.Drawing.Size(48, 48);
            BtnSeqMusic.TabIndex = 35;
            BtnSeqMusic.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqMusic;
            BtnSeqMusic.MouseDown += BtnProgControl_MouseDown;
            BtnSeqMusic.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqMusic
            // 
            LblSeqMusic.AutoEllipsis = true;
            LblSeqMusic.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqMusic.Location = new System.Drawing.Point(2, 54);
            LblSeqMusic.Name = "LblSeqMusic";
            LblSeqMusic.Size = new System.Drawing.Size(60, 14);
            LblSeqMusic.TabIndex = 36;
            LblSeqMusic.Text = "LblSeqMusic";
            LblSeqMusic.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqSound
            // 
            BtnSeqSound.Location = new System.Drawing.Point(68, 4);
            BtnSeqSound.Name = "BtnSeqSound";
            BtnSeqSound.Size = new System.Drawing.Size(48, 48);
            BtnSeqSound.TabIndex = 37;
            BtnSeqSound.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqSound;
            BtnSeqSound.MouseDown += BtnProgControl_MouseDown;
            BtnSeqSound.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqSound
            // 
            LblSeqSound.AutoEllipsis = true;
            LblSeqSound.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqSound.Location = new System.Drawing.Point(62, 54);
            LblSeqSound.Name = "LblSeqSound";
            LblSeqSound.Size = new System.Drawing.Size(60, 14);
            LblSeqSound.TabIndex = 38;
            LblSeqSound.Text = "LblSeqSound";
            LblSeqSound.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqBackdrop
            // 
            BtnSeqBackdrop.Location = new System.Drawing.Point(128, 4);
            BtnSeqBackdrop.Name = "BtnSeqBackdrop";
            BtnSeqBackdrop.Size = new System.Drawing.Size(48, 48);
            BtnSeqBackdrop.TabIndex = 39;
            BtnSeqBackdrop.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqBackdrop;
            BtnSeqBackdrop.MouseDown += BtnProgControl_MouseDown;
            BtnSeqBackdrop.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqBackdrop
            // 
            LblSeqBackdrop.AutoEllipsis = true;
            LblSeqBackdrop.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqBackdrop.Location = new System.Drawing.Point(122, 54);
            LblSeqBackdrop.Name = "LblSeqBackdrop";
            LblSeqBackdrop.Size = new System.Drawing.Size(60, 14);
            LblSeqBackdrop.TabIndex = 40;
            LblSeqBackdrop.Text = "LblSeqBackdrop";
            LblSeqBackdrop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TabSeqAvatar
            // 
            TabSeqAvatar.Controls.Add(BtnSeqAvatarMove);
            TabSeqAvatar.Controls.Add(LblSeqAvatarMove);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarRotate);
            TabSeqAvatar.Controls.Add(LblSeqAvatarRotate);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarVisible);
            TabSeqAvatar.Controls.Add(LblSeqAvatarVisible);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarPosition);
            TabSeqAvatar.Controls.Add(LblSeqAvatarPosition);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarPencil);
            TabSeqAvatar.Controls.Add(LblSeqAvatarPencil);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarCostume);
            TabSeqAvatar.Controls.Add(LblSeqAvatarCostume);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarInteract);
            TabSeqAvatar.Controls.Add(LblSeqAvatarInteract);
            TabSeqAvatar.Controls.Add(BtnSeqAvatarClick);
            TabSeqAvatar.Controls.Add(LblSeqAvatarClick);
            TabSeqAvatar.Controls.Add(BtnSeqObjectVisible);
            TabSeqAvatar.Controls.Add(LblSeqObjectVisible);
            TabSeqAvatar.Controls.Add(BtnSeqObjectPosition);
            TabSeqAvatar.Controls.Add(LblSeqObjectPosition);
            TabSeqAvatar.Controls.Add(BtnSeqObjectClick);
            TabSeqAvatar.Controls.Add(LblSeqObjectClick);
            TabSeqAvatar.Location = new System.Drawing.Point(4, 24);
            TabSeqAvatar.Name = "TabSeqAvatar";
            TabSeqAvatar.Padding = new System.Windows.Forms.Padding(3);
            TabSeqAvatar.TabIndex = 41;
            TabSeqAvatar.Text = "Avatar";
            // SetTabControlsVisuals paints the page in the command colour, which visual styles would hide.
            TabSeqAvatar.UseVisualStyleBackColor = false;
            // 
            // BtnSeqAvatarMove
            // 
            BtnSeqAvatarMove.Location = new System.Drawing.Point(8, 4);
            BtnSeqAvatarMove.Name = "BtnSeqAvatarMove";
            BtnSeqAvatarMove.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarMove.TabIndex = 42;
            BtnSeqAvatarMove.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarMove;
            BtnSeqAvatarMove.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarMove.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarMove
            // 
            LblSeqAvatarMove.AutoEllipsis = true;
            LblSeqAvatarMove.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarMove.Location = new System.Drawing.Point(2, 54);
            LblSeqAvatarMove.Name = "LblSeqAvatarMove";
            LblSeqAvatarMove.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarMove.TabIndex = 43;
            LblSeqAvatarMove.Text = "LblSeqAvatarMove";
            LblSeqAvatarMove.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarRotate
            // 
            BtnSeqAvatarRotate.Location = new System.Drawing.Point(68, 4);
            BtnSeqAvatarRotate.Name = "BtnSeqAvatarRotate";
            BtnSeqAvatarRotate.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarRotate.TabIndex = 44;
            BtnSeqAvatarRotate.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarRotate;
            BtnSeqAvatarRotate.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarRotate.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarRotate
            // 
            LblSeqAvatarRotate.AutoEllipsis = true;
            LblSeqAvatarRotate.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarRotate.Location = new System.Drawing.Point(62, 54);
            LblSeqAvatarRotate.Name = "LblSeqAvatarRotate";
            LblSeqAvatarRotate.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarRotate.TabIndex = 45;
            LblSeqAvatarRotate.Text = "LblSeqAvatarRotate";
            LblSeqAvatarRotate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarVisible
            // 
            BtnSeqAvatarVisible.Location = new System.Drawing.Point(128, 4);
            BtnSeqAvatarVisible.Name = "BtnSeqAvatarVisible";
            BtnSeqAvatarVisible.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarVisible.TabIndex = 46;
            BtnSeqAvatarVisible.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarVisible;
            BtnSeqAvatarVisible.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarVisible.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarVisible
            // 
            LblSeqAvatarVisible.AutoEllipsis = true;
            LblSeqAvatarVisible.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarVisible.Location = new System.Drawing.Point(122, 54);
            LblSeqAvatarVisible.Name = "LblSeqAvatarVisible";
            LblSeqAvatarVisible.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarVisible.TabIndex = 47;
            LblSeqAvatarVisible.Text = "LblSeqAvatarVisible";
            LblSeqAvatarVisible.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarPosition
            // 
            BtnSeqAvatarPosition.Location = new System.Drawing.Point(188, 4);
            BtnSeqAvatarPosition.Name = "BtnSeqAvatarPosition";
            BtnSeqAvatarPosition.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarPosition.TabIndex = 48;
            BtnSeqAvatarPosition.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarPosition;
            BtnSeqAvatarPosition.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarPosition.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarPosition
            // 
            LblSeqAvatarPosition.AutoEllipsis = true;
            LblSeqAvatarPosition.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarPosition.Location = new System.Drawing.Point(182, 54);
            LblSeqAvatarPosition.Name = "LblSeqAvatarPosition";
            LblSeqAvatarPosition.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarPosition.TabIndex = 49;
            LblSeqAvatarPosition.Text = "LblSeqAvatarPosition";
            LblSeqAvatarPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarPencil
            // 
            BtnSeqAvatarPencil.Location = new System.Drawing.Point(8, 70);
            BtnSeqAvatarPencil.Name = "BtnSeqAvatarPencil";
            BtnSeqAvatarPencil.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarPencil.TabIndex = 50;
            BtnSeqAvatarPencil.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarPencil;
            BtnSeqAvatarPencil.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarPencil.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarPencil
            // 
            LblSeqAvatarPencil.AutoEllipsis = true;
            LblSeqAvatarPencil.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarPencil.Location = new System.Drawing.Point(2, 120);
            LblSeqAvatarPencil.Name = "LblSeqAvatarPencil";
            LblSeqAvatarPencil.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarPencil.TabIndex = 51;
            LblSeqAvatarPencil.Text = "LblSeqAvatarPencil";
            LblSeqAvatarPencil.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarCostume
            // 
            BtnSeqAvatarCostume.Location = new System.Drawing.Point(68, 70);
            BtnSeqAvatarCostume.Name = "BtnSeqAvatarCostume";
            BtnSeqAvatarCostume.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarCostume.TabIndex = 52;
            BtnSeqAvatarCostume.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarCostume;
            BtnSeqAvatarCostume.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarCostume.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarCostume
            // 
            LblSeqAvatarCostume.AutoEllipsis = true;
            LblSeqAvatarCostume.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarCostume.Location = new System.Drawing.Point(62, 120);
            LblSeqAvatarCostume.Name = "LblSeqAvatarCostume";
            LblSeqAvatarCostume.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarCostume.TabIndex = 53;
            LblSeqAvatarCostume.Text = "LblSeqAvatarCostume";
            LblSeqAvatarCostume.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarInteract
            // 
            BtnSeqAvatarInteract.Location = new System.Drawing.Point(128, 70);
            BtnSeqAvatarInteract.Name = "BtnSeqAvatarInteract";
            BtnSeqAvatarInteract.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarInteract.TabIndex = 54;
            BtnSeqAvatarInteract.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarInteract;
            BtnSeqAvatarInteract.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarInteract.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarInteract
            // 
            LblSeqAvatarInteract.AutoEllipsis = true;
            LblSeqAvatarInteract.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarInteract.Location = new System.Drawing.Point(122, 120);
            LblSeqAvatarInteract.Name = "LblSeqAvatarInteract";
            LblSeqAvatarInteract.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarInteract.TabIndex = 55;
            LblSeqAvatarInteract.Text = "LblSeqAvatarInteract";
            LblSeqAvatarInteract.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqAvatarClick
            // 
            BtnSeqAvatarClick.Location = new System.Drawing.Point(188, 70);
            BtnSeqAvatarClick.Name = "BtnSeqAvatarClick";
            BtnSeqAvatarClick.Size = new System.Drawing.Size(48, 48);
            BtnSeqAvatarClick.TabIndex = 56;
            BtnSeqAvatarClick.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqAvatarClick;
            BtnSeqAvatarClick.MouseDown += BtnProgControl_MouseDown;
            BtnSeqAvatarClick.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqAvatarClick
            // 
            LblSeqAvatarClick.AutoEllipsis = true;
            LblSeqAvatarClick.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqAvatarClick.Location = new System.Drawing.Point(182, 120);
            LblSeqAvatarClick.Name = "LblSeqAvatarClick";
            LblSeqAvatarClick.Size = new System.Drawing.Size(60, 14);
            LblSeqAvatarClick.TabIndex = 57;
            LblSeqAvatarClick.Text = "LblSeqAvatarClick";
            LblSeqAvatarClick.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqObjectVisible
            // 
            BtnSeqObjectVisible.Location = new System.Drawing.Point(8, 136);
            BtnSeqObjectVisible.Name = "BtnSeqObjectVisible";
            BtnSeqObjectVisible.Size = new System.Drawing.Size(48, 48);
            BtnSeqObjectVisible.TabIndex = 58;
            BtnSeqObjectVisible.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqObjectVisible;
            BtnSeqObjectVisible.MouseDown += BtnProgControl_MouseDown;
            BtnSeqObjectVisible.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqObjectVisible
            // 
            LblSeqObjectVisible.AutoEllipsis = true;
            LblSeqObjectVisible.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqObjectVisible.Location = new System.Drawing.Point(2, 186);
            LblSeqObjectVisible.Name = "LblSeqObjectVisible";
            LblSeqObjectVisible.Size = new System.Drawing.Size(60, 14);
            LblSeqObjectVisible.TabIndex = 59;
            LblSeqObjectVisible.Text = "LblSeqObjectVisible";
            LblSeqObjectVisible.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqObjectPosition
            // 
            BtnSeqObjectPosition.Location = new System.Drawing.Point(68, 136);
            BtnSeqObjectPosition.Name = "BtnSeqObjectPosition";
            BtnSeqObjectPosition.Size = new System.Drawing.Size(48, 48);
            BtnSeqObjectPosition.TabIndex = 60;
            BtnSeqObjectPosition.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqObjectPosition;
            BtnSeqObjectPosition.MouseDown += BtnProgControl_MouseDown;
            BtnSeqObjectPosition.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqObjectPosition
            // 
            LblSeqObjectPosition.AutoEllipsis = true;
            LblSeqObjectPosition.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqObjectPosition.Location = new System.Drawing.Point(62, 186);
            LblSeqObjectPosition.Name = "LblSeqObjectPosition";
            LblSeqObjectPosition.Size = new System.Drawing.Size(60, 14);
            LblSeqObjectPosition.TabIndex = 61;
            LblSeqObjectPosition.Text = "LblSeqObjectPosition";
            LblSeqObjectPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnSeqObjectClick
            // 
            BtnSeqObjectClick.Location = new System.Drawing.Point(128, 136);
            BtnSeqObjectClick.Name = "BtnSeqObjectClick";
            BtnSeqObjectClick.Size = new System.Drawing.Size(48, 48);
            BtnSeqObjectClick.TabIndex = 62;
            BtnSeqObjectClick.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.SeqObjectClick;
            BtnSeqObjectClick.MouseDown += BtnProgControl_MouseDown;
            BtnSeqObjectClick.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblSeqObjectClick
            // 
            LblSeqObjectClick.AutoEllipsis = true;
            LblSeqObjectClick.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblSeqObjectClick.Location = new System.Drawing.Point(122, 186);
            LblSeqObjectClick.Name = "LblSeqObjectClick";
            LblSeqObjectClick.Size = new System.Drawing.Size(60, 14);
            LblSeqObjectClick.TabIndex = 63;
            LblSeqObjectClick.Text = "LblSeqObjectClick";
            LblSeqObjectClick.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LblOperators
            // 
            LblOperators.AutoSize = true;
            LblOperators.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            LblOperators.Location = new System.Drawing.Point(4, 254);
            LblOperators.Name = "LblOperators";
            LblOperators.Size = new System.Drawing.Size(90, 15);
            LblOperators.TabIndex = 64;
            LblOperators.Text = "LblOperators";
            // 
            // TabOperators
            // 
            TabOperators.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TabOperators.Controls.Add(TabOprLogic);
            TabOperators.Controls.Add(TabOprRelational);
            TabOperators.Controls.Add(TabOprMath);
            TabOperators.Location = new System.Drawing.Point(4, 270);
            TabOperators.Name = "TabOperators";
            TabOperators.SelectedIndex = 0;
            TabOperators.Size = new System.Drawing.Size(252, 70);
            TabOperators.TabIndex = 65;
            // 
            // TabOprLogic
            // 
            TabOprLogic.Controls.Add(BtnOprLogicNot);
            TabOprLogic.Controls.Add(BtnOprLogicAnd);
            TabOprLogic.Controls.Add(BtnOprLogicOr);
            TabOprLogic.Controls.Add(BtnOprLogicXor);
            TabOprLogic.Location = new System.Drawing.Point(4, 24);
            TabOprLogic.Name = "TabOprLogic";
            TabOprLogic.Padding = new System.Windows.Forms.Padding(3);
            TabOprLogic.TabIndex = 66;
            TabOprLogic.Text = "Logic";
            // SetTabControlsVisuals paints the page in the operator colour, which visual styles would hide.
            TabOprLogic.UseVisualStyleBackColor = false;
            // 
            // BtnOprLogicNot
            // 
            BtnOprLogicNot.Location = new System.Drawing.Point(4, 4);
            BtnOprLogicNot.Name = "BtnOprLogicNot";
            BtnOprLogicNot.Size = new System.Drawing.Size(32, 32);
            BtnOprLogicNot.TabIndex = 67;
            BtnOprLogicNot.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprLogicNot;
            BtnOprLogicNot.MouseDown += BtnProgControl_MouseDown;
            BtnOprLogicNot.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprLogicAnd
            // 
            BtnOprLogicAnd.Location = new System.Drawing.Point(42, 4);
            BtnOprLogicAnd.Name = "BtnOprLogicAnd";
            BtnOprLogicAnd.Size = new System.Drawing.Size(32, 32);
            BtnOprLogicAnd.TabIndex = 68;
            BtnOprLogicAnd.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprLogicAnd;
            BtnOprLogicAnd.MouseDown += BtnProgControl_MouseDown;
            BtnOprLogicAnd.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprLogicOr
            // 
            BtnOprLogicOr.Location = new System.Drawing.Point(80, 4);
            BtnOprLogicOr.Name = "BtnOprLogicOr";
            BtnOprLogicOr.Size = new System.Drawing.Size(32, 32);
            BtnOprLogicOr.TabIndex = 69;
            BtnOprLogicOr.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprLogicOr;
            BtnOprLogicOr.MouseDown += BtnProgControl_MouseDown;
            BtnOprLogicOr.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprLogicXor
            // 
            BtnOprLogicXor.Location = new System.Drawing.Point(118, 4);
            BtnOprLogicXor.Name = "BtnOprLogicXor";
            BtnOprLogicXor.Size = new System.Drawing.Size(32, 32);
            BtnOprLogicXor.TabIndex = 70;
            BtnOprLogicXor.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprLogicXor;
            BtnOprLogicXor.MouseDown += BtnProgControl_MouseDown;
            BtnOprLogicXor.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // TabOprRelational
            // 
            TabOprRelational.Controls.Add(BtnOprRelationalEquals);
            TabOprRelational.Controls.Add(BtnOprRelationalDiff);
            TabOprRelational.Controls.Add(BtnOprRelationalGreater);
            TabOprRelational.Controls.Add(BtnOprRelationalLess);
            TabOprRelational.Controls.Add(BtnOprRelationalGreaterEqual);
            TabOprRelational.Controls.Add(BtnOprRelationalLessEqual);
            TabOprRelational.Location = new System.Drawing.Point(4, 24);
            TabOprRelational.Name = "TabOprRelational";
            TabOprRelational.Padding = new System.Windows.Forms.Padding(3);
            TabOprRelational.TabIndex = 71;
            TabOprRelational.Text = "Relational";
            // SetTabControlsVisuals paints the page in the operator colour, which visual styles would hide.
            TabOprRelational.UseVisualStyleBackColor = false;
            // 
            // BtnOprRelationalEquals
            // 
            BtnOprRelationalEquals.Location = new System.Drawing.Point(4, 4);
            BtnOprRelationalEquals.Name = "BtnOprRelationalEquals";
            BtnOprRelationalEquals.Size = new System.Drawing.Size(32, 32);
            BtnOprRelationalEquals.TabIndex = 72;
            BtnOprRelationalEquals.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprRelationalEquals;
            BtnOprRelationalEquals.MouseDown += BtnProgControl_MouseDown;
            BtnOprRelationalEquals.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprRelationalDiff
            // 
            BtnOprRelationalDiff.Location = new System.Drawing.Point(42, 4);
            BtnOprRelationalDiff.Name = "BtnOprRelationalDiff";
            BtnOprRelationalDiff.Size = new System.Drawing.Size(32, 32);
            BtnOprRelationalDiff.TabIndex = 73;
            BtnOprRelationalDiff.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprRelationalDiff;
            BtnOprRelationalDiff.MouseDown += BtnProgControl_MouseDown;
            BtnOprRelationalDiff.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprRelationalGreater
            // 
            BtnOprRelationalGreater.Location = new System.Drawing.Point(80, 4);
            BtnOprRelationalGreater.Name = "BtnOprRelationalGreater";
            BtnOprRelationalGreater.Size = new System.Drawing.Size(32, 32);
            BtnOprRelationalGreater.TabIndex = 74;
            BtnOprRelationalGreater.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprRelationalGreater;
            BtnOprRelationalGreater.MouseDown += BtnProgControl_MouseDown;
            BtnOprRelationalGreater.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprRelationalLess
            // 
            BtnOprRelationalLess.Location = new System.Drawing.Point(118, 4);
            BtnOprRelationalLess.Name = "BtnOprRelationalLess";
            BtnOprRelationalLess.Size = new System.Drawing.Size(32, 32);
            BtnOprRelationalLess.TabIndex = 75;
            BtnOprRelationalLess.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprRelationalLess;
            BtnOprRelationalLess.MouseDown += BtnProgControl_MouseDown;
            BtnOprRelationalLess.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprRelationalGreaterEqual
            // 
            BtnOprRelationalGreaterEqual.Location = new System.Drawing.Point(156, 4);
            BtnOprRelationalGreaterEqual.Name = "BtnOprRelationalGreaterEqual";
            BtnOprRelationalGreaterEqual.Size = new System.Drawing.Size(32, 32);
            BtnOprRelationalGreaterEqual.TabIndex = 76;
            BtnOprRelationalGreaterEqual.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprRelationalGreaterEqual;
            BtnOprRelationalGreaterEqual.MouseDown += BtnProgControl_MouseDown;
            BtnOprRelationalGreaterEqual.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprRelationalLessEqual
            // 
            BtnOprRelationalLessEqual.Location = new System.Drawing.Point(194, 4);
            BtnOprRelationalLessEqual.Name = "BtnOprRelationalLessEqual";
            BtnOprRelationalLessEqual.Size = new System.Drawing.Size(32, 32);
            BtnOprRelationalLessEqual.TabIndex = 77;
            BtnOprRelationalLessEqual.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprRelationalLessEqual;
            BtnOprRelationalLessEqual.MouseDown += BtnProgControl_MouseDown;
            BtnOprRelationalLessEqual.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // TabOprMath
            // 
            TabOprMath.Controls.Add(BtnOprMathPower);
            TabOprMath.Controls.Add(BtnOprMathRoot);
            TabOprMath.Controls.Add(BtnOprMathMultiply);
            TabOprMath.Controls.Add(BtnOprMathDivide);
            TabOprMath.Controls.Add(BtnOprMathAdd);
            TabOprMath.Controls.Add(BtnOprMathSubtract);
            TabOprMath.Location = new System.Drawing.Point(4, 24);
            TabOprMath.Name = "TabOprMath";
            TabOprMath.Padding = new System.Windows.Forms.Padding(3);
            TabOprMath.TabIndex = 78;
            TabOprMath.Text = "Math";
            // SetTabControlsVisuals paints the page in the operator colour, which visual styles would hide.
            TabOprMath.UseVisualStyleBackColor = false;
            // 
            // BtnOprMathPower
            // 
            BtnOprMathPower.Location = new System.Drawing.Point(4, 4);
            BtnOprMathPower.Name = "BtnOprMathPower";
            BtnOprMathPower.Size = new System.Drawing.Size(32, 32);
            BtnOprMathPower.TabIndex = 79;
            BtnOprMathPower.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprMathPower;
            BtnOprMathPower.MouseDown += BtnProgControl_MouseDown;
            BtnOprMathPower.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprMathRoot
            // 
            BtnOprMathRoot.Location = new System.Drawing.Point(42, 4);
            BtnOprMathRoot.Name = "BtnOprMathRoot";
            BtnOprMathRoot.Size = new System.Drawing.Size(32, 32);
            BtnOprMathRoot.TabIndex = 80;
            BtnOprMathRoot.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprMathRoot;
            BtnOprMathRoot.MouseDown += BtnProgControl_MouseDown;
            BtnOprMathRoot.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprMathMultiply
            // 
            BtnOprMathMultiply.Location = new System.Drawing.Point(80, 4);
            BtnOprMathMultiply.Name = "BtnOprMathMultiply";
            BtnOprMathMultiply.Size = new System.Drawing.Size(32, 32);
            BtnOprMathMultiply.TabIndex = 81;
            BtnOprMathMultiply.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprMathMultiply;
            BtnOprMathMultiply.MouseDown += BtnProgControl_MouseDown;
            BtnOprMathMultiply.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprMathDivide
            // 
            BtnOprMathDivide.Location = new System.Drawing.Point(118, 4);
            BtnOprMathDivide.Name = "BtnOprMathDivide";
            BtnOprMathDivide.Size = new System.Drawing.Size(32, 32);
            BtnOprMathDivide.TabIndex = 82;
            BtnOprMathDivide.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprMathDivide;
            BtnOprMathDivide.MouseDown += BtnProgControl_MouseDown;
            BtnOprMathDivide.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprMathAdd
            // 
            BtnOprMathAdd.Location = new System.Drawing.Point(156, 4);
            BtnOprMathAdd.Name = "BtnOprMathAdd";
            BtnOprMathAdd.Size = new System.Drawing.Size(32, 32);
            BtnOprMathAdd.TabIndex = 83;
            BtnOprMathAdd.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprMathAdd;
            BtnOprMathAdd.MouseDown += BtnProgControl_MouseDown;
            BtnOprMathAdd.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOprMathSubtract
            // 
            BtnOprMathSubtract.Location = new System.Drawing.Point(194, 4);
            BtnOprMathSubtract.Name = "BtnOprMathSubtract";
            BtnOprMathSubtract.Size = new System.Drawing.Size(32, 32);
            BtnOprMathSubtract.TabIndex = 84;
            BtnOprMathSubtract.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.OprMathSubtract;
            BtnOprMathSubtract.MouseDown += BtnProgControl_MouseDown;
            BtnOprMathSubtract.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // PnlContents
            // 
            PnlContents.Controls.Add(BtnOpnLiteral);
            PnlContents.Controls.Add(BtnOpnColor);
            PnlContents.Controls.Add(BtnOpnBoolean);
            PnlContents.Controls.Add(BtnMirMedImage);
            PnlContents.Controls.Add(BtnMirMedAudio);
            PnlContents.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // SetTabControlsVisuals gives these buttons the value hover colour; the panel shows the matching back colour.
            PnlContents.BackColor = global::ProgControl.UnselectedValueControlBackColor;
            PnlContents.Location = new System.Drawing.Point(4, 344);
            PnlContents.Name = "PnlContents";
            PnlContents.Size = new System.Drawing.Size(252, 40);
            PnlContents.TabIndex = 85;
            // 
            // BtnOpnLiteral
            // 
            BtnOpnLiteral.Location = new System.Drawing.Point(4, 4);
            BtnOpnLiteral.Name = "BtnOpnLiteral";
            BtnOpnLiteral.Size = new System.Drawing.Size(32, 32);
            BtnOpnLiteral.TabIndex = 86;
            BtnOpnLiteral.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.Literal;
            BtnOpnLiteral.MouseDown += BtnProgControl_MouseDown;
            BtnOpnLiteral.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOpnColor
            // 
            BtnOpnColor.Location = new System.Drawing.Point(42, 4);
            BtnOpnColor.Name = "BtnOpnColor";
            BtnOpnColor.Size = new System.Drawing.Size(32, 32);
            BtnOpnColor.TabIndex = 87;
            BtnOpnColor.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.Color;
            BtnOpnColor.MouseDown += BtnProgControl_MouseDown;
            BtnOpnColor.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnOpnBoolean
            // 
            BtnOpnBoolean.Location = new System.Drawing.Point(80, 4);
            BtnOpnBoolean.Name = "BtnOpnBoolean";
            BtnOpnBoolean.Size = new System.Drawing.Size(32, 32);
            BtnOpnBoolean.TabIndex = 88;
            BtnOpnBoolean.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.Boolean;
            BtnOpnBoolean.MouseDown += BtnProgControl_MouseDown;
            BtnOpnBoolean.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnMirMedImage
            // 
            BtnMirMedImage.Location = new System.Drawing.Point(118, 4);
            BtnMirMedImage.Name = "BtnMirMedImage";
            BtnMirMedImage.Size = new System.Drawing.Size(32, 32);
            BtnMirMedImage.TabIndex = 89;
            BtnMirMedImage.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.MedImage;
            BtnMirMedImage.MouseDown += BtnProgControl_MouseDown;
            BtnMirMedImage.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // BtnMirMedAudio
            // 
            BtnMirMedAudio.Location = new System.Drawing.Point(156, 4);
            BtnMirMedAudio.Name = "BtnMirMedAudio";
            BtnMirMedAudio.Size = new System.Drawing.Size(32, 32);
            BtnMirMedAudio.TabIndex = 90;
            BtnMirMedAudio.UnscaledBackgroundImage = GenIA.Icons.MediumIcons.MedAudio;
            BtnMirMedAudio.MouseDown += BtnProgControl_MouseDown;
            BtnMirMedAudio.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblOperands
            // 
            LblOperands.AutoSize = true;
            LblOperands.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            LblOperands.Location = new System.Drawing.Point(4, 388);
            LblOperands.Name = "LblOperands";
            LblOperands.Size = new System.Drawing.Size(90, 15);
            LblOperands.TabIndex = 91;
            LblOperands.Text = "LblOperands";
            // 
            // TabOperands
            // 
            TabOperands.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TabOperands.Controls.Add(TabVariables);
            TabOperands.Controls.Add(TabFunctions);
            TabOperands.Controls.Add(TabAvatars);
            TabOperands.Controls.Add(TabObjects);
            TabOperands.Controls.Add(TabPencils);
            TabOperands.Controls.Add(TabFonts);
            TabOperands.Controls.Add(TabImages);
            TabOperands.Controls.Add(TabAudios);
            TabOperands.Location = new System.Drawing.Point(4, 404);
            // Eight pages do not fit in one row of the toolbox's width; rows keep every page in sight.
            TabOperands.Multiline = true;
            TabOperands.Name = "TabOperands";
            TabOperands.SelectedIndex = 0;
            TabOperands.Size = new System.Drawing.Size(252, 319);
            TabOperands.TabIndex = 92;
            // 
            // TabVariables
            // 
            TabVariables.Location = new System.Drawing.Point(4, 44);
            TabVariables.Name = "TabVariables";
            TabVariables.Padding = new System.Windows.Forms.Padding(3);
            TabVariables.TabIndex = 93;
            TabVariables.Text = "Variables";
            TabVariables.UseVisualStyleBackColor = true;
            TabVariables.SizeChanged += TabVariables_SizeChanged;
            // 
            // TabFunctions
            // 
            TabFunctions.Controls.Add(BtnFunNumbers);
            TabFunctions.Controls.Add(LblFunNumbers);
            TabFunctions.Controls.Add(BtnFunTrigonometry);
            TabFunctions.Controls.Add(LblFunTrigonometry);
            TabFunctions.Controls.Add(BtnFunLinearFunction);
            TabFunctions.Controls.Add(LblFunLinearFunction);
            TabFunctions.Controls.Add(BtnFunRandomNumber);
            TabFunctions.Controls.Add(LblFunRandomNumber);
            TabFunctions.Controls.Add(BtnOprStringJoin);
            TabFunctions.Controls.Add(LblOprStringJoin);
            TabFunctions.Location = new System.Drawing.Point(4, 24);
            TabFunctions.Name = "TabFunctions";
            TabFunctions.Padding = new System.Windows.Forms.Padding(3);
            TabFunctions.TabIndex = 94;
            TabFunctions.Text = "Functions";
            // SetTabControlsVisuals paints the page in the function colour, which visual styles would hide.
            TabFunctions.UseVisualStyleBackColor = false;
            // 
            // BtnFunNumbers
            // 
            BtnFunNumbers.Location = new System.Drawing.Point(18, 4);
            BtnFunNumbers.Name = "BtnFunNumbers";
            BtnFunNumbers.Size = new System.Drawing.Size(48, 48);
            BtnFunNumbers.TabIndex = 95;
            BtnFunNumbers.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.FunNumbers;
            BtnFunNumbers.MouseDown += BtnProgControl_MouseDown;
            BtnFunNumbers.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblFunNumbers
            // 
            LblFunNumbers.AutoEllipsis = true;
            LblFunNumbers.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblFunNumbers.Location = new System.Drawing.Point(2, 54);
            LblFunNumbers.Name = "LblFunNumbers";
            LblFunNumbers.Size = new System.Drawing.Size(80, 28);
            LblFunNumbers.TabIndex = 96;
            LblFunNumbers.Text = "LblFunNumbers";
            LblFunNumbers.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnFunTrigonometry
            // 
            BtnFunTrigonometry.Location = new System.Drawing.Point(98, 4);
            BtnFunTrigonometry.Name = "BtnFunTrigonometry";
            BtnFunTrigonometry.Size = new System.Drawing.Size(48, 48);
            BtnFunTrigonometry.TabIndex = 97;
            BtnFunTrigonometry.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.FunTrigonometry;
            BtnFunTrigonometry.MouseDown += BtnProgControl_MouseDown;
            BtnFunTrigonometry.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblFunTrigonometry
            // 
            LblFunTrigonometry.AutoEllipsis = true;
            LblFunTrigonometry.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblFunTrigonometry.Location = new System.Drawing.Point(82, 54);
            LblFunTrigonometry.Name = "LblFunTrigonometry";
            LblFunTrigonometry.Size = new System.Drawing.Size(80, 28);
            LblFunTrigonometry.TabIndex = 98;
            LblFunTrigonometry.Text = "LblFunTrigonometry";
            LblFunTrigonometry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnFunLinearFunction
            // 
            BtnFunLinearFunction.Location = new System.Drawing.Point(178, 4);
            BtnFunLinearFunction.Name = "BtnFunLinearFunction";
            BtnFunLinearFunction.Size = new System.Drawing.Size(48, 48);
            BtnFunLinearFunction.TabIndex = 99;
            BtnFunLinearFunction.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.FunLinearFunction;
            BtnFunLinearFunction.MouseDown += BtnProgControl_MouseDown;
            BtnFunLinearFunction.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblFunLinearFunction
            // 
            LblFunLinearFunction.AutoEllipsis = true;
            LblFunLinearFunction.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblFunLinearFunction.Location = new System.Drawing.Point(162, 54);
            LblFunLinearFunction.Name = "LblFunLinearFunction";
            LblFunLinearFunction.Size = new System.Drawing.Size(80, 28);
            LblFunLinearFunction.TabIndex = 100;
            LblFunLinearFunction.Text = "LblFunLinearFunction";
            LblFunLinearFunction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnFunRandomNumber
            // 
            BtnFunRandomNumber.Location = new System.Drawing.Point(18, 84);
            BtnFunRandomNumber.Name = "BtnFunRandomNumber";
            BtnFunRandomNumber.Size = new System.Drawing.Size(48, 48);
            BtnFunRandomNumber.TabIndex = 101;
            BtnFunRandomNumber.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.FunRandomNumber;
            BtnFunRandomNumber.MouseDown += BtnProgControl_MouseDown;
            BtnFunRandomNumber.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblFunRandomNumber
            // 
            LblFunRandomNumber.AutoEllipsis = true;
            LblFunRandomNumber.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblFunRandomNumber.Location = new System.Drawing.Point(2, 134);
            LblFunRandomNumber.Name = "LblFunRandomNumber";
            LblFunRandomNumber.Size = new System.Drawing.Size(80, 28);
            LblFunRandomNumber.TabIndex = 102;
            LblFunRandomNumber.Text = "LblFunRandomNumber";
            LblFunRandomNumber.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnOprStringJoin
            // 
            BtnOprStringJoin.Location = new System.Drawing.Point(98, 84);
            BtnOprStringJoin.Name = "BtnOprStringJoin";
            BtnOprStringJoin.Size = new System.Drawing.Size(48, 48);
            BtnOprStringJoin.TabIndex = 103;
            BtnOprStringJoin.UnscaledBackgroundImage = GenIA.Icons.LargeIcons.OprStringJoin;
            BtnOprStringJoin.MouseDown += BtnProgControl_MouseDown;
            BtnOprStringJoin.GiveFeedback += BtnProgControl_GiveFeedback;
            // 
            // LblOprStringJoin
            // 
            LblOprStringJoin.AutoEllipsis = true;
            LblOprStringJoin.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            LblOprStringJoin.Location = new System.Drawing.Point(82, 134);
            LblOprStringJoin.Name = "LblOprStringJoin";
            LblOprStringJoin.Size = new System.Drawing.Size(80, 28);
            LblOprStringJoin.TabIndex = 104;
            LblOprStringJoin.Text = "LblOprStringJoin";
            LblOprStringJoin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TabAvatars
            // 
            TabAvatars.Location = new System.Drawing.Point(4, 44);
            TabAvatars.Name = "TabAvatars";
            TabAvatars.Padding = new System.Windows.Forms.Padding(3);
            TabAvatars.TabIndex = 105;
            TabAvatars.Text = "Avatars";
            TabAvatars.UseVisualStyleBackColor = true;
            // 
            // TabObjects
            // 
            TabObjects.Location = new System.Drawing.Point(4, 44);
            TabObjects.Name = "TabObjects";
            TabObjects.Padding = new System.Windows.Forms.Padding(3);
            TabObjects.TabIndex = 106;
            TabObjects.Text = "Objects";
            TabObjects.UseVisualStyleBackColor = true;
            // 
            // TabPencils
            // 
            TabPencils.Location = new System.Drawing.Point(4, 44);
            TabPencils.Name = "TabPencils";
            TabPencils.Padding = new System.Windows.Forms.Padding(3);
            TabPencils.TabIndex = 107;
            TabPencils.Text = "Pencils";
            TabPencils.UseVisualStyleBackColor = true;
            // 
            // TabFonts
            // 
            TabFonts.Location = new System.Drawing.Point(4, 44);
            TabFonts.Name = "TabFonts";
            TabFonts.Padding = new System.Windows.Forms.Padding(3);
            TabFonts.TabIndex = 108;
            TabFonts.Text = "Fonts";
            TabFonts.UseVisualStyleBackColor = true;
            // 
            // TabImages
            // 
            TabImages.Location = new System.Drawing.Point(4, 44);
            TabImages.Name = "TabImages";
            TabImages.Padding = new System.Windows.Forms.Padding(3);
            TabImages.TabIndex = 109;
            TabImages.Text = "Images";
            TabImages.UseVisualStyleBackColor = true;
            // 
            // TabAudios
            // 
            TabAudios.Location = new System.Drawing.Point(4, 44);
            TabAudios.Name = "TabAudios";
            TabAudios.Padding = new System.Windows.Forms.Padding(3);
            TabAudios.TabIndex = 110;
            TabAudios.Text = "Audios";
            TabAudios.UseVisualStyleBackColor = true;
            // 
            // SplFlowchartSideStage
            // 
            SplFlowchartSideStage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            SplFlowchartSideStage.Location = new System.Drawing.Point(268, 4);
            SplFlowchartSideStage.Name = "SplFlowchartSideStage";
            // 
            // SplFlowchartSideStage.Panel1 (the flowcharts container is added by FrmMain_Load)
            // 
            SplFlowchartSideStage.Panel1MinSize = 25;
            // 
            // SplFlowchartSideStage.Panel2 (the stage, while it is embedded)
            // 
            // Zero lets SetStageDocking close the stage panel completely (SplitterDistance = Width)
            // when the stage goes to its own window.
            SplFlowchartSideStage.Panel2MinSize = 0;
            SplFlowchartSideStage.Size = new System.Drawing.Size(1008, 752);
            SplFlowchartSideStage.SplitterDistance = 504;
            SplFlowchartSideStage.TabIndex = 111;
            SplFlowchartSideStage.DoubleClick += SplFlowchartSideStage_DoubleClick;
            // 
            // FrmMain
            // 
            // No automatic scaling: the toolbox buttons must keep the exact pixel size of their icons
            // (ProgControl.ControlsSizeLarge/Medium), which a font-based scale would stretch when the
            // system lacks Segoe UI.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1280, 760);
            Controls.Add(SplFlowchartSideStage);
            Controls.Add(ToolStripContainerMain);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            Icon = GenIA.Properties.Resources.LampIcon;
            KeyPreview = true;
            MinimumSize = new System.Drawing.Size(800, 600);
            Name = "FrmMain";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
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
            TabCommands.ResumeLayout(false);
            TabSeqLogic.ResumeLayout(false);
            TabSeqGeometry.ResumeLayout(false);
            TabSeqMedia.ResumeLayout(false);
            TabSeqAvatar.ResumeLayout(false);
            TabOperators.ResumeLayout(false);
            TabOprLogic.ResumeLayout(false);
            TabOprRelational.ResumeLayout(false);
            TabOprMath.ResumeLayout(false);
            PnlContents.ResumeLayout(false);
            TabOperands.ResumeLayout(false);
            TabFunctions.ResumeLayout(false);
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

        #endregion
    }
}
