/*
 * A WPF window whose code-behind only runs the XAML loading step in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for GAMUT_SELECTION.xaml
    /// </summary>
    public partial class GAMUT_SELECTION : Window
    {
        public GAMUT_SELECTION()
        {
            // This call gives the window the content, resources and event handlers declared in its
            // markup.
            InitializeComponent();
        }
    }
}
