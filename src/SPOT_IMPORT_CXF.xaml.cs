   /*
    * Creates a WPF window and loads its XAML-defined content in the constructor.
    */
   using System.Drawing;
   using System.Windows;

   using WpfImage=System.Windows.Controls.Image;

   using static System.Windows.Visibility;

   namespace wpfdialogs
   {

      public partial class SPOT_IMPORT_CXF : Window
      {
         #region Constructor

         public
         SPOT_IMPORT_CXF
         ()
         {
            // Named elements from the markup are usable only after this call returns.
            InitializeComponent();
         }

         #endregion
      }
   }
