/*
 * User control that adds no code beyond loading the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PR_ADJUST_USER.xaml
    /// </summary>
    public partial class SETUP_WIZ_PR_ADJUST_USER : UserControl
    {
        public SETUP_WIZ_PR_ADJUST_USER()
        {
            // Loads the XAML; named elements can only be used after this call.
            InitializeComponent();
        }
    }
}
