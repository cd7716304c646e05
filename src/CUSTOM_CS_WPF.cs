namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// CUSTOM_CS
    /// </summary>
    public partial class CUSTOM_CS : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CUSTOM_CS" /> class.
        /// </summary>
        public CUSTOM_CS()
        {
            // Builds the window from XAML. CS_LIST, CHANNEL_LIST and every named text box are null
            // before this.
            this.InitializeComponent();
        }
    }
}
