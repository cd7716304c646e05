/*
 * WPF window whose constructor only loads the layout declared in XAML.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;

	public partial class CVC_VIEW : Window
	{
		public CVC_VIEW()
		{
			InitializeComponent();
		}
	}
}
