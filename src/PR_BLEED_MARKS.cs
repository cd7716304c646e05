/*
 * Code-behind for a WPF window; construction only builds the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs
{
  public partial class PR_BLEED_MARKS : Window
  {
    public PR_BLEED_MARKS()
    {
      InitializeComponent();
    }
  }
}
