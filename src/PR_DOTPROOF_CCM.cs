using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
  /// <summary>
  /// Interaction logic for PR_DOTPROOF_CCM.xaml
  /// </summary>
  public partial class PR_DOTPROOF_CCM : Window
  {
    public PR_DOTPROOF_CCM()
    {
      // Sliders, text boxes and scroll bars are null until InitializeComponent runs.
      InitializeComponent();
    }
  }
}
