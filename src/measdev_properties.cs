/*
 * A WPF window with no handlers or state here; its constructor builds the controls declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for MEASDEV_PROPERTIES.xaml
    /// </summary>
    public partial class MEASDEV_PROPERTIES : System.Windows.Window
    {
        public MEASDEV_PROPERTIES()
        {
            InitializeComponent();
        }
    }
}
