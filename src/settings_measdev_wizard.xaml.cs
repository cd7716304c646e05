/*
 * The constructor only builds this WPF user control from its XAML markup file.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_MEASDEV_WIZARD : UserControl
    {
        public SETTINGS_MEASDEV_WIZARD()
        {
            this.InitializeComponent();
        }
    }
}
