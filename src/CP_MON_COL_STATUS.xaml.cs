using System.Windows.Controls;
using System.Windows;
namespace wpfdialogs
{
  /// <summary>
  /// Interaction logic for CP_MON_COL_STATUS.xaml
  /// </summary>
  public partial class CP_MON_COL_STATUS : UserControl
  {
    public CP_MON_COL_STATUS()
    {
      // Loads the XAML; MON_STATUS_RED and the other named fields stay null until this runs.
      InitializeComponent();
    }
  }
}
