/*
 * WPF user control code-behind; all its content comes from the paired XAML, loaded in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace wpfdialogs
{
    public partial class SETUP_WIZ_MUTOH_VJ_ADV3 : System.Windows.Controls.UserControl
    {
        public SETUP_WIZ_MUTOH_VJ_ADV3()
        {
            InitializeComponent();
        }
    }
}
