/*
 * Two user controls share one code file, and each constructor only loads its own paired XAML;
 * neither class holds state or logic here.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace wpfdialogs
{
	//---------------------------------------------------------------------------------------------------------
	public partial class SETUP_WIZ_SELECT_PRINT_METHOD : UserControl
	{

		//---------------------------------------------------------------------------------------------------------
		public SETUP_WIZ_SELECT_PRINT_METHOD()
		{
			// Loads the markup bound to this class; each partial class needs its own call because
			// each is paired with a separate XAML file.
			InitializeComponent();
		}

	}

		//---------------------------------------------------------------------------------------------------------
	public partial class SETUP_WIZ_SELECT_PRINT_METHOD_LP : UserControl
	{

		//---------------------------------------------------------------------------------------------------------
		public SETUP_WIZ_SELECT_PRINT_METHOD_LP()
		{
			// Same step for the second control, which builds its own element tree from its own
			// markup.
			InitializeComponent();
		}

	}

}
