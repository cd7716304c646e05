using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
  /// <summary>
  /// RFP_WIZ_LIMIT_NCLR_GRD.xaml の相互作用ロジック
  /// </summary>
  public partial class RFP_WIZ_LIMIT_NCLR_GRD : UserControl
  {

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RFP_WIZ_LIMIT_NCLR_GRD()
    {
      // Loads the XAML; the seven NAME, MAX and VALUE rows are null before this.
      InitializeComponent();
    }
  }
}
