/*
 * WPF window; its constructor only loads the XAML-declared layout, with no other behaviour.
 */
namespace wpfdialogs
{
  using System.Windows;
  using System.Windows.Controls;


  public partial class PR_ROLAND_UVLAMP : Window
  {
    public PR_ROLAND_UVLAMP()
    {
      InitializeComponent();
    }
  }
}
