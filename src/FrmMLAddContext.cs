using System.ComponentModel;
using GenIA.Helpers;
using GenIA.Localization;
using GenIA.ML;

namespace GenIA
{
   public partial class FrmMLAddContext : Form
   {
      #region P R O P E R T I E S

      /// <summary>
      /// Hidden stops the designer from writing this runtime value into InitializeComponent.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string NewFriendlyName { get; set; }

      #endregion

      #region C O N S T R U C T O R

      /**
       * Class constructor.
       */
      public FrmMLAddContext()
      {
         InitializeComponent();

         Text = LabelStrings.FrmMLAddContext_Title;

         // Localization
         LocalizationHelper.Localize(Name, this);

         // Sets the client size to the minimum size that displays all controls
         ClientSize = GeneralHelper.GetControlsBounds(this, true, 10);
      }

      #endregion

      #region U S E R   I N T E R F A C E   E V E N T S

      /**
       * Event triggered when the "OK" button is clicked.
       */
      private void BtnOK_Click(object sender, EventArgs e)
      {
         // Initialize search property
         NewFriendlyName = null;

         // Trim text
         TxtFriendlyName.Text = TxtFriendlyName.Text.Trim();

         // Check for name duplicity
         if (LearningObjectContext.Exists(TxtFriendlyName.Text))
         {
            GeneralHelper.AlertMessage(MessageStrings.MLContext_FriendlyName_Duplicate);

            // None keeps the dialog open so the name can be corrected (the buttons carry no
            // DialogResult: Mono closes a modal form as soon as one is applied).
            DialogResult = DialogResult.None;

            return;
         }

         // Check for valid string
         if (!GeneralHelper.IsValidString(TxtFriendlyName.Text))
         {
            GeneralHelper.AlertMessage(MessageStrings.MLContext_FriendlyName_Invalid);

            DialogResult = DialogResult.None;

            return;
         }

         // Reached only after both checks pass; on any failure NewFriendlyName stays null because
         // it was reset at the start.
         NewFriendlyName = TxtFriendlyName.Text;
         DialogResult = DialogResult.OK;
      }

      /**
       * Event triggered when the "Cancel" button is clicked.
       */
      private void BtnCancel_Click(object sender, EventArgs e)
      {
         // Prompts the user for confirmation. 
         if (FrmGenie.Show(MessageStrings.Dialog_DiscardChangesQuestion,
                           FrmGenie.DialogButtons.YesNo,
                           FrmGenie.DialogIcons.Exclamation) == DialogResult.No)
         {
            // Answering No keeps the dialog open; Yes closes it.
            DialogResult = DialogResult.None;
         }
         else
         {
            DialogResult = DialogResult.Cancel;
         }
      }

      #endregion
   }
}
