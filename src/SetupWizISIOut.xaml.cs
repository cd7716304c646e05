/*
 * WPF user control whose constructor only builds its XAML-declared elements; named children are
 * null before that call.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for SETUP_WIZ_ISIOUT.xaml
	/// </summary>
	public partial class SETUP_WIZ_ISIOUT : UserControl
	{
		public SETUP_WIZ_ISIOUT()
		{
			this.InitializeComponent();
		}
	}
}
