/********************************************************************/
/* INK_LIMIT_NCLR6_DETAIL_DLG.xaml.cs                               */
/********************************************************************/
using System.Windows;

namespace wpfdialogs
{
    public partial class INK_LIMIT_NCLR6_DETAIL_DLG : System.Windows.Window
    {
        /// <summary>
        /// Builds the dialog window from its markup, adding no behaviour beyond the generated
        /// component setup.
        /// </summary>
        public INK_LIMIT_NCLR6_DETAIL_DLG()
        {
            // Loads the XAML-defined content, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
