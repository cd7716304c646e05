/*
 * Code-behind for a window described wholly by its XAML; only the constructor exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace wpfdialogs
{
	/// <summary>
	/// OSC_EDIT_FORM.xaml の相互作用ロジック
	/// </summary>
	public partial class OSC_EDIT_FORM : Window
	{
		public OSC_EDIT_FORM()
		{
			// Loads the XAML so the window has content to show.
			InitializeComponent();
		}
	}
}
