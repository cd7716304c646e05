/*
 * WPF window code-behind that only builds its layout from XAML and adds no state or handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace wpfdialogs
{
	public partial class WATCHED_FOLDERS_JOBS : Window
	{
		#region local vars
		#endregion // local vars

		public WATCHED_FOLDERS_JOBS()
		{
			// Creates the markup-declared controls for this window.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
