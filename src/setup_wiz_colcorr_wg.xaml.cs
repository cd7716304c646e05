/*
 * Code-behind for a WPF user control with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_COLCORR_WG.xaml
    /// </summary>
    public partial class SETUP_WIZ_COLCORR_WG : UserControl
    {
        public SETUP_WIZ_COLCORR_WG()
        {
            // Builds the control's content from its XAML markup.
            this.InitializeComponent();
        }
    }
}
