/*
 * Builds a WPF user control from its XAML markup and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für PR_SPOCO_NO_WHITE.xaml
    /// </summary>
    public partial class PR_SPOCO_NO_WHITE : System.Windows.Controls.UserControl
    {
        public PR_SPOCO_NO_WHITE()
        {
            // Named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
