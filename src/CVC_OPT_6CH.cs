/*
 * Window whose constructor only builds the content defined in its markup.
 */
namespace wpfdialogs
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CVC_OPT_6CH : Window
    {
        public CVC_OPT_6CH()
        {
            InitializeComponent();
        }
    }
}
