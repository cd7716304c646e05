/*
 * WPF window whose constructor only loads the layout declared in XAML.
 */
using System.Windows;

namespace wpfdialogs
{
    public partial class ICC_PROFILE_LIST_DM : Window
    {
        public ICC_PROFILE_LIST_DM()
        {
            InitializeComponent();
        }
    }
}
