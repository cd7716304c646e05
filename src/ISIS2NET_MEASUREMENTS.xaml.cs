using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for ISIS2NET_MEASUREMENTS.xaml
    /// </summary>
    public partial class ISIS2NET_MEASUREMENTS : Window
    {
        public ISIS2NET_MEASUREMENTS()
        {
            // Named controls such as IS2NET_MEASUREMENTS stay null until this builds them.
            InitializeComponent();
        }
    }
}
