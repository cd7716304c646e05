/*
 * Builds a WPF user control from its XAML markup and adds no behaviour of its own.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für RECAL_WIZ_CLOSED_LOOP_MEAS.xaml
    /// </summary>
    public partial class RECAL_WIZ_CLOSED_LOOP_MEAS : System.Windows.Controls.UserControl
    {
        public RECAL_WIZ_CLOSED_LOOP_MEAS()
        {
            // Named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
