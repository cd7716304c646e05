   /*
    * Creates a WPF window whose constructor loads its layout and named controls from the paired
    * XAML.
    */
   using System.Windows;
   using static System.Windows.Visibility;

   namespace wpfdialogs
   {

      public partial class SPOT_CTRL_MEAS : Window
      {
         #region Constructor

         public
         SPOT_CTRL_MEAS
         ()
         {
            InitializeComponent();
         }

         #endregion
      }
   }
