/*
 * Code-behind for a WPF window; this part only builds the window from its XAML markup when it is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32;


namespace wpfdialogs
{
//────────────────────────────────────────────────────────────────────────────────
		public partial class PRINT_ON_EPSON_ADVANCED : Window
		{
		public PRINT_ON_EPSON_ADVANCED()
			{
			// Loads the markup, so named controls exist only after this call.
			this.InitializeComponent();
			}
		}
//────────────────────────────────────────────────────────────────────────────────
}
