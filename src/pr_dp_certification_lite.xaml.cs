/*
 * WPF user control whose constructor only loads the layout declared in its XAML.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;
  public partial class PR_DP_CERTIFICATION_LITE : UserControl
  {
    public PR_DP_CERTIFICATION_LITE()
    {
      InitializeComponent();
    }
  }
}
