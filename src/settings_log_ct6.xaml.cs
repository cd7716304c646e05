/*
 * The constructor only builds this WPF user control from its XAML markup.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_LOG_CT6 : UserControl
    {
        public SETTINGS_LOG_CT6()
        {
            this.InitializeComponent();
        }
    }
}
