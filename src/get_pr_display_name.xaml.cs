/*
 * Window class whose constructor builds its controls from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	/// <summary>
	/// GET_PR_DISPLAY_NAME.xaml の相互作用ロジック
	/// </summary>
	public partial class GET_PR_DISPLAY_NAME : Window
	{
		public GET_PR_DISPLAY_NAME()
		{
			this.InitializeComponent();
		}
	}
}
