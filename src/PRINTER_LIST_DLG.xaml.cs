/*
 * WPF window whose constructor loads its XAML-defined controls and does nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Drawing.Printing;

namespace wpfdialogs
{
	/// <summary>
	/// PRINTER_LIST_DLG.xaml の相互作用ロジック
	/// </summary>
	public partial class PRINTER_LIST_DLG : Window
	{
		public PRINTER_LIST_DLG()
		{
			// Parses the markup and connects the named elements and event handlers it declares.
			InitializeComponent();
		}
	}
}
