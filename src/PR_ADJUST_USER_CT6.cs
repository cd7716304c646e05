using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for PR_ADJUST_USER_CT6.xaml
    /// </summary>
    public partial class PR_ADJUST_USER_CT6 : Window
    {
        /// <summary>
        /// The nine orientation buttons share one GroupName, so at most one stays checked.
        /// </summary>
        public PR_ADJUST_USER_CT6()
        {
            InitializeComponent();
        }
    }
}
