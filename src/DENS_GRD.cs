/*
 * WPF window built from its XAML layout; its Loaded handler takes no action.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	public partial class DENS_GRD : Window
	{
		public DENS_GRD()
		{
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
