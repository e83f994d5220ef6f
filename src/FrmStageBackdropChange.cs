/*
 * Hosts an editable SeqBackdrop block in a small fixed dialog that is hidden and reused rather
 * than closed. Each time the dialog becomes visible, it moves up if its bottom lies below the main
 * form's screen height. If no block is attached it builds one, then reparents the block into its
 * panel in edit mode. When the user closes the dialog, DrawTheSeqBackdrop runs the block against
 * the main form's stage and repaints it. Callers use AttachTheSeqBackdrop, CreateTheSeqBackdrop or
 * DestroyTheSeqBackdrop to supply, build or drop the block shown next time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GenIA.GFormControls;
using GenIA.Localization;

namespace GenIA
{
    public class FrmStageBackdropChange : Form
    {
        /// <summary>
        /// Null until attached or created; DestroyTheSeqBackdrop only drops the reference, so the
        /// next show builds a new default block.
        /// </summary>
        private SeqBackdrop _theSeqBackdrop;
        private System.ComponentModel.IContainer components;
        private GPanelSeqBackdrop PnlSeqBackdrop;

        public FrmStageBackdropChange()
        {
            InitializeComponent();

            Text = LabelStrings.FrmStageBackdropChange_Title;
        }

        private void FrmStageBackdropChange_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user is cancelled, so the dialog is only hidden and reused. The block is
            // run onto the main stage and taken off the panel first. Its owner closing, the
            // application exiting or Windows shutting down close it.
            if (e.CloseReason != CloseReason.UserClosing)
                return;

            e.Cancel = true;

            DrawTheSeqBackdrop();

            // DrawTheSeqBackdrop is async void, so the block's run may still be going on when it
            // is detached here and the dialog hidden.
            _theSeqBackdrop.Parent = null;
            Hide();
        }

        private void FrmStageBackdropChange_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;

            // With a screen height of 1080 and a 200-high dialog whose Bottom is 1150, Top becomes
            // 880.
            var isVerticalBoundaryOutside = Screen.FromControl(Program.TheFrmMain).Bounds.Height < Bottom;
            if (isVerticalBoundaryOutside)
            {
                Top = Screen.FromControl(Program.TheFrmMain).Bounds.Height - Height;
            }

            if (_theSeqBackdrop == null)
            {
                CreateTheSeqBackdrop();
            }

            // The block is parented into the panel before it is shown and brought to front, so it
            // appears inside the dialog and above other panel content.
            _theSeqBackdrop.Parent = PnlSeqBackdrop;
            _theSeqBackdrop.DoEditMode(ProgControl.EditModes.Edit);
            _theSeqBackdrop.IsConnected = true;
            _theSeqBackdrop.Show();
            _theSeqBackdrop.BringToFront();
            _theSeqBackdrop.MakeOperandsVisible();

            _theSeqBackdrop.UpdateMirMedImage();
        }

        public void AttachTheSeqBackdrop(SeqBackdrop seqBackdrop)
        {
            _theSeqBackdrop = seqBackdrop;
        }

        public void CreateTheSeqBackdrop()
        {
            _theSeqBackdrop = new SeqBackdrop("TheSeqBackdrop", 1, Point.Empty, null, ProgControl.EditModes.Edit, false, true, null, null, false, true, true, false, false, true);
            _theSeqBackdrop.DoVisuals(true);
            _theSeqBackdrop.DoVisualsPost(true);
            _theSeqBackdrop.CreateDefaultOperands();
        }

        public void DestroyTheSeqBackdrop()
        {
            _theSeqBackdrop = null;
        }

        public async void DrawTheSeqBackdrop()
        {
            // With no block there is nothing to run, and the stage is not repainted.
            if (_theSeqBackdrop == null) { return; }
            await _theSeqBackdrop.Run(Program.TheFrmMain.MainStage);
            // The repaint waits for Run to finish, so the stage shows the block's result.
            Program.TheFrmMain.MainStage.ForcePaint();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PnlSeqBackdrop = new GenIA.GFormControls.GPanelSeqBackdrop();
            this.SuspendLayout();
            // 
            // PnlSeqBackdrop
            // 
            this.PnlSeqBackdrop.EditMode = ProgControl.EditModes.View;
            this.PnlSeqBackdrop.Location = new System.Drawing.Point(3, 3);
            this.PnlSeqBackdrop.Name = "PnlSeqBackdrop";
            this.PnlSeqBackdrop.Size = new System.Drawing.Size(40, 40);
            this.PnlSeqBackdrop.TabIndex = 3;
            this.PnlSeqBackdrop.UnscaledSize = new System.Drawing.Size(0, 0);
            // 
            // FrmStageBackdropChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 88);
            this.Controls.Add(this.PnlSeqBackdrop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmStageBackdropChange";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmStageBackdropChange";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmStageBackdropChange_FormClosing);
            // Shown is raised only the first time a form is shown; the dialog is hidden and shown
            // again, and must take the block back each time.
            this.VisibleChanged += new System.EventHandler(this.FrmStageBackdropChange_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
