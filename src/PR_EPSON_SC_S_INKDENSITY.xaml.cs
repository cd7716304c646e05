/*
 * WPF window whose content comes from its paired XAML markup; the constructor only loads that
 * markup and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for PR_EPSON_SC_S_INKDENSITY.xaml
    /// </summary>
    public partial class PR_EPSON_SC_S_INKDENSITY : Window
    {
        public PR_EPSON_SC_S_INKDENSITY()
        {
            InitializeComponent();
        }
    }
}
