/*
 * Code-behind for a WPF user control whose constructor does nothing but load its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace wpfdialogs
{
    public partial class SETUP_WIZ_MUTOH_VJ_ADV2 : System.Windows.Controls.UserControl
    {
        public SETUP_WIZ_MUTOH_VJ_ADV2()
        {
            InitializeComponent();
        }
    }
}
