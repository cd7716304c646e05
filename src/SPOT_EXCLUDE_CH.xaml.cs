   /*
    * Constructs a WPF window and builds its controls from the XAML markup that shares its name.
    */
   using System.Windows;

   using static System.Windows.Visibility;

   namespace wpfdialogs
   {

      public partial class SPOT_EXCLUDE_CH : Window
      {
         #region Constructor

         public
         SPOT_EXCLUDE_CH
         ()
         {
            InitializeComponent();
         }

         #endregion
      }
   }
