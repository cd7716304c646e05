/*
 * Code-behind for a WPF user control whose constructor only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_EMBEDDED_MD.xaml
    /// </summary>
    public partial class SETUP_WIZ_EMBEDDED_MD : UserControl
    {
        public SETUP_WIZ_EMBEDDED_MD()
        {
            // Without this call the control would show no content.
            this.InitializeComponent();
        }
    }
}
