/*
 * User control code-behind; its only step builds the XAML-declared visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class CP_MON_COL_PROF_NAME : UserControl
    {
        public CP_MON_COL_PROF_NAME()
        {
            InitializeComponent();
        }
    }
}
