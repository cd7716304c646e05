/*
 * WPF window whose constructor only builds its XAML-declared layout.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	public partial class CXF_SEL_SET_DM : Window
	{
		public CXF_SEL_SET_DM()
		{
			InitializeComponent();
		}
	}
}
