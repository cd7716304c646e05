/*
 * The constructor only loads this WPF user control's XAML-defined content.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_LOG : UserControl
    {
        public SETTINGS_LOG()
        {
            this.InitializeComponent();
        }
    }
}
