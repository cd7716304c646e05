using System.Windows;
using System.Windows.Controls;
using CONSTR = wpfcommon.constrings;
using GLOB = wpfcommon.glob;
using COMM = wpfcommon.globdefs;
using CONSTP = wpfcommon.constrings.PARAMS;

namespace wpfdialogs
{
    public partial class CP_MON_COL_SENS_CORR : UserControl
    {
        public CP_MON_COL_SENS_CORR()
        {
            // REF_MEASDEV and EIZO_SENS_CORRELATION stay null until this call loads markup.
            InitializeComponent();
        }
    }
}
