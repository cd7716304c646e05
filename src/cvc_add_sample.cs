/*
 * WPF window that, when constructed, just builds the content declared in its XAML markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Path = System.IO.Path;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for CVC_ADD_SAMPLE.xaml
    /// </summary>
    public partial class CVC_ADD_SAMPLE : Window
    {
        public CVC_ADD_SAMPLE()
        {
            // Loads and wires up that markup.
            InitializeComponent();
        }
    }
}
