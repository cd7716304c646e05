/*
 * A WPF window whose only code-side work is building its layout from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for LIN_METHOD.xaml
    /// </summary>
    public partial class LIN_METHOD : System.Windows.Window
    {
        public LIN_METHOD()
        {
            InitializeComponent();
        }
    }
}
