/*
 * Declares a WPF window that does nothing beyond building its controls from its XAML definition.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for MAKESKILL_DLG.xaml
    /// </summary>
    public partial class MAKESKILL_DLG : System.Windows.Window
    {
        public MAKESKILL_DLG()
        {
            InitializeComponent();
        }
    }
}
