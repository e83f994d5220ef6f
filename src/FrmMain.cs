/*
 * Main window of the application: it hosts the toolbox of command, operator and operand buttons,
 * the split between flowcharts and stage, and the project toolbar, whose clicks call static
 * Project operations. Load hides the window, suspends drawing, builds the stage and eight source
 * containers and attaches them to their tab pages. Shown then restores the saved window geometry,
 * resumes drawing, hides the splash and creates the starting project. Changes to window state,
 * size and location are written to SettingsHelper as they happen. Toolbox buttons start
 * drag-and-drop with a Dragging payload built from the button's Placeholder. A language change
 * re-runs localization across the form, program controls, speech and stage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GenIA.GFormControls;
using GenIA.Helpers;

namespace GenIA
{
    public partial class FrmMain : Form
    {
        private IContainer components;
        private TabControl TabCommands;
        private TabPage TabSeqLogic;
        private TabPage TabSeqGeometry;
        private TabPage TabSeqMedia;
        private Label LblSeqLogicFlowchart;
        private Label LblSeqLogicOutput;
        private Label LblSeqLogicInput;
        private Label LblSeqLogicWait;
        private Label LblSeqLogicGoto;
        private Label LblFlwDecide;
        private Label LblSeqGeometryLineSegment;
        private Label LblSeqGeometryLine;
        private Label LblSeqGeometryPoint;
        private Label LblSeqAvatarMove;
        private Label LblSeqAvatarRotate;
        private Label LblOprStringJoin;
        private TabControl TabOperands;
        private TabPage TabVariables;
        private TabPage TabFunctions;
        private Panel PnlToolBox;
        private TabControl TabOperators;
        private TabPage TabOprLogic;
        private TabPage TabOprRelational;
        private TabPage TabOprMath;
        private Label LblCommands;
        private Label LblOperators;
        private Label LblSeqLogicSet;
        private Label LblSeqAvatarVisible;
        private Label LblSeqAvatarPosition;
        private Label LblSeqAvatarPencil;
        private Label LblSeqAvatarCostume;
        private Label LblSeqAvatarInteract;
        private Label LblSeqAvatarClick;
        private Label LblFunNumbers;
        private Label LblFunTrigonometry;
        private Label LblSeqLogicRepeat;
        private SplitContainer SplFlowchartSideStage;
        private ToolStrip ToolStripMain;
        private ToolStripSplitButton StpBtnLanguage;
        private ToolStripButton StpBtnNewProject;
        private ToolStripButton StpBtnOpenProject;
        private ToolStripButton StpBtnCloseProject;
        private ToolStripButton StpBtnSaveProject;
        private ToolStripButton StpBtnProjectInfo;
        private ToolStripMenuItem StpBtnLanguagePTBR;
        private ToolStripMenuItem StpBtnLanguageENUS;
        private Label LblFunLinearFunction;
        private Label LblOperands;
        private ToolStripSplitButton StpBtnTools;
        private ToolStripMenuItem StpBtnToolsGeneralSettings;
        private ToolStripMenuItem StpBtnToolsAbout;
        private ToolStripButton StpBtnSaveProjectCopy;
        private Label LblSeqGeometryRectangle;
        private Label LblSeqGeometryEllipse;
        private TabPage TabAvatars;
        private TabPage TabObjects;
        private TabPage TabPencils;
        private TabPage TabFonts;
        private TabPage TabImages;
        private TabPage TabAudios;
        private Panel PnlContents;
        private TabPage TabSeqAvatar;
        private Label LblSeqObjectVisible;
        private Label LblSeqObjectPosition;
        private Label LblSeqObjectClick;
        private Label LblSeqMusic;
        private Label LblSeqSound;
        private ToolStripContainer ToolStripContainerMain;
        private Label LblSeqBackdrop;
        private ToolStripSplitButton StpBtnStageDocking;
        private ToolStripMenuItem StpBtnStageDockingEmbedded;
        private ToolStripMenuItem StpBtnStageDockingFullscreen;
        private Label LblFunRandomNumber;
        /// <summary>
        /// Toolbox buttons. When one of them raises BtnProgControl_MouseDown, its Placeholder is
        /// put into the drag payload.
        /// </summary>
        private GButtonLarge BtnSeqLogicFlowchart;
        private GButtonLarge BtnSeqLogicOutput;
        private GButtonLarge BtnSeqLogicInput;
        private GButtonLarge BtnSeqLogicWait;
        private GButtonLarge BtnSeqLogicGoto;
        private GButtonLarge BtnFlwDecide;
        private GButtonLarge BtnSeqGeometryLineSegment;
        private GButtonLarge BtnSeqGeometryLine;
        private GButtonLarge BtnSeqGeometryPoint;
        private GButtonLarge BtnSeqAvatarMove;
        private GButtonLarge BtnSeqAvatarRotate;
        /// <summary>
        /// The four logic operator buttons get their images again from OpnOperator in
        /// DoLocalization each time the language changes.
        /// </summary>
        private GButtonMedium BtnOprLogicNot;
        private GButtonMedium BtnOprLogicAnd;
        private GButtonMedium BtnOprLogicOr;
        private GButtonMedium BtnOprLogicXor;
        private GButtonMedium BtnOprMathPower;
        private GButtonMedium BtnOprMathRoot;
        private GButtonMedium BtnOprMathMultiply;
        private GButtonMedium BtnOprMathDivide;
        private GButtonMedium BtnOprMathAdd;
        private GButtonMedium BtnOprMathSubtract;
        private GButtonMedium BtnOprRelationalEquals;
        private GButtonMedium BtnOprRelationalDiff;
        private GButtonMedium BtnOprRelationalGreater;
        private GButtonMedium BtnOprRelationalLess;
        private GButtonLarge BtnOprStringJoin;
        private GButtonMedium BtnOprRelationalLessEqual;
        private GButtonMedium BtnOprRelationalGreaterEqual;
        private GButtonLarge BtnSeqLogicSet;
        private GButtonLarge BtnSeqAvatarVisible;
        private GButtonLarge BtnSeqAvatarPosition;
        private GButtonLarge BtnSeqAvatarPencil;
        private GButtonLarge BtnSeqAvatarCostume;
        private GButtonLarge BtnSeqAvatarInteract;
        private GButtonLarge BtnSeqAvatarClick;
        private GButtonLarge BtnFunNumbers;
        private GButtonLarge BtnFunTrigonometry;
        private GButtonLarge BtnSeqLogicRepeat;
        private GButtonLarge BtnFunLinearFunction;
        private GButtonLarge BtnSeqGeometryRectangle;
        private GButtonLarge BtnSeqGeometryEllipse;
        private GButtonMedium BtnOpnLiteral;
        private GButtonMedium BtnOpnColor;
        private GButtonMedium BtnOpnBoolean;
        private GButtonMedium BtnMirMedAudio;
        private GButtonMedium BtnMirMedImage;
        private GButtonLarge BtnSeqObjectVisible;
        private GButtonLarge BtnSeqObjectPosition;
        private GButtonLarge BtnSeqObjectClick;
        private GButtonLarge BtnSeqMusic;
        private GButtonLarge BtnSeqSound;
        private GButtonLarge BtnSeqBackdrop;
        private GButtonLarge BtnFunRandomNumber;

        /// <summary>
        /// Starts at Middle. Each double-click on the split moves Left to Middle, Middle to Right,
        /// and anything else to Left, so the first double-click gives Right.
        /// </summary>
        private SideSplitPositions _splFlowChartSideStageSplitPosition = SideSplitPositions.Middle;
        /// <summary>
        /// Holds the result of SuspendDrawing from Load until Shown. When it is non-null, Shown
        /// resumes drawing once and then clears it.
        /// </summary>
        private Form _suspendBetweenEvents;
        private readonly FrmStage _frmStage = new FrmStage();
        /// <summary>
        /// The containers below are created in Load. TabVariables_SizeChanged checks
        /// CtnSrcVariables for null before touching it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcActAvatars CtnSrcAvatars { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcActObjects CtnSrcObjects { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcFlowcharts CtnSrcFlowcharts { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcMedAudios CtnSrcMedAudios { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcMedImages CtnSrcMedImages { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcPencils CtnSrcPencils { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcFonts CtnSrcFonts { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerSrcVariables CtnSrcVariables { get; set; }
        /// <summary>
        /// DoLocalization calls MainStage.DoResize, so the stage must exist before SetLanguage
        /// runs. Load keeps that order.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stage MainStage { get; set; }
        /// <summary>
        /// Set to null when opening a project leaves the workspace closed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Project CurrentProject { get; set; }

        /// <summary>
        /// Only builds the controls. The stage, the containers and the starting project are created
        /// later, in Load and Shown.
        /// </summary>
        public FrmMain() => InitializeComponent();

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Only message 274 is inspected. Its wParam values 61488, 61728 and 61472 are
                // saved as Maximized, Normal and Minimized; any other wParam is ignored.
                case 274:
                {
                    switch (m.WParam.ToInt32())
                    {
                        case 61488: SettingsHelper.FrmMain_WindowState = FormWindowState.Maximized; break;
                        case 61728: SettingsHelper.FrmMain_WindowState = FormWindowState.Normal; break;
                        case 61472: SettingsHelper.FrmMain_WindowState = FormWindowState.Minimized; break;
                    }

                    break;
                }
            }

            // Every message still reaches the base handler, including 274, so the window acts on
            // it after the state has been saved.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Closes the two program-level forms if they exist, then ends the application's message
        /// loop.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.TheFrmGenie?.Close();
            Program.TheFrmSplash?.Close();

            Application.Exit();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs before the close check, so the current flowchart is stopped even when the close
            // is then refused.
            CtnSrcFlowcharts.CurrentFlowchart?.StopWork();

            // When the close is allowed, SetupBaseFolders runs with the flags (true, false, false)
            // and the form goes on closing. When it is refused, e.Cancel keeps the window open.
            if (Project.CloseIsAllowed())
            {
                Project.SetupBaseFolders(true, false, false);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Key down and key up both go through ManageKeypress, with true for down and false for
            // up. Its result decides whether the key counts as handled.
            e.Handled = ManageKeypress(e, true);
        }

        private void FrmMain_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = ManageKeypress(e, false);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // The window stays hidden while the rest of Load builds it.
            Hide();

            // Drawing stays suspended past the end of Load and is resumed in Shown. The whole
            // build and the geometry restore then happen without repaints.
            _suspendBetweenEvents = LayoutHelper.SuspendDrawing();
            MainStage = new Stage();
            MainStage.DoVisuals();
            // The stage is created and drawn first, then docked according to the saved embedded
            // setting.
            SetStageDocking(SettingsHelper.Stage_IsEmbedded);

            CtnSrcAvatars = new ContainerSrcActAvatars();
            CtnSrcObjects = new ContainerSrcActObjects();
            CtnSrcPencils = new ContainerSrcPencils();
            CtnSrcFonts = new ContainerSrcFonts();
            CtnSrcVariables = new ContainerSrcVariables();
            CtnSrcMedImages = new ContainerSrcMedImages();
            CtnSrcMedAudios = new ContainerSrcMedAudios();
            CtnSrcFlowcharts = new ContainerSrcFlowcharts();

            // Prepared before SetLanguage, because DoLocalization calls
            // SpeechHelper.UpdateCulture.
            SpeechHelper.Prepare();

            // Variables, avatars, objects, pencils, fonts, images and audios go onto their tab
            // pages. Flowcharts go into the left panel of the split.
            TabVariables.Controls.Add(CtnSrcVariables);
            SplFlowchartSideStage.Panel1.Controls.Add(CtnSrcFlowcharts);
            TabAvatars.Controls.Add(CtnSrcAvatars);
            TabObjects.Controls.Add(CtnSrcObjects);
            TabPencils.Controls.Add(CtnSrcPencils);
            TabFonts.Controls.Add(CtnSrcFonts);
            TabImages.Controls.Add(CtnSrcMedImages);
            TabAudios.Controls.Add(CtnSrcMedAudios);
            
            // DoLocalization runs this again through SetLanguage, after the localized texts are
            // applied.
            SetTabControlsVisuals();
            // With no argument, the saved General_Language is used.
            SetLanguage();

            // Keeps Load from returning until two seconds after Program.StartTime, pumping
            // messages meanwhile. If Load reaches here 1.2 s after start, it spins about 0.8 s; if
            // two seconds have already passed, the loop body never runs.
            while (DateTime.Now < Program.StartTime + TimeSpan.FromSeconds(2))
            {
                Application.DoEvents();
            }
        }

        private void FrmMain_LocationChanged(object sender, EventArgs e)
        {
            // The location is saved first, then the genie form is told to reposition itself.
            SettingsHelper.FrmMain_Location = Location;

            Program.TheFrmGenie.SetNewLocation();
        }

        private void FrmMain_Shown(object sender, EventArgs e)
        {
            // Saved geometry is applied while drawing is still suspended from Load.
            DoWindowVisuals();

            if (_suspendBetweenEvents != null)
            {
                LayoutHelper.ResumeDrawing();
                _suspendBetweenEvents = null;
            }

            Program.TheFrmSplash.Hide();
            Program.TheFrmStageBackdropChange = new FrmStageBackdropChange();
            // Created only after the splash is hidden and the backdrop-change form exists.
            // AppIsStarting is cleared last.
            CurrentProject = Project.CreateStarting();

            Focus();

            GeneralHelper.AppIsStarting = false;
        }

        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            // Size and state are saved on every resize, so the next start can restore them in
            // DoWindowVisuals.
            SettingsHelper.FrmMain_Size = Size;
            SettingsHelper.FrmMain_WindowState = WindowState;

            // The split fills the client area beside the tool strip container, with margins of 12
            // wide and 8 high. A 1280×800 client with a 300-wide container gives a 968×792 split
            // and a container height of 792.
            SplFlowchartSideStage.Size = new Size(ClientSize.Width - ToolStripContainerMain.Width - 12, ClientSize.Height - 8);
            ToolStripContainerMain.Height = ClientSize.Height - 8;
        }

        private void BtnProgControl_MouseDown(object sender, MouseEventArgs e)
        {
            // The sender must be a GButton, or the cast throws.
            var btnProgControl = (GButton)sender;
            // Marks the toolbox as the drag source and records where the button was grabbed,
            // e.Location in button coordinates, together with the button's Placeholder.
            var dragging = new Dragging(Dragging.SourceTypes.Toolbox, Point.Empty, e.Location, btnProgControl.Placeholder);

            // The drag cursor is built from the button image at the grab point. The OK cursor is
            // the same image, so the cursor does not change over valid targets.
            CursorsHelper.DragCursor = CursorsHelper.CreateCursorFromToolboxButton(btnProgControl, e.Location);
            CursorsHelper.DragCursorOK = CursorsHelper.DragCursor;

            // DoDragDrop does not return until the drop ends or is cancelled.
            btnProgControl.DoDragDrop(dragging, DragDropEffects.Move);
        }

        private void BtnProgControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Default drag cursors are turned off, so CursorsHelper.DragCursor shows for the whole
            // drag.
            e.UseDefaultCursors = false;
            Cursor.Current = CursorsHelper.DragCursor;
        }

        private void SplFlowchartSideStage_DoubleClick(object sender, EventArgs e)
        {
            switch (_splFlowChartSideStageSplitPosition)
            {
                case SideSplitPositions.Left:
                {
                    _splFlowChartSideStageSplitPosition = SideSplitPositions.Middle;
                    break;
                }
                case SideSplitPositions.Middle:
                {
                    _splFlowChartSideStageSplitPosition = SideSplitPositions.Right;
                    break;
                }
                default:
                {
                    _splFlowChartSideStageSplitPosition = SideSplitPositions.Left;
                    break;
                }
            }

            // Applies the new position to the split.
            SetSplFlowchartSideStagePosition();
        }

        private void StpBtnLanguage_ButtonClick(object sender, EventArgs e)
        {
            // The main face of the split button toggles languages: pt-BR switches to en-US, and
            // any other saved code switches to pt-BR.
            if (SettingsHelper.General_Language == "pt-BR")
            {
                StpBtnLanguageENUS_Click(StpBtnLanguage, new EventArgs());
            }
            else
            {
                StpBtnLanguagePTBR_Click(StpBtnLanguage, new EventArgs());
            }
        }

        private void StpBtnLanguagePTBR_Click(object sender, EventArgs e)
        {
            SetLanguage("pt-BR");
        }

        private void StpBtnLanguageENUS_Click(object sender, EventArgs e)
        {
            SetLanguage("en-US");
        }

        private void StpBtnNewProject_Click(object sender, EventArgs e)
        {
            // New, Open and Close all pass the same CloseIsAllowed gate. A refusal leaves the
            // project and status unchanged.
            if (!Project.CloseIsAllowed())
            {
                return;
            }

            // New closes the current project first, which clears CurrentProject, so the new one
            // is set afterwards.
            Project.New();
            CurrentProject = new Project();
        }

        private void StpBtnOpenProject_Click(object sender, EventArgs e)
        {
            if (!Project.CloseIsAllowed())
            {
                return;
            }

            // The previous project and status are kept so they can be restored if Open returns
            // null.
            var previousProject = CurrentProject;
            var previousStatus = Project.CurrentStatus;
            // The status must be Opening while Project.Open runs.
            Project.SetCurrentStatus(Project.Status.Opening);
            CurrentProject = Project.Open();

            // Opening refuses every other status, so a cancelled dialog (the previous project is
            // still open) or a refused file (the workspace is closed) sets it back here.
            if (CurrentProject == null)
            {
                // The workspace counts as closed when no flowcharts remain in
                // SrcFlowchart.SrcFlowcharts.
                bool isClosed = SrcFlowchart.SrcFlowcharts.Count == 0;
                CurrentProject = isClosed ? null : previousProject;
                Project.SetCurrentStatus(isClosed ? Project.Status.Closed : previousStatus, true);
                WorkspaceEnable(!isClosed);
            }

            if (CurrentProject != null)
            {
                var loadIsOk = false;

                // A project older than AppVersion is loaded only through the update path. A valid
                // update file name is needed and the controls must load. The version is then
                // raised, the project info in the temp folder is updated, and the result of saving
                // to that file becomes loadIsOk. If the file name is not valid, LoadProgControls
                // is skipped and loadIsOk stays false.
                if (CurrentProject.Version < GeneralHelper.AppVersion)
                {
                    var updatePathAndFileName = Project.GetAutomaticUpdatePathAndFileName();

                    if (GeneralHelper.IsValidString(updatePathAndFileName) && Project.LoadProgControls())
                    {
                        CurrentProject.Version = GeneralHelper.AppVersion;
                        Project.UpdateProjectInfoInTempFolder(CurrentProject);

                        loadIsOk = Project.Save(false, false, updatePathAndFileName);
                    }
                }
                else
                {
                    // A project at the current version or newer loads its controls directly.
                    loadIsOk = Project.LoadProgControls();
                }

                if (loadIsOk)
                {
                    // On success the start flowchart is selected and the status moves out of
                    // Opening to Open.
                    CtnSrcFlowcharts.SelectStart();
                    Project.SetCurrentStatus(Project.Status.Open);
                }
                else
                {
                    // Controls that could not be loaded leave the workspace closed, as a refused
                    // file does; Opening would refuse every later status.
                    CurrentProject = null;
                    Project.SetCurrentStatus(Project.Status.Closed, true);
                    WorkspaceEnable(false);
                }
            }
        }

        private void StpBtnCloseProject_Click(object sender, EventArgs e)
        {
            if (!Project.CloseIsAllowed())
            {
                return;
            }

            Project.Close();
        }

        private void StpBtnSaveProject_Click(object sender, EventArgs e)
        {
            // The program controls in the temp folder are refreshed before saving, so the save
            // uses the current controls.
            Project.UpdateProgControlsInTempFolder();
            Project.Save();
        }

        private void StpBtnSaveProjectCopy_Click(object sender, EventArgs e)
        {
            Project.UpdateProgControlsInTempFolder();
            // Same order as Save, with true passed to Save for the copy.
            Project.Save(true);
        }

        private void StpBtnProjectInfo_Click(object sender, EventArgs e)
        {
            // Modal and owned by this form; the using declaration disposes it when the handler
            // ends. Only an OK result calls SetEditing(false).
            using var frmProjectInfo = new FrmProjectInfo();

            if (frmProjectInfo.ShowDialog(this) == DialogResult.OK)
            {
                Project.SetEditing(false);
            }
        }

        private void StpBtnStageDocking_ButtonClick(object sender, EventArgs e)
        {
            // The button face inverts the saved setting; the two menu items set it explicitly. In
            // each case the setting is saved before the stage is docked.
            SettingsHelper.Stage_IsEmbedded = !SettingsHelper.Stage_IsEmbedded;
            SetStageDocking(SettingsHelper.Stage_IsEmbedded);
        }

        private void StpBtnStageDockingEmbedded_Click(object sender, EventArgs e)
        {
            SettingsHelper.Stage_IsEmbedded = true;
            SetStageDocking(SettingsHelper.Stage_IsEmbedded);
        }

        private void StpBtnStageDockingFullscreen_Click(object sender, EventArgs e)
        {
            SettingsHelper.Stage_IsEmbedded = false;
            SetStageDocking(SettingsHelper.Stage_IsEmbedded);
        }

        private void StpBtnGeneralSettings_Click(object sender, EventArgs e)
        {
            // Places the settings form under the Tools menu item. x is the tool strip's screen X
            // plus the widths of the items before StpBtnTools. y is its screen Y plus its height,
            // plus the heights of the drop-down items above General settings.
            var locationToolStripMain = ToolStripMain.PointToScreen(Point.Empty);
            var x = 0;
            var y = 0;
            using var frmGeneralSettings = new FrmGeneralSettings();

            foreach (ToolStripItem btnControl in ToolStripMain.Items)
            {
                if (btnControl == StpBtnTools)
                {
                    break;
                }

                x += btnControl.Width;
            }

            x += locationToolStripMain.X;

            // With the strip at screen (0, 30), 25 high, and General settings as the first
            // drop-down item, y comes out as 55.
            foreach (ToolStripMenuItem btnControl in StpBtnTools.DropDownItems)
            {
                if (btnControl == StpBtnToolsGeneralSettings)
                {
                    break;
                }

                y += btnControl.Height;
            }

            y += locationToolStripMain.Y + ToolStripMain.Height;
            frmGeneralSettings.Location = new Point(x, y);

            frmGeneralSettings.ShowDialog();
        }

        private void StpBtnAbout_Click(object sender, EventArgs e)
        {
            using var frmAbout = new FrmAbout();
            frmAbout.ShowDialog(this);
        }

        private void PnlToolBox_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the bottom of TabOperands 4 pixels above the panel's client bottom. A client
            // height of 700 with Top at 400 gives 296.
            TabOperands.Height = PnlToolBox.ClientSize.Height - TabOperands.Top - 4;
        }

        private void TabVariables_SizeChanged(object sender, EventArgs e)
        {
            // Skipped while CtnSrcVariables is still null. Otherwise the container takes the tab's
            // full width and the height from its Top down to the tab's bottom.
            if (CtnSrcVariables != null)
            {
                CtnSrcVariables.Width = TabVariables.ClientSize.Width;
                CtnSrcVariables.Height = TabVariables.ClientSize.Height - CtnSrcVariables.Top;
            }
        }

        private void DoLocalization()
        {
            var suspendChanges = LayoutHelper.SuspendDrawing();
            // Texts are looked up under the form's type name.
            LocalizationHelper.Localize(typeof(FrmMain).Name, this);

            SetTabControlsVisuals();

            // These button images are not covered by Localize; they are taken again from FlwDecide
            // and OpnOperator for the current language.
            BtnFlwDecide.Image = FlwDecide.GetLocalizedPicControlImage();
            BtnOprLogicNot.Image = OpnOperator.GetLocalizedPicControlImage(OprLogicNot.Placeholder);
            BtnOprLogicAnd.Image = OpnOperator.GetLocalizedPicControlImage(OprLogicAnd.Placeholder);
            BtnOprLogicOr.Image = OpnOperator.GetLocalizedPicControlImage(OprLogicOr.Placeholder);
            BtnOprLogicXor.Image = OpnOperator.GetLocalizedPicControlImage(OprLogicXor.Placeholder);

            ProgControl.LocalizeAll();
            SpeechHelper.UpdateCulture();

            // The stage is resized after program controls and speech are localized, then the
            // project name is shown again.
            MainStage.DoResize();
            ShowProjectInUse();

            // ResumeDrawing is called only when SuspendDrawing returned a form, the same check
            // used in Shown and DoProjectStatusVisuals.
            if (suspendChanges != null)
            {
                LayoutHelper.ResumeDrawing();
            }
        }

        public void DoProjectStatusVisuals()
        {
            var suspendChanges = LayoutHelper.SuspendDrawing();

            // Every project button is enabled first, then the status turns some off. New disables
            // save and save copy; Open and Saved disable save; Closed disables close, save, save
            // copy and info. Any other status, such as Opening, leaves all six enabled.
            StpBtnNewProject.Enabled = true;
            StpBtnOpenProject.Enabled = true;
            StpBtnCloseProject.Enabled = true;
            StpBtnSaveProject.Enabled = true;
            StpBtnSaveProjectCopy.Enabled = true;
            StpBtnProjectInfo.Enabled = true;

            switch (Project.CurrentStatus)
            {
                case Project.Status.New:
                {
                    StpBtnSaveProject.Enabled = false;
                    StpBtnSaveProjectCopy.Enabled = false;

                    break;
                }
                case Project.Status.Open:
                {
                    StpBtnSaveProject.Enabled = false;

                    break;
                }
                case Project.Status.Closed:
                {
                    StpBtnCloseProject.Enabled = false;
                    StpBtnSaveProject.Enabled = false;
                    StpBtnSaveProjectCopy.Enabled = false;
                    StpBtnProjectInfo.Enabled = false;

                    break;
                }
                case Project.Status.Saved:
                {
                    StpBtnSaveProject.Enabled = false;

                    break;
                }
            }

            if (suspendChanges != null)
            {
                LayoutHelper.ResumeDrawing();
            }

            // Called after drawing resumes, so the project name is shown with the final button
            // states.
            ShowProjectInUse();
        }

        private void DoWindowVisuals()
        {
            // On the very first run the window starts maximized, and the flag is cleared so this
            // happens once.
            if (SettingsHelper.FrmMain_IsFirstTime)
            {
                SettingsHelper.FrmMain_WindowState = FormWindowState.Maximized;
                SettingsHelper.FrmMain_IsFirstTime = false;
            }

            // A saved minimized state is restored as normal, so the window never opens minimized.
            if (SettingsHelper.FrmMain_WindowState == FormWindowState.Minimized)
            {
                SettingsHelper.FrmMain_WindowState = FormWindowState.Normal;
            }

            if (SettingsHelper.FrmMain_WindowState == FormWindowState.Normal)
            {
                // The default size is used only when both width and height are below half of it.
                // With a default of 1280×720, a saved 600×300 is replaced, but 600×500 is kept.
                if (SettingsHelper.FrmMain_Size.Width < SettingsHelper.DEFAULT_NORMAL_WINDOWS_SIZE.Width / 2 && SettingsHelper.FrmMain_Size.Height < SettingsHelper.DEFAULT_NORMAL_WINDOWS_SIZE.Height / 2)
                {
                    SettingsHelper.FrmMain_Size = SettingsHelper.DEFAULT_NORMAL_WINDOWS_SIZE;
                }

                Size = SettingsHelper.FrmMain_Size;

                // With one screen, a saved location past its bounds is moved so the window, at the
                // size just applied, is centred on that screen.
                if (Screen.AllScreens.Length == 1 && (SettingsHelper.FrmMain_Location.X > Screen.PrimaryScreen.Bounds.Width || SettingsHelper.FrmMain_Location.Y > Screen.PrimaryScreen.Bounds.Height))
                {
                    SettingsHelper.FrmMain_Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - Height / 2);
                }

                // A negative X or Y resets both coordinates to 0.
                if (SettingsHelper.FrmMain_Location.X < 0 || SettingsHelper.FrmMain_Location.Y < 0)
                {
                    SettingsHelper.FrmMain_Location = new Point(0, 0);
                }

                Location = SettingsHelper.FrmMain_Location;
            }

            // WindowState is assigned only when it differs from the saved state.
            if (WindowState != SettingsHelper.FrmMain_WindowState)
            {
                WindowState = SettingsHelper.FrmMain_WindowState;
            }
        }

        public void ResetTabs()
        {
            // Selects the first page of each of the three toolbox tab controls.
            TabCommands.SelectTab(0);
            TabOperators.SelectTab(0);
            TabOperands.SelectTab(0);
        }

        public void SetLanguage(string languageCode = null)
        {
            // With no code, the saved General_Language is used.
            if (languageCode == null)
            {
                languageCode = SettingsHelper.General_Language;
            }

            // Only pt-BR and en-US change the button image. Any other code keeps the current image
            // but is still set as the language and localized.
            switch (languageCode)
            {
                case "pt-BR":
                {
                    StpBtnLanguage.Image = StpBtnLanguagePTBR.Image;

                    break;
                }
                case "en-US":
                {
                    StpBtnLanguage.Image = StpBtnLanguageENUS.Image;

                    break;
                }
            }

            LocalizationHelper.SetCurrentLanguage(languageCode);
            DoLocalization();
        }
    }
}
