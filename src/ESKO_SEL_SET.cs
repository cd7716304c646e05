/*
 * WPF window whose constructor only loads the layout declared in XAML.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	public partial class ESKO_SEL_SET : Window
	{
		public ESKO_SEL_SET()
		{
			InitializeComponent();
		}
	}
}
