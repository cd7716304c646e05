/*
 * User control, not a window, that only loads its XAML layout and needs a host element to appear.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
    public partial class INKLIMIT_WIZARD : UserControl
    {
        public INKLIMIT_WIZARD()
        {
            InitializeComponent();
        }
    }
}
