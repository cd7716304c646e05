/*
 * WPF window that loads its XAML in the constructor and defines a Window_Loaded handler that runs
 * no code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Drawing.Drawing2D;



namespace wpfdialogs
{
	/// <summary>
	/// NCLR_GRD_DETAILS.xaml の相互作用ロジック
	/// </summary>
	public partial class NCLR_GRD_DETAILS : Window
	{
		public NCLR_GRD_DETAILS()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Running it has no effect, so after loading, the window's state is whatever the XAML and
        /// constructor set.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
