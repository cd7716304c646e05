/*
 * Backs a reusable user control whose content is defined entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Policy;

namespace wpfdialogs
{
    /// <summary>
    /// PR_ROLAND_EX.xaml の相互作用ロジック
    /// </summary>
    public partial class PR_ROLAND_EX : UserControl
    {
        public PR_ROLAND_EX()
        {
            // Loads the markup-defined layout; without it the control stays empty.
            InitializeComponent();
        }
    }
}
