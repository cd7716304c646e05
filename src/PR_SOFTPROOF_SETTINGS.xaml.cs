/*
 * WPF window whose code-behind adds no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs 
{
  public partial class PR_SOFTPROOF_SETTINGS : System.Windows.Window 
  {
    public PR_SOFTPROOF_SETTINGS() 
    {
      InitializeComponent();
    }
  }
}
