/*
 * WPF window whose constructor only builds the content declared in its XAML markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Path = System.IO.Path;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for CVC_LAB_MAP.xaml
    /// </summary>
    public partial class CVC_LAB_MAP : Window
    {
        public CVC_LAB_MAP()
        {
            // Named markup elements are null until this call completes.
            InitializeComponent();
        }
    }
}
