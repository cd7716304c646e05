/*
 * WPF window whose construction does nothing but load its XAML-defined content.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;


  public partial class PR_ROLAND_UVLAMP_2 : Window
  {
    public PR_ROLAND_UVLAMP_2()
    {
      InitializeComponent();
    }
  }
}
