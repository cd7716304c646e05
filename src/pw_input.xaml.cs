namespace wpfdialogs
{
	using System.Windows;
	using System.IO.Ports;

    /// <summary>
    /// Interaktionslogik für PW_INPUT.xaml
    /// </summary>
    public partial class PW_INPUT : Window
	{
		public PW_INPUT()
		{
			// Fills NSC_LAB_L and the other named fields, so it must come first.
			this.InitializeComponent();
		}
	}
}
