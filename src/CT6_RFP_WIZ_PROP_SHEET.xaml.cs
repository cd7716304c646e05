using System.Windows.Controls;
using System.Windows;
namespace wpfdialogs {
  /// <summary>
  /// Interaction logic for CT6_RFP_WIZ_PROP_SHEET.xaml
  /// </summary>
  public partial class CT6_RFP_WIZ_PROP_SHEET : Window
  {
    public CT6_RFP_WIZ_PROP_SHEET()
    {
      // The XAML gives TAB no pages, so add pages after this call.
      InitializeComponent();
    }
  }
  
}
