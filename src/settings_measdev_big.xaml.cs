/*
 * The constructor only builds this WPF window from its XAML markup.
 */
namespace wpfdialogs
{
    using System.Windows;
    
    public partial class SETTINGS_MEASDEV_BIG : Window
    {
        public SETTINGS_MEASDEV_BIG()
        {
            this.InitializeComponent();
        }
    }
}
