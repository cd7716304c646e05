/*
 * Code-behind for a WPF window whose constructor only loads its paired XAML, so layout and content
 * come entirely from the markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace wpfdialogs
{
		//---------------------------------------------------------------------------------------------------------
	public partial class Host_window_for_usercontrol : Window
	{
		//---------------------------------------------------------------------------------------------------------
		public Host_window_for_usercontrol()
		{
			// Must run first in the constructor, because elements named in the markup are null
			// until it does.
			InitializeComponent();
		}
	}
}
