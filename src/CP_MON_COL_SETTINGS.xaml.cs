/*
 * User control whose code-behind only initializes the XAML-defined layout.
 */
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class CP_MON_COL_SETTINGS : UserControl
    {
        public CP_MON_COL_SETTINGS()
        {
            InitializeComponent();
        }
    }
}
