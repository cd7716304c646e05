/*
 * A WPF window that adds no logic in this file; its constructor just loads its markup.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for GAMUT_DEF_ICC.xaml
    /// </summary>
    public partial class GAMUT_DEF_ICC : Window
    {
        public GAMUT_DEF_ICC()
        {
            // Named elements from the XAML are null until this call has finished.
            InitializeComponent();
        }
    }
}
