namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// CREATE_WEDGE
    /// </summary>
    public partial class CREATE_WEDGE : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CREATE_WEDGE" /> class.
        /// </summary>
        public CREATE_WEDGE()
        {
            // Loads the XAML. MEAS_DEV_NAME and COL_WEDGE_NAME are null until this call returns.
            this.InitializeComponent();
        }
    }
}
