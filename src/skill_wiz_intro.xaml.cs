/*
 * WPF user control whose constructor just loads its XAML-defined layout, adding no behaviour.
 */
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;

namespace wpfdialogs
{
    /// <summary>
    /// SKILL_WIZ_INTRO.xaml 的交互逻辑
    /// </summary>
    public partial class SKILL_WIZ_INTRO : UserControl
    {
        public SKILL_WIZ_INTRO()
        {
            InitializeComponent();
        }
    }
}
