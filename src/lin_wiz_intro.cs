using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;      /* for wizard layout messing */


namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for LIN_WIZ_INTRO.xaml
    /// </summary>
    /// 
    public partial class LIN_WIZ_INTRO : System.Windows.Controls.UserControl
    {
        public LIN_WIZ_INTRO()
        {
            // The three TextBlocks exist only after this loads the XAML.
            InitializeComponent();
        }
    }
}
