namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// RFP_CCS
    /// </summary>
    public partial class RFP_CCS : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RFP_CCS" /> class.
        /// </summary>
        public RFP_CCS()
        {
            // Builds the window from XAML. LIST and the named buttons are null before this.
            this.InitializeComponent();
        }
    }
}
