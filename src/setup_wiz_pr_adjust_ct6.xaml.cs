/*
 * User control whose content and behaviour are defined entirely by its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PR_ADJUST_CT6.xaml
    /// </summary>
    public partial class SETUP_WIZ_PR_ADJUST_CT6 : UserControl
    {
        public SETUP_WIZ_PR_ADJUST_CT6()
        {
            // Builds the visual tree from XAML; must run before any element is touched.
            InitializeComponent();
        }
    }
}
