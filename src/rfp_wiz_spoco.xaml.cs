/*
 * WPF user control code-behind; its constructor only loads the content defined in XAML.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaktionslogik für RFP_WIZ_SPOCO.xaml
	/// </summary>
	public partial class RFP_WIZ_SPOCO : UserControl
	{
		public RFP_WIZ_SPOCO()
		{
			this.InitializeComponent();
		}
	}
}
