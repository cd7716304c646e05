/*
 * WPF user control whose constructor only applies its XAML markup, adding no logic.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;


  public partial class SETUP_WIZ_QRESOUT : UserControl
  {
    public SETUP_WIZ_QRESOUT()
    {
      InitializeComponent();
    }
  }
}
