/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Drawing.Printing;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace wpfdialogs
{
	/// <summary>
	/// pr_kalib.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_KALIB : UserControl
	{
        public PR_KALIB()
		{
			// Builds the control's visual tree and named elements from XAML.
			this.InitializeComponent();
		
		}
	}
}
