namespace GenIA
{
   partial class FrmMLAddContext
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
         BtnCancel = new Button();
         BtnOK = new Button();
         TxtFriendlyName = new TextBox();
         LblFriendlyName = new Label();
         SuspendLayout();
         // 
         // BtnCancel
         // 
         BtnCancel.BackgroundImage = Icons.SmallIcons.DialogCancel;
         BtnCancel.BackgroundImageLayout = ImageLayout.Center;
         BtnCancel.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
         BtnCancel.FlatStyle = FlatStyle.Flat;
         BtnCancel.ForeColor = SystemColors.ButtonFace;
         BtnCancel.Location = new Point(300, 36);
         BtnCancel.Name = "BtnCancel";
         BtnCancel.Size = new Size(24, 24);
         BtnCancel.TabIndex = 7;
         BtnCancel.UseVisualStyleBackColor = true;
         BtnCancel.Click += BtnCancel_Click;
         // 
         // BtnOK
         // 
         BtnOK.BackgroundImage = Icons.SmallIcons.DialogOK;
         BtnOK.BackgroundImageLayout = ImageLayout.Center;
         BtnOK.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
         BtnOK.FlatStyle = FlatStyle.Flat;
         BtnOK.ForeColor = SystemColors.ButtonFace;
         BtnOK.Location = new Point(328, 36);
         BtnOK.Name = "BtnOK";
         BtnOK.Size = new Size(24, 24);
         BtnOK.TabIndex = 9;
         BtnOK.UseVisualStyleBackColor = true;
         BtnOK.Click += BtnOK_Click;
         // 
         // TxtFriendlyName
         // 
         TxtFriendlyName.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
         TxtFriendlyName.Location = new Point(59, 7);
         TxtFriendlyName.Name = "TxtFriendlyName";
         TxtFriendlyName.Size = new Size(293, 25);
         TxtFriendlyName.TabIndex = 5;
         // 
         // LblFriendlyName
         // 
         LblFriendlyName.AutoSize = true;
         LblFriendlyName.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
         LblFriendlyName.Location = new Point(7, 10);
         LblFriendlyName.Name = "LblFriendlyName";
         LblFriendlyName.Size = new Size(46, 17);
         LblFriendlyName.TabIndex = 8;
         LblFriendlyName.Text = "Name:";
         // 
         // FrmMLAddContext
         // 
         AutoScaleDimensions = new SizeF(7F, 15F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new Size(358, 68);
         ControlBox = false;
         Controls.Add(BtnCancel);
         Controls.Add(BtnOK);
         Controls.Add(TxtFriendlyName);
         Controls.Add(LblFriendlyName);
         FormBorderStyle = FormBorderStyle.FixedSingle;
         Name = "FrmMLAddContext";
         StartPosition = FormStartPosition.Manual;
         Text = "AI context creation";
         ResumeLayout(false);
         PerformLayout();
      }

      #endregion

      private Button BtnCancel;
      private Button BtnOK;
      private TextBox TxtFriendlyName;
      private Label LblFriendlyName;
   }
}
