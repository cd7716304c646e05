/*
 * Backs a window that only displays the layout from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// PR_ROLAND_VARNISH.xaml の相互作用ロジック
    /// </summary>
    public partial class PR_ROLAND_VARNISH : Window
    {
        public PR_ROLAND_VARNISH()
        {
            // Builds the XAML content; omitting it leaves the window blank.
            InitializeComponent();
        }
    }
}
