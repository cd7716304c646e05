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
	/// pr_main.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_MAIN : Window
	{
		//コンストラクタ 
        public PR_MAIN()
		{
            // Loads pr_main.xaml; code touching FILE, PRINTER or COPIES must follow this call.
            InitializeComponent();
              

        }
		
    }//end of class PR_MAIN
}//end of namespace
