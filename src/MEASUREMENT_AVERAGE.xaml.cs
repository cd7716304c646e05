/*
 * WPF window code-behind whose whole content is defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace wpfdialogs
{
    /// <summary>
    /// MEASUREMENT_AVERAGE.xaml の相互作用ロジック
    /// </summary>
    public partial class MEASUREMENT_AVERAGE : Window
    {
        public MEASUREMENT_AVERAGE()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
