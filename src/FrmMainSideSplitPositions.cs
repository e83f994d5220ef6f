namespace GenIA
{
   public partial class FrmMain : Form
   {
      /**
       * Positions of the side splitter
       **/
      private enum SideSplitPositions
      {
         /// <summary>
         /// The values 0 to 2 run from left to right.
         /// </summary>
         Left = 0,
         Middle = 1,
         Right = 2,
      }
   }
}
