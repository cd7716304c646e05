/*
 * Code-behind for a window whose constructor only loads its paired XAML; no input is read or
 * checked here.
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
	public partial class USER_DEF_PW : Window
	{

		//---------------------------------------------------------------------------------------------------------
		public USER_DEF_PW()
		{
			// Loads the markup, and named controls become usable only once this returns.
			this.InitializeComponent();
		}

	}
}
