/*
 * The constructor only loads this WPF user control's XAML-defined layout and content.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_WF_WAITING_TIME : UserControl
    {
        public SETTINGS_WF_WAITING_TIME()
        {
            this.InitializeComponent();
        }
    }
}
