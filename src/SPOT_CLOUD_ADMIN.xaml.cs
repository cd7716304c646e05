   /*
    * Creates a WPF window whose layout and named controls come from its XAML markup, which is
    * loaded during construction.
    */
   using System;
   using System.Drawing;
   using System.IO;
   using System.Windows;
   using System.Windows.Forms;

   using Forms=System.Windows.Forms;
   using WpfPoint=System.Windows.Point;

   using static System.Environment;
   using static System.Environment.SpecialFolder;
   using static System.IO.File;
   using static System.IO.Path;
   using static System.Windows.Forms.DialogResult;
   using static System.Windows.Forms.MessageBoxButtons;
   using static System.Windows.Forms.MessageBoxDefaultButton;
   using static System.Windows.Forms.MessageBoxIcon;
   using static System.Windows.MessageBoxResult;

   namespace wpfdialogs
   {

      public partial class SPOT_CLOUD_ADMIN : Window
      {
         #region Constructor

         /// <summary>
         /// Constructing the window does not display it.
         /// </summary>
         public
         SPOT_CLOUD_ADMIN
         ()
         {
            // Any extra setup that touches controls declared in the XAML must come after this
            // line.
            InitializeComponent();
         }

         #endregion
      }
   }
