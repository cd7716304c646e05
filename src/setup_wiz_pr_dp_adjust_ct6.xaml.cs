/*
 * User control whose whole appearance comes from XAML, with no handlers defined here.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PR_DP_ADJUST_CT6.xaml
    /// </summary>
    public partial class SETUP_WIZ_PR_DP_ADJUST_CT6 : UserControl
    {
        public SETUP_WIZ_PR_DP_ADJUST_CT6()
        {
            // Loads the markup into this control before anything else in the constructor runs.
            InitializeComponent();
        }
    }
}
