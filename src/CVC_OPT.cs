/*
 * WPF window whose constructor only builds its XAML-declared layout.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;

	public partial class CVC_OPT : Window
	{
		public CVC_OPT()
		{
			InitializeComponent();
		}
	}
}
