using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PSP.xaml
    /// </summary>
    public partial class SETUP_WIZ_PSP : UserControl
    {
        public SETUP_WIZ_PSP()
        {
            // The page size and offset text boxes are null before this runs.
            InitializeComponent();
        }
    }
}
