namespace wpfdialogs
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaktionslogik für PR_DP_SPOCO.xaml
	/// </summary>
	public partial class PR_DP_SPOCO : UserControl
	{
		public PR_DP_SPOCO()
		{
			// Fields like WHITE_GROUP and SPOT_TAB are null until this call assigns them.
			this.InitializeComponent();
		}
	}
}
