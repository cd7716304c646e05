/*
 * Code-behind whose constructor only builds the element declared in its XAML markup.
 */
using Microsoft.Win32;

namespace wpfdialogs
{
    public partial class COST_LOG
    {
        public COST_LOG()
        {
            InitializeComponent();
        }
    }
}
