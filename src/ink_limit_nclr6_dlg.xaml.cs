/*
 * WPF window code-behind whose constructor just builds the controls declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class INK_LIMIT_NCLR6_DLG : Window
    {
        public INK_LIMIT_NCLR6_DLG()
        {
            InitializeComponent();
        }
    }
}
