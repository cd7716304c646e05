/*
 * Code-behind for a WPF window with no logic of its own; constructing it just loads its
 * XAML-defined controls.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for GAMUT_DEF_SCG_SIMULATION.xaml
    /// </summary>
    public partial class GAMUT_DEF_SCG_SIMULATION : Window
    {
        public GAMUT_DEF_SCG_SIMULATION()
        {
            // This builds the visual tree from markup, and skipping it would leave the window
            // empty and its control fields null.
            InitializeComponent();
        }
    }
}
