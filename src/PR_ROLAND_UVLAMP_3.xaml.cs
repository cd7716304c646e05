/*
 * Code-behind for a window whose layout is defined in its XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Media;



namespace wpfdialogs {
	/// <summary>
	/// PR_ROLAND_UVLAMP_3.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_ROLAND_UVLAMP_3 : Window {

		public PR_ROLAND_UVLAMP_3() {
			// Builds the window's content from markup before the window can be shown.
			InitializeComponent();
		}

	}
}
