/*
 * User control code-behind adding nothing beyond loading its markup-defined content.
 */
using System.Windows.Controls;

namespace wpfdialogs
{
    /// <summary>
    /// Interaktionslogik für PR_EPSON_SC_S80600.xaml
    /// </summary>
    public partial class PR_EPSON_SC_S80600 : UserControl
    {
        public PR_EPSON_SC_S80600()
        {
            // Fields for named markup elements are only assigned once this generated call has run.
            InitializeComponent();
        }
    }
}
