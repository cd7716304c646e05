/*
 * WPF user control whose constructor just applies the markup from its XAML file.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;
  public partial class PR_QRESOUT : UserControl
  {
    public PR_QRESOUT()
    {
      InitializeComponent();
    }
  }
}
