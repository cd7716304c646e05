/*
 * Code-behind for a user control with no logic beyond loading its markup.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Media;



namespace wpfdialogs {
	/// <summary>
	/// PR_SCREENOUT.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_SCREENOUT : System.Windows.Controls.UserControl {

		public PR_SCREENOUT() {
			// Without this call the control would have no content.
			InitializeComponent();
		}

	}
}
