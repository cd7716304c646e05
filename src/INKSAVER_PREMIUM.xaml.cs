using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for INKSAVER_PREMIUM.xaml
    /// </summary>
    public partial class INKSAVER_PREMIUM : Window
    {
        /// <summary>
        /// GCRM_SEP_MODE and GCRM_SEP_MODE_1 share a group, so checking one unchecks the other.
        /// </summary>
        public INKSAVER_PREMIUM()
        {
            InitializeComponent();
        }
    }
}
