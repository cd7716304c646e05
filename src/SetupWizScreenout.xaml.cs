/*
 * WPF user control whose only code builds the XAML layout, so every visible element comes from the
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for SETUP_WIZ_SCREENOUT.xaml
	/// </summary>
	public partial class SETUP_WIZ_SCREENOUT : UserControl
	{
		public SETUP_WIZ_SCREENOUT()
		{
			this.InitializeComponent();
		}
	}
}
