using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for PR_DOTPROOF.xaml
    /// </summary>
    public partial class PR_DOTPROOF : Window
    {
        /// <summary>
        /// IDOK is IsDefault, so pressing Enter activates it from the combo box.
        /// </summary>
        public PR_DOTPROOF()
        {
            InitializeComponent();
        }
    }

}
