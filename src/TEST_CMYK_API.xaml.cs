/*
 * WPF window whose code-behind only builds its XAML-declared layout, with no fields or handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	public partial class TEST_CMYK_API : Window
	{
		#region local vars
		#endregion // local vars

		public TEST_CMYK_API()
		{
			// Loads the markup layout for this window.
			InitializeComponent();
		}

		#region local methods
		#endregion // local methods

		#region EventHandlers
		#endregion // EventHandlers
	}
}
