/*
 * WPF window whose constructor does nothing beyond building its XAML-declared content.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Path = System.IO.Path;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for CVC_MEAS_3D.xaml
    /// </summary>
    public partial class CVC_MEAS_3D : Window
    {
        public CVC_MEAS_3D()
        {
            // Any code that uses named elements must come after this call.
            InitializeComponent();
        }
    }
}
