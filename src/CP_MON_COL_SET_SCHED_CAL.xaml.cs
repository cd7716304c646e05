using System.Windows.Controls;
using System.Windows;
namespace wpfdialogs
{
  /// <summary>
  /// Interaction logic for CP_MON_COL_SET_SCHED_CAL.xaml
  /// </summary>
  public partial class CP_MON_COL_SET_SCHED_CAL : UserControl
  {
    public CP_MON_COL_SET_SCHED_CAL()
    {
      // Loads the XAML; SELFCAL_HOUR and the other named fields stay null until this runs.
      InitializeComponent();
    }
  }
}
