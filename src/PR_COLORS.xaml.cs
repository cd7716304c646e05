using System.Windows.Controls;
using System.Windows.Markup;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for PR_COLORS.xaml
    /// </summary>
    public partial class PR_COLORS : UserControl
    {
        public PR_COLORS()
        {
            // Named controls are null until InitializeComponent loads the XAML.
            InitializeComponent();
        }
    }
}
