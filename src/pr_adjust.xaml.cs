/*
 * Code-behind for a WPF user control that adds no logic of its own beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
    {
    /// <summary>
    /// Interaction logic for PR_ADJUST.xaml
    /// </summary>
    public partial class PR_ADJUST : UserControl
        {
#pragma warning disable 1591

        public PR_ADJUST()
            {
            // Builds the control's element tree from the markup.
            InitializeComponent();
            }

        }
        #pragma warning restore 1591
    }
