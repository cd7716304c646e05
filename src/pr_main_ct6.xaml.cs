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
	/// pr_main_ct6.xaml の相互作用ロジック
	/// </summary>
	public partial class PR_MAIN_CT6 : Window
	{
		//コンストラクタ 
        public PR_MAIN_CT6()
		{
            InitializeComponent();
              

        }


        /// <summary>
        /// The XAML wires this handler by name, so it must stay; SelectionChanged bubbles, so inner
        /// selectors also arrive here.
        /// </summary>
        private void TAB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
	}//end of class PR_MAIN_CT6
}//end of namespace
