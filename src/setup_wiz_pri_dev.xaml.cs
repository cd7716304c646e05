using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PRI_DEV.xaml
    /// </summary>
    public partial class SETUP_WIZ_PRI_DEV : UserControl
    {
        public SETUP_WIZ_PRI_DEV()
        {
            // PROF and SETUP_WIZ_PRI_DEV_NAME are assigned here, so use them only afterwards.
            InitializeComponent();
        }
    }
}
