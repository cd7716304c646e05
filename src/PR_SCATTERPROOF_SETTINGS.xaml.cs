/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs 
{
  public partial class PR_SCATTERPROOF_SETTINGS : System.Windows.Controls.UserControl 
  {
    public PR_SCATTERPROOF_SETTINGS() 
    {
      InitializeComponent();
    }
  }
}
