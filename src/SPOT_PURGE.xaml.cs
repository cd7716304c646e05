using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SPOT_PURGE.xaml
    /// </summary>
    public partial class SPOT_PURGE : Window
    {
        public SPOT_PURGE()
        {
            // Loads the XAML, which sets the UPPER_LIMIT, LOWER_LIMIT and DELTA_E_LIMIT fields.
            InitializeComponent();
        }
    }
}
