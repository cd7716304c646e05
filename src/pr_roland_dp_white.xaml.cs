/*
 * WPF window code-behind; the constructor builds the window from its XAML and adds nothing else.
 */
namespace wpfdialogs
{
	using System.Windows;
	using System.IO.Ports;

    /// <summary>
    /// Interaktionslogik für PR_ROLAND_DP_WHITE.xaml
    /// </summary>
    public partial class PR_ROLAND_DP_WHITE : Window
	{
		public PR_ROLAND_DP_WHITE()
		{
			this.InitializeComponent();
		}
	}
}
