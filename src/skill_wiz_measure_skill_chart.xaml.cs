/*
 * WPF user control with no code-behind logic; its constructor only loads the paired XAML markup.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

namespace wpfdialogs
{
    /// <summary>
    /// SKILL_WIZ_MEASURE_SKILL_CHART.xaml 的交互逻辑
    /// </summary>
    public partial class SKILL_WIZ_MEASURE_SKILL_CHART : UserControl
    {
        public SKILL_WIZ_MEASURE_SKILL_CHART()
        {
            InitializeComponent();
        }
    }
}
