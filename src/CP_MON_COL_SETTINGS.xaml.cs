using System.Windows.Controls;
using CONSTR = wpfcommon.constrings;
using GLOB = wpfcommon.glob;
using COMM = wpfcommon.globdefs;
using CONSTP = wpfcommon.constrings.PARAMS;

namespace wpfdialogs
{
    public partial class CP_MON_COL_SETTINGS : UserControl
    {
        public CP_MON_COL_SETTINGS()
        {
            // Loads the markup and assigns SCREEN, MON_LUMI and other named controls.
            InitializeComponent();
        }
    }
}
