/*
 * Code-behind for a user control whose content comes from its XAML markup.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Media;



namespace wpfdialogs {
	/// <summary>
	/// PR_MUTOH_VJ.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_MUTOH_VJ : System.Windows.Controls.UserControl {

		public PR_MUTOH_VJ() {
			// Loads the markup; named elements stay null until this runs.
			InitializeComponent();
		}

	}
}
