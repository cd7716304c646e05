/*
 * WPF window, shown as its own top-level window, whose constructor only loads the layout its XAML
 * declares.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for SETUP_WIZ_EXTERNAL_MEASDEV_MORE.xaml
	/// </summary>
	public partial class SETUP_WIZ_EXTERNAL_MEASDEV_MORE : Window
	{
		public SETUP_WIZ_EXTERNAL_MEASDEV_MORE()
		{
			this.InitializeComponent();
		}
	}
}
