/*
 * WPF user control code-behind that only loads the element tree described by its paired markup.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

namespace wpfdialogs
{
    /// <summary>
    /// skill_wiz_header.xaml 的交互逻辑
    /// </summary>
    public partial class skill_wiz_header : UserControl
    {
        public skill_wiz_header()
        {
            // Builds the child elements and named fields from the XAML; they are unusable before
            // this call.
            InitializeComponent();
        }
    }
}
