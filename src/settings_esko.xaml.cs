/*
 * The constructor only loads this WPF user control's XAML-defined layout.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_ESKO : UserControl
    {
        public SETTINGS_ESKO()
        {
            this.InitializeComponent();
        }
    }
}
