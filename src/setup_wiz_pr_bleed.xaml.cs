using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PR_BLEED.xaml
    /// </summary>
    public partial class SETUP_WIZ_PR_BLEED : UserControl
    {
        public SETUP_WIZ_PR_BLEED()
        {
            // The PRINT_INFO, COLOR_BAR and CUSTOMER_LOGO controls are created by this call.
            InitializeComponent();
        }
    }
}
