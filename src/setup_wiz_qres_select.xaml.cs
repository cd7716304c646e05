/*
 * WPF user control; the constructor only loads the layout declared in XAML.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;


  public partial class SETUP_WIZ_QRES_SELECT : UserControl
  {
    public SETUP_WIZ_QRES_SELECT()
    {
      InitializeComponent();
    }
  }
}
