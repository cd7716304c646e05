/*
 * Code-behind for a WPF window that only loads its XAML layout and adds no behavior in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
    {
    /// <summary>
    /// Interaction logic for PR_ADJUST_USER.xaml
    /// </summary>
    public partial class PR_ADJUST_USER : Window
        {
#pragma warning disable 1591

        public PR_ADJUST_USER()
            {
            // Builds the window's content from the markup.
            InitializeComponent();
            }

        #pragma warning restore 1591

        }
    }
