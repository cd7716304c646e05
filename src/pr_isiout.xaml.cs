/*
 * WPF user control; construction does nothing beyond loading its XAML-declared content.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;
  public partial class PR_ISIOUT : UserControl
  {
    public PR_ISIOUT()
    {
      InitializeComponent();
    }
  }
}
