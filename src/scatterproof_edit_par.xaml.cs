/*
 * WPF window code-behind with no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace wpfdialogs
{
    public partial class SCATTERPROOF_EDIT_PAR : System.Windows.Window
    {
        public SCATTERPROOF_EDIT_PAR()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
