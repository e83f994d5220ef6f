using GenIA.Helpers;
using GenIA.Localization;
using GenIA.Properties;

namespace GenIA
{
   public partial class FrmMediaBrowser : Form
   {
      // ================================  P U B L I C   *   P R O P E R T I E S  =================================

      /**
       * Media selected for output (by default the media is image)
       **/
      public SrcMedia SelectedSrcMedia = null;

      // =================================  P R I V A T E   *   F I E L D S  ==================================

      /**
       * Field that stores the type of media that will be shown for selection
       **/
      private readonly SrcMedia.MediaTypes MediaType;

      /**
       * Field used as a flag to indicate if a sample has been selected
       **/
      bool ConfirmSelection;

      // ========================================  C O N S T R U C T O R  ======================================

      /**
       * Class constructor.
       **/
      public FrmMediaBrowser(SrcMedia.MediaTypes mediaType)
      {
         InitializeComponent();

         // Media types other than Audio and Image get an empty window title.
         Text = mediaType switch
         {
            SrcMedia.MediaTypes.Audio => LabelStrings.Audio_Plural,
            SrcMedia.MediaTypes.Image => LabelStrings.Image_Plural,
            _ => String.Empty,
         };

         Icon = Resources.LampIcon;

         // Sizes window to half of the primary screen
         Size = new Size(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);

         // Store the type of media
         MediaType = mediaType;

         // Fill miniatures list
         FillMiniaturesList();

         // Set localized label strings
         LocalizationHelper.Localize(Name, this);
      }

      #region U S E R   I N T E R F A C E   F O R M   E V E N T S

      /**
       * Event triggered when the form is closing.
       **/
      private void FrmMediaBrowser_FormClosing(object sender, FormClosingEventArgs e)
      {
         // Every way of closing passes through here, so any close not preceded by OK leaves
         // SelectedSrcMedia null and callers can read null as cancelled.
         if (!ConfirmSelection)
         {
            // Discards any selection
            SelectedSrcMedia = null;
         }
      }

      /**
       * Event triggered when "OK" toolstrip button is clicked.
       **/
      private void StpBtnOK_Click(object sender, EventArgs e)
      {
         // Flags the selection of a sample as confirmed
         ConfirmSelection = true;

         // Close the form
         Close();
      }

      /**
       * Event triggered when "Cancel" toolstrip button is clicked.
       **/
      private void StpBtnCancel_Click(object sender, EventArgs e)
      {
         // Flags the selection of sample as cancelled
         ConfirmSelection = false;

         // Close the form
         Close();
      }

      #endregion

      #region M I N I A T U R E S

      /**
       * Fill media miniatures list (fills the miniatures list according to the type of media)
       **/
      public void FillMiniaturesList()
      {
         // Clear miniatures list
         FlwMiniatures.Controls.Clear();

         // Skips filling if the project is being closed
         if (Project.IsClosing)
         {
            // The panel has already been cleared, so a closing project leaves the browser empty.
            return;  // Early return
         }

         switch (MediaType)
         {
            case SrcMedia.MediaTypes.Image:
               {
                  // For all images, except internal ones (even if they are displayed, 1 by 1, as image inputs)
                  foreach (SrcMedImage srcMedImage in SrcMedImage.SrcMedImages.OrderBy(x => x.FriendlyName).ToList())
                     if (!srcMedImage.IsInternalMedia)
                     {
                        // Images appear in FriendlyName order, and internal media never gets a
                        // miniature.
                        FlwMiniatures.Controls.Add(new MediaMiniature(srcMedImage, this));
                     }
               }
               break;

            case SrcMedia.MediaTypes.Audio:
               {
                  // Audios follow the same rule as images
                  foreach (SrcMedAudio srcMedAudio in SrcMedAudio.SrcMedAudios.OrderBy(x => x.FriendlyName).ToList())
                     if (!srcMedAudio.IsInternalMedia)
                        FlwMiniatures.Controls.Add(new MediaMiniature(srcMedAudio, this));
               }
               break;
         }

         // Clears any selection
         SelectedSrcMedia = null;
      }

      /**
       * Updates a miniature according to the current sample
       **/
      public void UpdateMiniature(SrcMedia srcMedia)
      {
         foreach (MediaMiniature miniature in FlwMiniatures.Controls)
         {
            // The cast expects every control in the panel to be a MediaMiniature; any other
            // control type throws InvalidCastException.
            if (miniature.CurrentSrcMedia == srcMedia)
               miniature.UpdateMiniature(srcMedia);
         }
      }

      /**
       * Selects a media among all the the available miniatures
       **/
      public void SelectMedia(MediaMiniature mediaMiniature)
      {
         // Passing false to every other miniature clears the earlier highlight, so at most one
         // stays selected.
         foreach (MediaMiniature miniature in FlwMiniatures.Controls)
         {
            miniature.SelectMiniature(miniature == mediaMiniature);
         }

         // The selection stored here is only kept if OK is clicked before the form closes.
         SelectedSrcMedia = mediaMiniature.CurrentSrcMedia;
      }

      #endregion
   }
}
