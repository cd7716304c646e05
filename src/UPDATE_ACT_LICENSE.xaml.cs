/*
 * Code-behind for a WPF window; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class UPDATE_ACT_LICENSE : Window
	{
		public UPDATE_ACT_LICENSE()
		{
			InitializeComponent();
		}
	}
}
