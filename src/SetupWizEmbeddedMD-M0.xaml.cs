/*
 * WPF user control, placed inside another element rather than shown alone, whose constructor only
 * builds the layout from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for SETUP_WIZ_EMBEDDED_MD_M0.xaml
	/// </summary>
	public partial class SETUP_WIZ_EMBEDDED_MD_M0 : UserControl
	{
		public SETUP_WIZ_EMBEDDED_MD_M0()
		{
			this.InitializeComponent();
		}
	}
}
