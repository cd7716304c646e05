/*
 * Code-behind for a WPF window that only loads its XAML-defined layout.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
  public partial class PR_COLORS_SUB : Window
  {
    public PR_COLORS_SUB()
    {
      InitializeComponent();
    }

  }
}
