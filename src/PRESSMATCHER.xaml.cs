/*
 * WPF window class whose single member, the constructor, loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace wpfdialogs
{
    /// <summary>
    /// PRESSMATCHER.xaml の相互作用ロジック
    /// </summary>
    public partial class PRESSMATCHER : Window
    {
        public PRESSMATCHER()
        {
            // Without this call the window would open empty.
            InitializeComponent();
        }
    }
}
