/*
 * User control whose constructor just loads the markup-defined content, adding no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class CP_MON_COL_MAX_CONTR : UserControl
    {
        public CP_MON_COL_MAX_CONTR()
        {
            InitializeComponent();
        }
    }
}
