using System.Windows;
using System.Windows.Controls;
using CONSTR = wpfcommon.constrings;
using GLOB = wpfcommon.glob;
using COMM = wpfcommon.globdefs;
using CONSTP = wpfcommon.constrings.PARAMS;

namespace wpfdialogs
{
    public partial class CP_MON_COL_MAX_CONTR : UserControl
    {
        public CP_MON_COL_MAX_CONTR()
        {
            // Markup holds one empty Grid, so this creates no named fields.
            InitializeComponent();
        }
    }
}
