/*
 * A WPF window whose code-behind does nothing except build its layout from XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for ESPSP_TOOLS.xaml
    /// </summary>
    public partial class ESPSP_TOOLS : Window
    {
        public ESPSP_TOOLS()
        {
            // This must run before any named control from the markup is used, because those fields
            // stay null until it runs.
            InitializeComponent();
        }
    }
}
