/*
 * Backs a window with no logic beyond showing its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// PR_ROLAND_PRINTER.xaml の相互作用ロジック
    /// </summary>
    public partial class PR_ROLAND_PRINTER : Window
    {
        public PR_ROLAND_PRINTER()
        {
            // Builds the XAML elements before the window is shown.
            InitializeComponent();
        }
    }
}
