namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// PL_LOGIN
    /// </summary>
    public partial class PL_LOGIN : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PL_LOGIN" /> class.
        /// </summary>
        public PL_LOGIN()
        {
            // Builds the window from XAML. EDIT_PASSWORD and the other named fields are null until
            // then.
            this.InitializeComponent();
        }
    }
}
