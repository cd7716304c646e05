/*
 * A bare WPF window class; its constructor only builds the visual tree from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for MAXDENSITY.xaml
    /// </summary>
    public partial class MAXDENSITY : System.Windows.Window
    {
        public MAXDENSITY()
        {
            InitializeComponent();
        }
    }
}
