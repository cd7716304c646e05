/*
 * User control code-behind; InitializeComponent builds everything the XAML declares.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs 
{
  public partial class PR_SPOCO : System.Windows.Controls.UserControl 
  {
    public PR_SPOCO() 
    {
      InitializeComponent();
    }
  }
}
