/*
 * WPF window code-behind whose constructor only loads its XAML-defined layout, adding no
 * behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class INK_LIMIT_NCLR6_CMYKOR_DETAIL_DLG : Window
    {
        public INK_LIMIT_NCLR6_CMYKOR_DETAIL_DLG()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
