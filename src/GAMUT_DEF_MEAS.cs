/*
 * Code-behind for a WPF window whose constructor only instantiates the interface declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for GAMUT_DEF_MEAS.xaml
    /// </summary>
    public partial class GAMUT_DEF_MEAS : Window
    {
        public GAMUT_DEF_MEAS()
        {
            // This parses the markup and assigns its named controls to this instance's fields.
            InitializeComponent();
        }
    }
}
