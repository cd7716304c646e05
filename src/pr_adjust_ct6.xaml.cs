/*
 * Code-behind for a WPF user control whose only work is loading the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
    {
    /// <summary>
    /// Interaction logic for PR_ADJUST_CT6.xaml
    /// </summary>
    public partial class PR_ADJUST_CT6 : UserControl
        {
#pragma warning disable 1591

        public PR_ADJUST_CT6()
            {
            // Named elements from the markup exist only after this call.
            InitializeComponent();
            }

        }
#pragma warning restore 1591
    }
