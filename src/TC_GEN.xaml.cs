/*
 * Code-behind for a WPF window; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class TC_GEN : Window
	{
		public TC_GEN()
		{
			InitializeComponent();
		}
	}
}
