/*
 * Creates a WPF window whose content comes wholly from its XAML markup.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für PSP_SUBDIALOG_A.xaml
    /// </summary>
    public partial class PSP_SUBDIALOG_A : System.Windows.Window
    {
        public PSP_SUBDIALOG_A()
        {
            // Loads the markup and builds the window's element tree.
            InitializeComponent();
        }
    }
}
