using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Localization;
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace GenIA {
    public partial class FrmMain : Form {
        #region Methods

        /// <summary>
        /// Place the Stage into/out of the interface.
        /// </summary>
        /// <param name="embedded">Whether to use embedded mode or not</param>
        public void SetStageDocking(bool embedded) {
            // Update UI
            StpBtnStageDocking.Image = (embedded)
                ? StpBtnStageDockingEmbedded.Image
                : StpBtnStageDockingFullscreen.Image;
            // Stop immediately if any running flowcharts to avoid lag while switching
            CtnSrcFlowcharts?.ResetRunningButtons(false);
            // Lets the flowchart button reset process before drawing is suspended, so no run keeps
            // going during the switch.
            Application.DoEvents();
            // Drawing is resumed only if this returned a form, so suspend and resume stay paired.
            Form suspendedForm = LayoutHelper.SuspendDrawing(null);

            if (embedded) {
                _frmStage.Hide();
                // Panel2 must hold only the stage; it is cleared before the stage is added back.
                SplFlowchartSideStage.Panel2.Controls.Clear();
                SplFlowchartSideStage.Panel2.Controls.Add(MainStage);
                SetSplFlowchartSideStagePosition();
            } else {
                SplFlowchartSideStage.Panel2.Controls.Clear();
                // A splitter distance equal to the full width collapses the stage panel, so the
                // flowcharts take the whole width.
                SplFlowchartSideStage.SplitterDistance = SplFlowchartSideStage.Width;
                _frmStage.SetCurrentStage(MainStage);
                _frmStage.Show();
            }

            // The setting is saved only after the move has finished.
            SettingsHelper.Stage_IsEmbedded = embedded;

            if (suspendedForm != null)
                LayoutHelper.ResumeDrawing(null);
        }

        private void SetSplFlowchartSideStagePosition() {
            switch (_splFlowChartSideStageSplitPosition) {
                case SideSplitPositions.Left:
                    // With a width of 1003 this gives 200; Middle gives 501.
                    SplFlowchartSideStage.SplitterDistance = SplFlowchartSideStage.Width / 5;
                    break;

                case SideSplitPositions.Middle:
                    SplFlowchartSideStage.SplitterDistance = SplFlowchartSideStage.Width / 2;
                    break;

                case SideSplitPositions.Right:
                    // Division runs before multiplication, so a width of 1003 gives 200 * 4 = 800,
                    // not 802.
                    SplFlowchartSideStage.SplitterDistance = SplFlowchartSideStage.Width / 5 * 4;
                    break;
            }
        }

        /// <summary>
        /// Get the stage's location on the screen.
        /// </summary>
        public Point GetStageLocation() {
            return SplFlowchartSideStage.Panel2.PointToScreen(Point.Empty);
        }

        /// <summary>
        /// Get the stage's size in pixels (not zoomed size).
        /// </summary>
        public Size GetStageSize() {
            return SplFlowchartSideStage.Panel2.ClientSize;
        }

        /// <summary>
        /// Returns true when the current flowchart consumes the key. The stage always receives the
        /// key, whatever the flowchart returns.
        /// </summary>
        private bool ManageKeypress(KeyEventArgs keyEventArgs, bool pressed) {
            Keys keyPressed = keyEventArgs.KeyCode;

            // Convert Alt to Menu if alone
            if (keyPressed == Keys.Menu) {
                keyPressed = Keys.Alt;
                // Counts as pressed only when Alt is the sole modifier. With Ctrl or Shift also
                // held, it is reported as released.
                pressed = keyEventArgs.Modifiers == Keys.Alt;
            }

            // Short-circuits to false when no flowchart is open.
            bool preventDefault = ((CtnSrcFlowcharts.CurrentFlowchart != null) && CtnSrcFlowcharts.CurrentFlowchart.ManageKeypress(keyPressed, pressed));
            MainStage.ManageKeypress(keyPressed, pressed);

            return preventDefault;
        }

        private void SetTabControlsVisuals() {
            foreach (TabPage tabPage in TabCommands.TabPages) {
                for (int i = 0; i < tabPage.Controls.Count; i++) {
                    tabPage.BackColor = ProgControl.UnselectedFlowControlBackColor;
                    GButton gButton = tabPage.Controls[i] as GButton;

                    if (gButton != null) {
                        gButton.Placeholder = ProgControl.CreateInstance(gButton);
                        gButton.Cursor = CursorsHelper.GrabCursor;
                        gButton.FlatAppearance.MouseOverBackColor = ProgControl.HoverFlowControlColor;

                        TooltipHelper.SetToolTip(gButton, gButton.Placeholder.ToolTip);
                        // A label named "Lbl" plus the button name after its first three
                        // characters must exist on the same page. The indexer returns null
                        // otherwise, and setting Text throws.
                        tabPage.Controls["Lbl" + gButton.Name[3..]].Text = gButton.Placeholder.Label; // Uses LIA system of placing the exact same string "GBtn[description, etc.]" in the name field as the label text initially and then replacing it runtime to make sure it has the right name for the particular language
                    }
                }
            }

            // Operator buttons have no paired label, so only the tooltip is set.
            foreach (TabPage tabPage in TabOperators.TabPages) {
                for (int i = 0; i < tabPage.Controls.Count; i++) {
                    tabPage.BackColor = ProgControl.UnselectedOperatorControlBackColor;
                    GButton gButton = tabPage.Controls[i] as GButton;

                    if (gButton != null) {
                        gButton.Placeholder = ProgControl.CreateInstance(gButton);
                        gButton.Cursor = CursorsHelper.GrabCursor;
                        gButton.FlatAppearance.MouseOverBackColor = ProgControl.HoverOperatorControlColor;

                        TooltipHelper.SetToolTip(gButton, gButton.Placeholder.ToolTip);
                    }
                }
            }

            foreach (Control control in PnlContents.Controls) {
                GButton gButton = control as GButton;
                if (gButton != null) {
                    gButton.Placeholder = ProgControl.CreateInstance(gButton);
                    gButton.Cursor = CursorsHelper.GrabCursor;
                    gButton.FlatAppearance.MouseOverBackColor = ProgControl.HoverValueControlColor;

                    TooltipHelper.SetToolTip(gButton, gButton.Placeholder.ToolTip);
                }
            }

            // Only the second operands page holds function buttons that get this styling.
            TabPage functionsPage = TabOperands.TabPages[1];
            functionsPage.BackColor = ProgControl.UnselectedFunctionControlBackColor;
            foreach (Control control in functionsPage.Controls) {
                GButton gButton = control as GButton;
                if (gButton != null) {
                    gButton.Placeholder = ProgControl.CreateInstance(gButton);
                    gButton.Cursor = CursorsHelper.GrabCursor;
                    gButton.FlatAppearance.MouseOverBackColor = ProgControl.HoverFunctionControlColor;

                    TooltipHelper.SetToolTip(gButton, gButton.Placeholder.ToolTip);
                    functionsPage.Controls["Lbl" + gButton.Name[3..]].Text = gButton.Placeholder.Label; // Uses LIA system of placing the exact same string "GBtn[description, etc.]" in the name field as the label text initially and then replacing it runtime to make sure it has the right name for the particular language
                }
            }
        }

        private void ShowProjectInUse() {
            string projectTitle = LabelStrings.Project_Unsaved;

            // With no project loaded, Null and Closed show no title. Every other status shows the
            // unsaved label.
            if (Program.TheFrmMain.CurrentProject == null) {
                switch (Project.CurrentStatus) {
                    case Project.Status.None:
                    case Project.Status.Closed:
                        projectTitle = string.Empty;
                        break;
                }
            } else if (Program.TheFrmMain.CurrentProject.Title.IsValidString())
                projectTitle = Program.TheFrmMain.CurrentProject.Title;

            // For example, "GenIA [Demo]", or just "GenIA" when the title is empty.
            Text = $"GenIA{(projectTitle == string.Empty ? string.Empty : " [" + projectTitle + "]")}";
            // The asterisk marks unsaved edits.
            if (Project.CurrentStatus == Project.Status.Editing) Text += "*";
        }

        public void WorkspaceEnable(bool enable) {
            // The chained assignment gives every workspace panel the same enabled state.
            PnlToolBox.Enabled =
            CtnSrcVariables.Enabled =
            SplFlowchartSideStage.Enabled =
            CtnSrcFlowcharts.Enabled =
            CtnSrcAvatars.Enabled =
            CtnSrcObjects.Enabled =
            CtnSrcPencils.Enabled =
            CtnSrcFonts.Enabled = enable;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing
        ) {
            if (disposing && components != null) {
                components.Dispose();
            }
            // The stage window belongs to this main window and goes with it.
            if (disposing)
                _frmStage.Dispose();
            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
