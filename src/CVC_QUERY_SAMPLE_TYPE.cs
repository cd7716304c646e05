/*
 * WPF dialog window; the constructor just loads its XAML layout through InitializeComponent.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;

	public partial class CVC_QUERY_SAMPLE_TYPE : Window
	{
		public CVC_QUERY_SAMPLE_TYPE()
		{
			InitializeComponent();
		}
	}
}
