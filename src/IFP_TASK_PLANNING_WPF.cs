namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// IFP_TASK_PLANNING
    /// </summary>
    public partial class IFP_TASK_PLANNING : System.Windows.Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IFP_TASK_PLANNING" /> class.
        /// </summary>
        public IFP_TASK_PLANNING()
        {
            // Loads the XAML. Both day-checkbox rows and the hour and minute scroll bars are null
            // before this call.
            this.InitializeComponent();
        }
    }
}
