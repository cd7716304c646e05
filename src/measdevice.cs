/*
 * A plain WPF window whose only code is a constructor loading its layout from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for MEASDEVICE.xaml
    /// </summary>
    public partial class MEASDEVICE : System.Windows.Window
    {
        public MEASDEVICE()
        {
            InitializeComponent();
        }
    }
}
