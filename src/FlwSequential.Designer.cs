namespace GenIA
{
    partial class FlwSequential
    {
        protected GenIA.GFormControls.GButtonSmall BtnRun;
        protected GenIA.GFormControls.GButtonSmall BtnNextFlow;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            BtnRun = new GenIA.GFormControls.GButtonSmall();
            BtnNextFlow = new GenIA.GFormControls.GButtonSmall();
            ((System.ComponentModel.ISupportInitialize)PicControl).BeginInit();
            SuspendLayout();
            // 
            // BtnRun
            // 
            BtnRun.Location = new System.Drawing.Point(3, 47);
            BtnRun.Name = "BtnRun";
            BtnRun.MouseClick += BtnRun_MouseClick;
            // 
            // BtnNextFlow
            // 
            BtnNextFlow.Location = new System.Drawing.Point(38, 47);
            BtnNextFlow.Name = "BtnNextFlow";
            BtnNextFlow.MouseClick += BtnNextFlow_MouseClick;
            // 
            // FlwSequential
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(BtnRun);
            Controls.Add(BtnNextFlow);
            Name = "FlwSequential";
            Size = new System.Drawing.Size(98, 72);
            Controls.SetChildIndex(BtnNextFlow, 0);
            Controls.SetChildIndex(BtnRun, 0);
            Controls.SetChildIndex(BtnStop, 0);
            Controls.SetChildIndex(BtnMark, 0);
            Controls.SetChildIndex(BtnExpandCollapse, 0);
            Controls.SetChildIndex(BtnAlert, 0);
            Controls.SetChildIndex(BtnDelete, 0);
            Controls.SetChildIndex(PicControl, 0);
            ((System.ComponentModel.ISupportInitialize)PicControl).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
