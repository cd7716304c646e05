/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Media;



namespace wpfdialogs {
	/// <summary>
	/// PR_SCREENOUT_2.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_SCREENOUT_2 : System.Windows.Controls.UserControl {

		public PR_SCREENOUT_2() {
			// Creates the elements declared in markup and assigns their named fields.
			InitializeComponent();
		}

	}
}
