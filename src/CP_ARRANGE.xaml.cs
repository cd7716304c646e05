using System.Windows;
using System.Windows.Controls;
using CONSTR = wpfcommon.constrings;
using GLOB = wpfcommon.glob;
using CONSTP = wpfcommon.constrings.PARAMS;
using COMM = wpfcommon.globdefs;
using wpfcommon;

namespace wpfdialogs
{
    public partial class CP_ARRANGE : Window
    {
        public CP_ARRANGE()
        {
            // Loads the markup; named buttons and lists are null before this.
            InitializeComponent();
        }
    }
}
