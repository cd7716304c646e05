/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Printing;
using System.ComponentModel.Design;


namespace wpfdialogs
{
	/// <summary>
	/// pr_papier.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_PAPIER : UserControl
	{
        public PR_PAPIER()
		{
			// Loads the XAML tree and connects its named elements.
			this.InitializeComponent();
		
		}
}

}
