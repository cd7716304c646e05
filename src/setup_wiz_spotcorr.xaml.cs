/*
 * Code-behind for a user control whose constructor only loads its paired XAML, so all visible
 * content is declared in the markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace wpfdialogs
{
		//------------------------------------------------------------------------------------------------------
	public partial class SETUP_WIZ_SPOTCORR : UserControl
	{

		//------------------------------------------------------------------------------------------------------
		public SETUP_WIZ_SPOTCORR()
		{
			// Without this call the named elements of the markup stay null and the control shows
			// nothing.
			InitializeComponent();
		}
	}

}
