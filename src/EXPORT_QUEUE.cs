/*
 * A WPF window class whose constructor only turns its XAML definition into live controls.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for EXPORT_QUEUE.xaml
    /// </summary>
    public partial class EXPORT_QUEUE : Window
    {
        public EXPORT_QUEUE()
        {
            // Any code added to this constructor that touches controls belongs after this call.
            InitializeComponent();
        }
    }
}
