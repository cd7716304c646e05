/*
 * WPF window; construction just loads its layout through InitializeComponent.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	public partial class DAT_EDIT_SELECT : Window
	{
		public DAT_EDIT_SELECT()
		{
			InitializeComponent();
		}
	}
}
