/*
 * WPF user control code-behind that only loads its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;



namespace wpfdialogs
{
    public partial class SETUP_WIZ_MUTOH_VJ : System.Windows.Controls.UserControl
    {
        public SETUP_WIZ_MUTOH_VJ()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
