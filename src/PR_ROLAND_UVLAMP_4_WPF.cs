namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;



    /// <summary>
    /// PR_ROLAND_UVLAMP_4
    /// </summary>
    public partial class PR_ROLAND_UVLAMP_4 : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PR_ROLAND_UVLAMP_4" /> class.
        /// </summary>
        public PR_ROLAND_UVLAMP_4()
        {
            // Loads the XAML. The segment combo boxes and intensity scroll bars are null until it
            // runs.
            this.InitializeComponent();
        }
    }
}
