/*
 * User control with no code-side behaviour; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für PR_EPSON_SC_S.xaml
    /// </summary>
    public partial class PR_EPSON_SC_S : UserControl
    {
        public PR_EPSON_SC_S()
        {
            // Named elements declared in the markup exist only after this call returns.
            InitializeComponent();
        }
    }
}
