using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;      /* for wizard layout messing */
using System.Windows.Media;      /* for wizard layout messing */
using System.Windows.Media.Animation;  /* for wizard layout messing */
using System.Windows.Shapes;            /* for wizard layout messing */
using System.Windows.Media.Imaging;     /* for image */


namespace wpfdialogs
{
    /// <summary>
    /// Interaction logic for LIN_WIZ_PROP_SHEET.xaml
    /// </summary>
	public partial class LIN_WIZ_PROP_SHEET : System.Windows.Window
    {
	  /// <summary>
	  /// Fixed 520 by 400, non-resizable, so pages in TAB get no extra room.
	  /// </summary>
	  public LIN_WIZ_PROP_SHEET()
      {
			// TAB and the wizard buttons are null until this runs.
			InitializeComponent();
      }
    }
}
