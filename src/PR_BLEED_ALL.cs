/*
 * Code-behind for a WPF window whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs
{
  public partial class PR_BLEED_ALL : Window
  {
    public PR_BLEED_ALL()
    {
      InitializeComponent();
    }
  }
}
