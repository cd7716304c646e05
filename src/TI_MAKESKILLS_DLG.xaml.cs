/*
 * WPF window code-behind that only builds its XAML-defined layout and keeps no state.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class TI_MAKESKILLS_DLG : Window
	{
		#region local vars
		#endregion // local vars

		public TI_MAKESKILLS_DLG()
		{
			// Builds this window's controls from its markup.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
