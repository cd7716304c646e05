/*
 * Code-behind for a WPF user control; everything it displays and does comes from its XAML markup.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

namespace wpfdialogs
{
    /// <summary>
    /// SKILL_WIZ_ITERATE_INKLIMIT.xaml 的交互逻辑
    /// </summary>
    public partial class SKILL_WIZ_ITERATE_INKLIMIT : UserControl
    {
        public SKILL_WIZ_ITERATE_INKLIMIT()
        {
            InitializeComponent();
        }
    }
}
