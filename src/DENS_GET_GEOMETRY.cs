/*
 * WPF window whose constructor only loads the layout declared in XAML.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	public partial class DENS_GET_GEOMETRY : Window
	{
		public DENS_GET_GEOMETRY()
		{
			InitializeComponent();
		}
	}
}
