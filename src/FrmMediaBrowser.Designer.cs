namespace GenIA
{
   partial class FrmMediaBrowser
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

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

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         FlwMiniatures = new FlowLayoutPanel();
         ToolStripOKCancel = new ToolStrip();
         toolStripSeparator1 = new ToolStripSeparator();
         StpBtnCancel = new ToolStripButton();
         StpBtnOK = new ToolStripButton();
         toolStripSeparator2 = new ToolStripSeparator();
         ToolStripOKCancel.SuspendLayout();
         SuspendLayout();
         // 
         // FlwMiniatures
         // 
         FlwMiniatures.Dock = DockStyle.Fill;
         FlwMiniatures.Location = new Point(0, 0);
         FlwMiniatures.Name = "FlwMiniatures";
         FlwMiniatures.Size = new Size(555, 460);
         FlwMiniatures.TabIndex = 0;
         // 
         // ToolStripOKCancel
         // 
         ToolStripOKCancel.GripStyle = ToolStripGripStyle.Hidden;
         ToolStripOKCancel.ImageScalingSize = new Size(20, 20);
         ToolStripOKCancel.Items.AddRange(new ToolStripItem[] { toolStripSeparator1, StpBtnCancel, StpBtnOK, toolStripSeparator2 });
         ToolStripOKCancel.Location = new Point(0, 0);
         ToolStripOKCancel.Name = "ToolStripOKCancel";
         ToolStripOKCancel.RightToLeft = RightToLeft.Yes;
         ToolStripOKCancel.Size = new Size(865, 31);
         ToolStripOKCancel.TabIndex = 0;
         // 
         // toolStripSeparator1
         // 
         toolStripSeparator1.Name = "toolStripSeparator1";
         toolStripSeparator1.Size = new Size(6, 31);
         // 
         // StpBtnCancel
         // 
         StpBtnCancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
         StpBtnCancel.Image = Icons.MediumIcons.DialogCancel;
         StpBtnCancel.ImageTransparentColor = Color.Magenta;
         StpBtnCancel.Name = "StpBtnCancel";
         StpBtnCancel.Size = new Size(24, 28);
         StpBtnCancel.Click += StpBtnCancel_Click;
         // 
         // StpBtnOK
         // 
         StpBtnOK.DisplayStyle = ToolStripItemDisplayStyle.Image;
         StpBtnOK.Image = Icons.MediumIcons.DialogOK;
         StpBtnOK.ImageTransparentColor = Color.Magenta;
         StpBtnOK.Name = "StpBtnOK";
         StpBtnOK.Padding = new Padding(2);
         StpBtnOK.Size = new Size(28, 28);
         StpBtnOK.Click += StpBtnOK_Click;
         // 
         // toolStripSeparator2
         // 
         toolStripSeparator2.Name = "toolStripSeparator2";
         toolStripSeparator2.Size = new Size(6, 31);
         // 
         // FrmMediaBrowser
         // 
         AutoScaleDimensions = new SizeF(7F, 15F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new Size(865, 495);
         ControlBox = false;
         Controls.Add(FlwMiniatures);
         Controls.Add(ToolStripOKCancel);
         Name = "FrmMediaBrowser";
         StartPosition = FormStartPosition.CenterParent;
         Text = "FrmMedias";
         FormClosing += FrmMediaBrowser_FormClosing;
         ToolStripOKCancel.ResumeLayout(false);
         ToolStripOKCancel.PerformLayout();
         ResumeLayout(false);
         PerformLayout();
      }

      #endregion

      private FlowLayoutPanel FlwMiniatures;
      private ToolStrip ToolStripOKCancel;
      private ToolStripButton StpBtnOK;
      private ToolStripButton StpBtnCancel;
      private ToolStripSeparator toolStripSeparator1;
      private ToolStripSeparator toolStripSeparator2;
   }
}
