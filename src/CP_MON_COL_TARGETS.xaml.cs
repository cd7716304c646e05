using System.Windows.Controls;
using System.Windows;
namespace wpfdialogs
{
  /// <summary>
  /// Interaction logic for CP_MON_COL_TARGETS.xaml
  /// </summary>
  public partial class CP_MON_COL_TARGETS : UserControl
  {
    public CP_MON_COL_TARGETS()
    {
      // Loads the XAML; WHITE, MON_GAMMA and MON_LUMI stay null until this runs.
      InitializeComponent();
    }
  }
}
