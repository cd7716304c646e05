/*
 * WPF user control code-behind whose constructor just loads the layout declared in its XAML.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaktionslogik für SETUP_WIZ_MUTOH_VJ_ADV4.xaml
	/// </summary>
	public partial class SETUP_WIZ_MUTOH_VJ_ADV4 : UserControl
	{
		public SETUP_WIZ_MUTOH_VJ_ADV4()
		{
			this.InitializeComponent();
		}
	}
}
