/*
 * WPF user control with no logic here; constructing it loads the elements and bindings declared in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for SETUP_WIZ_SCREENOUT_2.xaml
	/// </summary>
	public partial class SETUP_WIZ_SCREENOUT_2 : UserControl
	{
		public SETUP_WIZ_SCREENOUT_2()
		{
			this.InitializeComponent();
		}
	}
}
