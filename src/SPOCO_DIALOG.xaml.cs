   /*
    * Sets up a WPF window by building its visual tree from the matching XAML markup when
    * constructed. The class is partial, and the build generates the other half from that markup,
    * including the fields for named elements.
    */
   using System;
   using System.Drawing;
   using System.IO;
   using System.IO.Ports;
   using System.Runtime.CompilerServices;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Forms;
   using System.Windows.Interop;
   using System.Windows.Media;
   using System.Windows.Threading;
   using Forms=System.Windows.Forms;
   using WinDevice  = System.Windows.Forms.Control;
   using WinPoint   = System.Drawing.Point;
   using WinSize    = System.Drawing.Size;
   using WpfPoint   = System.Windows.Point;
   using WpfSize    = System.Windows.Size;

   using static System.Windows.Forms.DialogResult;
   using static System.Windows.Forms.MessageBoxButtons;
   using static System.Windows.Forms.MessageBoxDefaultButton;
   using static System.Windows.Forms.MessageBoxIcon;
   using static System.Environment;
   using static System.Environment.SpecialFolder;
   using static System.IO.File;
   using static System.IO.Path;
   using static System.StringComparison;
   using static System.Windows.Visibility;


using Microsoft.Web.WebView2.Core;

   namespace wpfdialogs
   {

      public partial class SPOCO_DIALOG : Window
      {
         #region Constructor

         /// <summary>
         /// Creating an instance builds the window but does not show it, so the caller still has to
         /// call Show or ShowDialog.
         /// </summary>
         public
         SPOCO_DIALOG
         ()
         {
            // Loads the window's XAML and assigns its named elements to fields. Code that reads
            // those elements has to run after this call, or it will find them null.
            InitializeComponent();
         }

         #endregion
      }
   }
