/*
 * Window class that does nothing beyond building its XAML-declared layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	/// <summary>
	/// GRD_DOTGAIN.xaml の相互作用ロジック
	/// </summary>
	public partial class GRD_DOTGAIN : Window
	{
		public GRD_DOTGAIN()
		{
			this.InitializeComponent();
		}
	}
}
