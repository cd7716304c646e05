/*
 * Window code-behind with no logic beyond loading its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class CP_MON_COL : Window
    {
        public CP_MON_COL()
        {
            InitializeComponent();
        }
    }
}
