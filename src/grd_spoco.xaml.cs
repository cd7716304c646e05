/*
 * Window code-behind whose XAML controls would never be created without the InitializeComponent
 * call.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	/// <summary>
	/// GRD_SPOCO.xaml の相互作用ロジック
	/// </summary>
	public partial class GRD_SPOCO : Window
	{
		public GRD_SPOCO()
		{
			this.InitializeComponent();
		}
	}
}
