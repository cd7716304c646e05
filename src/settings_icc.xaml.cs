/*
 * The constructor only builds this WPF user control from its XAML markup.
 */
namespace wpfdialogs
{
    using System.Windows.Controls;
    public partial class SETTINGS_ICC : UserControl
    {
        public SETTINGS_ICC()
        {
            this.InitializeComponent();
        }
    }
}
