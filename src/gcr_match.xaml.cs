/*
 * Window code-behind whose only logic is loading the layout its XAML defines.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs
{
	/// <summary>
	/// GCR_MATCH.xaml の相互作用ロジック
	/// </summary>
	public partial class GCR_MATCH : Window
	{
		public GCR_MATCH()
		{
			this.InitializeComponent();
		}
	}
}
