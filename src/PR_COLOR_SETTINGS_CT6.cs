using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs
{
  /// <summary>
  /// Interaction logic for PR_COLOR_SETTINGS_CT6.xaml
  /// </summary>
  public partial class PR_COLOR_SETTINGS_CT6 : Window
  {
    public PR_COLOR_SETTINGS_CT6()
    {
      // The table path boxes are null before this call; read them only afterwards.
      InitializeComponent();
    }
  }
}
