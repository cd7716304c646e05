using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PROP_SHEET.xaml
    /// </summary>
    public partial class SETUP_WIZ_PROP_SHEET : Window
    {
        public SETUP_WIZ_PROP_SHEET()
        {
            // TAB and the wizard buttons exist only once this call has run.
            InitializeComponent();
        }
    }
}
