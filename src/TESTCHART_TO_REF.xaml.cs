/*
 * WPF window code-behind that only loads its XAML-defined layout and holds no state.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class TESTCHART_TO_REF : Window
	{
		#region local vars
		#endregion // local vars

		public TESTCHART_TO_REF()
		{
			// Must run before any named element of the window is touched.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
