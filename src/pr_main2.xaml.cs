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
	/// pr_main2.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_MAIN2 : Window
	{
		//コンストラクタ 
        public PR_MAIN2()
		{
            // Loads pr_main2.xaml; PRINTER, DORVOTRO_PRINTER and TAB are null before this returns.
            InitializeComponent();
              

        }


        


	}//end of class PR_MAIN2
}//end of namespace
