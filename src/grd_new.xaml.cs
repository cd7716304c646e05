/*
 * Window with no code of its own beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	/// <summary>
	/// GRD_NEW.xaml の相互作用ロジック
	/// </summary>
	public partial class GRD_NEW : Window
	{
		public GRD_NEW()
		{
			this.InitializeComponent();
		}
	}
}
