/*
 * Code-behind for a WPF window whose whole behaviour here is building its XAML layout on
 * construction.
 */
using System.Windows;
using System.Windows.Controls;
using wpfdialogs;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for GAMUT_DEF_CC.xaml
    /// </summary>
    public partial class GAMUT_DEF_CC : Window
    {
        public GAMUT_DEF_CC()
        {
            // This creates the controls declared in markup and hooks up any handlers named there.
            InitializeComponent();
        }
    }
}
