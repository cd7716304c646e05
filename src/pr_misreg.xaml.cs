using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Printing;
using System.ComponentModel.Design;



namespace wpfdialogs
{
	/// <summary>
	/// pr_misreg.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_MISREG : Window
	{
		//コンストラクタ 
        public PR_MISREG()
		{
			// Offset and scale sliders, spinners and text boxes are null before this runs.
			this.InitializeComponent();
		
		}
		
	}//end of class PR_MISREG
}//end of namespace
