/*
 * Window code-behind where construction loads the XAML markup and adds no other behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	/// <summary>
	/// GRD_INKLIN.xaml の相互作用ロジック
	/// </summary>
	public partial class GRD_INKLIN : Window
	{
		public GRD_INKLIN()
		{
			this.InitializeComponent();
		}
	}
}
