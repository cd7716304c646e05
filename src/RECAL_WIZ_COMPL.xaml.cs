/*
 * Builds a WPF user control from its XAML markup, with no logic of its own.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für RECAL_WIZ_COMPL.xaml
    /// </summary>
    public partial class RECAL_WIZ_COMPL : System.Windows.Controls.UserControl
    {
        public RECAL_WIZ_COMPL()
        {
            // Loads the markup and builds the control's element tree.
            InitializeComponent();
        }
    }
}
