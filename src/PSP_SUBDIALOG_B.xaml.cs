/*
 * Creates a WPF window whose content comes wholly from its XAML markup.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für PSP_SUBDIALOG_B.xaml
    /// </summary>
    public partial class PSP_SUBDIALOG_B : System.Windows.Window
    {
        public PSP_SUBDIALOG_B()
        {
            // Loads the markup and builds the window's element tree.
            InitializeComponent();
        }
    }
}
