/*
 * Code-behind for a WPF window that adds no behaviour of its own beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for EVALCC.xaml
    /// </summary>
    public partial class EVALCC : Window
    {
        public EVALCC()
        {
            // This loads the XAML content, so the window has no visible controls without it.
            InitializeComponent();
        }
    }
}
