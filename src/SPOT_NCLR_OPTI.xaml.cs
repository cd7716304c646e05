using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SPOT_NCLR_OPTI.xaml
    /// </summary>
    public partial class SPOT_NCLR_OPTI : Window
    {
        public SPOT_NCLR_OPTI()
        {
            // Assigns OP, OP_1 and OP_2 from the XAML; before this call they are null.
            InitializeComponent();
        }
    }
}
