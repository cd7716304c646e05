/*
 * User control code-behind; the constructor only builds the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace wpfdialogs
{
    public partial class SETUP_WIZ_MUTOH_VJ_ADV1 : System.Windows.Controls.UserControl
    {
        public SETUP_WIZ_MUTOH_VJ_ADV1()
        {
            InitializeComponent();
        }
    }
}
