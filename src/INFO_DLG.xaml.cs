using System.Windows;

namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for INFO_DLG.xaml
    /// </summary>
    public partial class INFO_DLG : Window
    {
        public INFO_DLG()
        {
            // Set EDIT's text only after this call; EDIT is null before it.
            InitializeComponent();
        }
    }
}
