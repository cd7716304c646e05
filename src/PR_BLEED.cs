/*
 * Code-behind for a WPF user control; the constructor only builds the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using Microsoft.Win32;

namespace wpfdialogs
{
  /// <summary>
  /// Логика взаимодействия для PR_BLEED.xaml
  /// </summary>
  public partial class PR_BLEED : UserControl
  {
    public PR_BLEED()
    {
      InitializeComponent();
    }

  }
}
