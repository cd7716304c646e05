/*
 * Code-behind for a WPF window that only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs 
{
  public partial class PR_SEPARATIONS : System.Windows.Window 
  { 
    public PR_SEPARATIONS()
    {
      InitializeComponent();
    }
  }
}
