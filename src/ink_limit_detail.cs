/*
 * A WPF window with no logic of its own; all of its content is declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for INK_LIMIT_DETAIL.xaml
    /// </summary>
    public partial class INK_LIMIT_DETAIL : System.Windows.Window
    {
        public INK_LIMIT_DETAIL()
        {
            InitializeComponent();
        }
    }
}
