/*
 * Window code-behind with no handlers, so everything it shows comes from its XAML definition.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace wpfdialogs
{
	/// <summary>
	/// GFX_CUSTOMIZECOL.xaml の相互作用ロジック
	/// </summary>
	public partial class GFX_CUSTOMIZECOL : Window
	{
		public GFX_CUSTOMIZECOL()
		{
			this.InitializeComponent();
		}
	}
}
