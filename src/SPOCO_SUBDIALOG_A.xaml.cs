/*
 * Builds a WPF window from its XAML markup when constructed.
 */
using System.Windows;

namespace wpfdialogs
{
   public partial class SPOCO_SUBDIALOG_A : Window
   {
       #region Constructor

       public
       SPOCO_SUBDIALOG_A
       ()
       {
          InitializeComponent();
       }

       #endregion
   }
}
