/*
 * WPF window built from its paired XAML markup, which the constructor loads before any of its
 * named elements can be used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for PR_EPSON_SC_S_PRINTER.xaml
    /// </summary>
    public partial class PR_EPSON_SC_S_PRINTER : Window
    {
        public PR_EPSON_SC_S_PRINTER()
        {
            InitializeComponent();
        }
    }
}
