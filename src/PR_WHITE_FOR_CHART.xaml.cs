/*
 * Creates a WPF window whose content comes wholly from its XAML markup.
 */
using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für PR_WHITE_FOR_CHART.xaml
    /// </summary>
    public partial class PR_WHITE_FOR_CHART : System.Windows.Window
    {
        public PR_WHITE_FOR_CHART()
        {
            // Loads the markup and builds the window's element tree.
            InitializeComponent();
        }
    }
}
