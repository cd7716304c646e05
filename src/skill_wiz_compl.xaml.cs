/*
 * WPF user control with no code of its own; its markup defines everything it shows.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

namespace wpfdialogs
{
    /// <summary>
    /// SKILL_WIZ_COMPL.xaml 的交互逻辑
    /// </summary>
    public partial class SKILL_WIZ_COMPL : UserControl
    {
        public SKILL_WIZ_COMPL()
        {
            InitializeComponent();
        }
    }
}
