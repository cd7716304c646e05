/*
 * Code-behind for a WPF user control; its constructor just loads the XAML, so layout and bindings
 * live entirely there.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
    {
    /// <summary>
    /// Interaction logic for PR_ADJUST_TESTCHART.xaml
    /// </summary>
    public partial class PR_ADJUST_TESTCHART : UserControl
        {
#pragma warning disable 1591

        public PR_ADJUST_TESTCHART()
            {
            // Creates the elements described in the markup.
            InitializeComponent();
            }

        }
#pragma warning restore 1591
    }
