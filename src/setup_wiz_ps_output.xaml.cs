/*
 * User control with no behaviour of its own beyond displaying its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PS_OUTPUT.xaml
    /// </summary>
    public partial class SETUP_WIZ_PS_OUTPUT : UserControl
    {
        public SETUP_WIZ_PS_OUTPUT()
        {
            // Loads the XAML layout; named fields stay null until it completes.
            InitializeComponent();
        }
    }
}
