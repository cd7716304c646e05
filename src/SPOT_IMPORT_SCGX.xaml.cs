using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SPOT_IMPORT_SCGX.xaml
    /// </summary>
    public partial class SPOT_IMPORT_SCGX : Window
    {
        public SPOT_IMPORT_SCGX()
        {
            // Loads the XAML; the CXF_ lists and other named fields are null before it.
            InitializeComponent();
        }
    }
}
