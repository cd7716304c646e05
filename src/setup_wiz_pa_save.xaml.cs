using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SETUP_WIZ_PA_SAVE.xaml
    /// </summary>
    public partial class SETUP_WIZ_PA_SAVE : UserControl
    {
        public SETUP_WIZ_PA_SAVE()
        {
            // Loads the XAML; PAPER_SAVE stays null until this call returns.
            InitializeComponent();
        }
    }
}
