/*
 * Backs a window whose content is defined entirely by its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// PR_ROLAND_WHITE.xaml の相互作用ロジック
    /// </summary>
    public partial class PR_ROLAND_WHITE : Window
    {
        public PR_ROLAND_WHITE()
        {
            // Creates the markup-declared elements when the window is constructed.
            InitializeComponent();
        }
    }
}
