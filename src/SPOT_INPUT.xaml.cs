using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for SPOT_INPUT.xaml
    /// </summary>
    public partial class SPOT_INPUT : Window
    {
        public SPOT_INPUT()
        {
            // Keep this first; the NSC_ controls are null until this call assigns them.
            InitializeComponent();
        }
    }
}
