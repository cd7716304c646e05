/*
 * WPF window code-behind that only loads its layout from XAML and adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class TIMETRIGGERED_CALIB_DLG : Window
	{
		#region local vars
		#endregion // local vars

		public TIMETRIGGERED_CALIB_DLG()
		{
			// Creates the XAML-declared controls before anything can reference them.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
