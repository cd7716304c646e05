/*
 * WPF window; construction just builds its XAML-declared layout.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	public partial class DENS_GET_MEASUREMENTS : Window
	{
		public DENS_GET_MEASUREMENTS()
		{
			InitializeComponent();
		}
	}
}
