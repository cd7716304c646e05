/*
 * Code-behind for a WPF window; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class SWATCHBOOK_DIALOG : Window
	{
		public SWATCHBOOK_DIALOG()
		{
			InitializeComponent();
		}
	}
}
