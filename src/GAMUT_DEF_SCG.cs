/*
 * A WPF window class that keeps no state here and only builds its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for GAMUT_DEF_SCG.xaml
    /// </summary>
    public partial class GAMUT_DEF_SCG : Window
    {
        public GAMUT_DEF_SCG()
        {
            // Place any control setup after this call, since the controls do not exist before it.
            InitializeComponent();
        }
    }
}
