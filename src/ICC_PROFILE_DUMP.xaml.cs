using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for ICC_PROFILE_DUMP.xaml
    /// </summary>
    public partial class ICC_PROFILE_DUMP : Window
    {
        /// <summary>
        /// Sizes to its content; the 520-wide zero-height canvases set a minimum width.
        /// </summary>
        public ICC_PROFILE_DUMP()
        {
            InitializeComponent();
        }
    }
}
