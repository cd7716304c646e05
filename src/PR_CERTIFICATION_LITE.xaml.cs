/*
 * Code-behind for a WPF UserControl, not a window; construction only loads its XAML content.
 */
using System.Windows.Controls;
using System.Windows;

namespace wpfdialogs
{
	public partial class PR_CERTIFICATION_LITE : UserControl
	{
		public PR_CERTIFICATION_LITE()
		{
			InitializeComponent();
		}
	}
}
