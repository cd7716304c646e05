/*
 * Builds a WPF user control from its XAML markup, with no logic of its own.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für RECAL_WIZ_CAL_CHART.xaml
    /// </summary>
    public partial class RECAL_WIZ_CAL_CHART : System.Windows.Controls.UserControl
    {
        public RECAL_WIZ_CAL_CHART()
        {
            // Named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
