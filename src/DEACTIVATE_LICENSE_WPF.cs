namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DEACTIVATE_LICENSE
    /// </summary>
    public partial class DEACTIVATE_LICENSE : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DEACTIVATE_LICENSE" /> class.
        /// </summary>
        public DEACTIVATE_LICENSE()
        {
            // Loads the XAML. The progress bar and the text block above it are null until it runs.
            this.InitializeComponent();
        }
    }
}
