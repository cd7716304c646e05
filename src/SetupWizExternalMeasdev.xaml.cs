/*
 * WPF user control with no code-side behaviour; the constructor builds the elements declared in
 * its XAML, which holds all content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for SETUP_WIZ_EXTERNAL_MEASDEV.xaml
	/// </summary>
	public partial class SETUP_WIZ_EXTERNAL_MEASDEV : UserControl
	{
		public SETUP_WIZ_EXTERNAL_MEASDEV()
		{
			this.InitializeComponent();
		}
	}
}
