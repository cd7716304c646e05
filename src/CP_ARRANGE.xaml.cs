/*
 * Window code-behind; construction only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class CP_ARRANGE : Window
    {
        public CP_ARRANGE()
        {
            InitializeComponent();
        }
    }
}
