/*
 * WPF window code-behind that only loads its XAML-declared layout; it has no fields, methods or
 * event handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;

namespace wpfdialogs
{
	public partial class WATCHED_FOLDERS : Window
	{
		#region local vars
		#endregion // local vars

		public WATCHED_FOLDERS()
		{
			// Must run first so elements named in the markup exist before use.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
