using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SPOT_IMPORT_PL.xaml
    /// </summary>
    public partial class SPOT_IMPORT_PL : Window
    {
        public SPOT_IMPORT_PL()
        {
            // Named controls such as EDIT_PASSWORD stay null until this call loads the XAML.
            InitializeComponent();
        }
    }
}
