/*
 * Window whose constructor just loads the controls declared in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs
{
	/// <summary>
	/// GFX_FORMATCOL.xaml の相互作用ロジック
	/// </summary>
	public partial class GFX_FORMATCOL : Window
	{
		public GFX_FORMATCOL()
		{
			this.InitializeComponent();
		}
	}
}
