/*
 * User control with no code logic; the constructor only loads its XAML content.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace wpfdialogs
{
    public partial class CP_MON_COL_PROGRESS : UserControl
    {
        public CP_MON_COL_PROGRESS()
        {
            InitializeComponent();
        }
    }
}
