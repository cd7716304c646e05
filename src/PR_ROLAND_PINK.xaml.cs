/*
 * Backs a window whose layout comes entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// PR_ROLAND_PINK.xaml の相互作用ロジック
    /// </summary>
    public partial class PR_ROLAND_PINK : Window
    {
        public PR_ROLAND_PINK()
        {
            // Without this call, the window opens empty.
            InitializeComponent();
        }
    }
}
