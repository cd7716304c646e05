/*
 * User control code-behind that only calls the generated markup loader on construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class CP_MON_COL_SENS_CORR : UserControl
    {
        public CP_MON_COL_SENS_CORR()
        {
            InitializeComponent();
        }
    }
}
