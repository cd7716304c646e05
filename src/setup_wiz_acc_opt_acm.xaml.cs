/*
 * The constructor only builds this WPF window from its XAML markup.
 */
namespace wpfdialogs
{
    using System.Windows;
    
    public partial class SETUP_WIZ_ACC_OPT_ACM : Window
    {
        public SETUP_WIZ_ACC_OPT_ACM()
        {
            this.InitializeComponent();
        }
    }
}
