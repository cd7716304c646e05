using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
  /// <summary>
  /// RFP_WIZ_MEAS_NCLR_GRD.xaml の相互作用ロジック
  /// </summary>
  public partial class RFP_WIZ_MEAS_NCLR_GRD : UserControl
   {


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RFP_WIZ_MEAS_NCLR_GRD()
    {
      // Loads the XAML; the two radio buttons share one parent, so checking one clears the other.
      InitializeComponent();
    }
  }
}
