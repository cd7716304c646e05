/*
 * Code-behind for a WPF window whose constructor only loads the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace wpfdialogs
{
    public partial class INK_LIMIT : Window
    {
        public INK_LIMIT()
        {
            InitializeComponent();
        }
    }
}
