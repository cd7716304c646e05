using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;      /* for wizard layout messing */

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for LIN_WIZ_COMPL.xaml
    /// </summary>
    public partial class LIN_WIZ_COMPL : System.Windows.Controls.UserControl
    {
        public LIN_WIZ_COMPL()
        {
            // Both TextBlocks are null until this loads the XAML.
            InitializeComponent();
        }
    }
}
