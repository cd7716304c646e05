/*
 * Code-behind for a WPF window whose constructor only loads its XAML, leaving all content and
 * behavior to the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs
    {
    /// <summary>
    /// Interaction logic for PRISM_OPT_FIX_MEAS.xaml
    /// </summary>
    /// 
    public partial class PRISM_OPT_FIX_MEAS : Window
        {
#pragma warning disable 1591

        public PRISM_OPT_FIX_MEAS()
            {
            // Any code touching named elements must run after this call.
            InitializeComponent();
            }

#pragma warning restore 1591
        }
    }
