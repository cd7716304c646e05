/*
 * Code-behind for a window that adds nothing beyond loading its XAML layout.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Media;



namespace wpfdialogs {
	/// <summary>
	/// SCATTERPROOF_EDIT_ACT.xaml の相互作用ロジック
	/// </summary>
	public partial class SCATTERPROOF_EDIT_ACT : Window {
		
		public SCATTERPROOF_EDIT_ACT() {
			// Any code that uses named elements must come after this call.
			InitializeComponent();
		}

	}
}
