/*
 * Code-behind for a second WPF window; its constructor only builds the content declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace wpfdialogs
{
    public partial class INK_LIMIT_COMPLEX : Window
    {
        public INK_LIMIT_COMPLEX()
        {
            InitializeComponent();
        }
    }
}
