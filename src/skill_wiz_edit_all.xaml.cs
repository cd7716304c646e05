/*
 * Code-behind for a WPF user control whose layout and content live entirely in its XAML file.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;

namespace wpfdialogs
{
    /// <summary>
    /// SKILL_WIZ_EDIT_ALL.xaml 的交互逻辑
    /// </summary>
    public partial class SKILL_WIZ_EDIT_ALL : UserControl
    {
        public SKILL_WIZ_EDIT_ALL()
        {
            InitializeComponent();
        }
    }
}
