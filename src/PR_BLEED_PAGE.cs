using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;


namespace wpfdialogs
{
  /// <summary>
  /// Interaction logic for PR_BLEED_PAGE.xaml
  /// </summary>
  public partial class PR_BLEED_PAGE : Window
  {
    public PR_BLEED_PAGE()
    {
      // Named controls such as PR_BLEEDPAGE are null until this call returns.
      InitializeComponent();
    }
  }
}
