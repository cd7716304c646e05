/*
 * Code-behind for a user control whose constructor only builds the visual tree from its paired
 * XAML.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Threading;

namespace wpfdialogs
{
		//------------------------------------------------------------------------------------------------------
	public partial class SETUP_WIZ_PRI_SELECT : UserControl
	{

		//------------------------------------------------------------------------------------------------------
		public SETUP_WIZ_PRI_SELECT()
		{
			// Elements declared in the markup exist only after this call returns.
			InitializeComponent();
		}

	}

}
