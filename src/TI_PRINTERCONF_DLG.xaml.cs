/*
 * WPF window whose code-behind only loads its XAML layout, with no fields or event handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class TI_PRINTERCONF_DLG : Window
	{
		#region local vars
		#endregion // local vars

		public TI_PRINTERCONF_DLG()
		{
			// Instantiates the controls declared in markup.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
