using System.Windows;
using System.Windows.Controls;
using CONSTR = wpfcommon.constrings;
using GLOB = wpfcommon.glob;
using CONSTP = wpfcommon.constrings.PARAMS;
using COMM = wpfcommon.globdefs;
using wpfcommon;

namespace wpfdialogs
{
    public partial class CP_MON_COL : Window
    {
        public CP_MON_COL()
        {
            // TAB, buttons and other named elements exist only after this call.
            InitializeComponent();
        }
    }
}
