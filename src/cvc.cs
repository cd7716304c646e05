/*
 * WPF window whose constructor only loads its XAML-declared layout and controls.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Threading;
using Path = System.IO.Path;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for CVC.xaml
    /// </summary>
    public partial class CVC : Window
    {
        public CVC()
        {
            // Runs before anything else so that the named XAML elements exist.
            InitializeComponent();
        }
    }
}
