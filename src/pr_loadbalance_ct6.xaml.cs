/*
 * WPF user control code-behind whose only logic is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace wpfdialogs
{
	/// <summary>
	/// Interaction logic for pr_loadbalance_ct6.xaml
	/// </summary>
	public partial class PR_LOADBALANCE_CT6 : UserControl
	{
        public PR_LOADBALANCE_CT6()
        {
            // Named elements stay null until this returns.
            this.InitializeComponent();
        }
    }
}
