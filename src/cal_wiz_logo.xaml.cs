using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for cal_wiz_logo.xaml
    /// </summary>
    public partial class cal_wiz_logo : UserControl
    {
        public cal_wiz_logo()
        {
            // Named logo images stay null until this call loads the XAML.
            this.InitializeComponent();
        }
    }
}
