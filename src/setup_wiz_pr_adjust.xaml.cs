/*
 * User control with no logic of its own; everything it shows comes from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PR_ADJUST.xaml
    /// </summary>
    public partial class SETUP_WIZ_PR_ADJUST : UserControl
    {
        public SETUP_WIZ_PR_ADJUST()
        {
            // Loads the markup and wires named elements; they are null until this returns.
            InitializeComponent();
        }
    }
}
