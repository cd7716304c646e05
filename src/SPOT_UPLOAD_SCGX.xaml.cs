/*
 * Code-behind for a WPF window; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class SPOT_UPLOAD_SCGX : Window
	{
		public SPOT_UPLOAD_SCGX()
		{
			InitializeComponent();
		}
	}
}
