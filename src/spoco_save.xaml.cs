/*
 * Code-behind for a window whose constructor only loads its paired XAML; nothing here opens the
 * window or reads a result from it.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Data.SqlClient;

namespace wpfdialogs
{
		//---------------------------------------------------------------------------------------------------------
	public partial class SPOCO_SAVE : Window
	{

		//-----------------------------------------------------------------------------------------------------
		public SPOCO_SAVE()
		{
			// Builds the window from its markup, and must come before any access to named
			// elements.
			this.InitializeComponent();
		}

	}

}
