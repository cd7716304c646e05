/*
 * WPF window backed by XAML; constructing it only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;


namespace wpfdialogs
{
	/// <summary>
	/// MEASURE_CHART.xaml の相互作用ロジック
	/// </summary>
	public partial class MEASURE_CHART : Window
	{
		public MEASURE_CHART()
		{
			// This must run before any named element of the window is used.
			InitializeComponent();
		}
	}
}
