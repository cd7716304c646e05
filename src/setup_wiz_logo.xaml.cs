/*
 * Code-behind for a WPF user control whose constructor only loads its paired XAML, so everything
 * it shows is declared in the markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Markup;

namespace wpfdialogs
{
		//---------------------------------------------------------------------------------------------------------
	public partial class setup_wiz_logo : UserControl
	{

		//---------------------------------------------------------------------------------------------------------
		public setup_wiz_logo()
		{
			// Loads and connects the markup; without this call the control renders none of its
			// declared content.
			InitializeComponent();
		}

	}

}
