/*
 * The constructor only loads this WPF user control's XAML-defined content.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_MEASDEV_PP : UserControl
    {
        public SETTINGS_MEASDEV_PP()
        {
            this.InitializeComponent();
        }
    }
}
