/*
 * Code-behind for a window whose constructor only loads its paired XAML, leaving display to
 * whatever code creates it.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Threading;

namespace wpfdialogs
{
		//---------------------------------------------------------------------------------------------------------
	public partial class SPOT_GRD : Window
	{

		//---------------------------------------------------------------------------------------------------------
		public SPOT_GRD()
		{
			// Creates the elements declared in the markup before the window can be shown.
			InitializeComponent();
		}	

	}

}
