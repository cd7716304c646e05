using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for PR_SAVE_AS.xaml
    /// </summary>
    public partial class PR_SAVE_AS : Window
    {
        public PR_SAVE_AS()
        {
            // Named controls from the XAML stay null until this call returns.
            InitializeComponent();
        }
    }
}
