using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PA_TYPE.xaml
    /// </summary>
    public partial class SETUP_WIZ_PA_TYPE : UserControl
    {
        public SETUP_WIZ_PA_TYPE()
        {
            // PA_TYPE and the other named combo boxes are null before this runs.
            InitializeComponent();
        }
    }
}
