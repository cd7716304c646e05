/*
 * The constructor only loads this WPF window's XAML-defined layout and content.
 */
namespace wpfdialogs
{
    using System.Windows;
    
    public partial class SETTINGS_MEASDEV : Window
    {
        public SETTINGS_MEASDEV()
        {
            this.InitializeComponent();
        }
    }
}
