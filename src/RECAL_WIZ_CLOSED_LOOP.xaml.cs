/*
 * Builds a WPF user control from its XAML markup, with no logic of its own.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für RECAL_WIZ_CLOSED_LOOP.xaml
    /// </summary>
    public partial class RECAL_WIZ_CLOSED_LOOP : System.Windows.Controls.UserControl
    {
        public RECAL_WIZ_CLOSED_LOOP()
        {
            // Named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
