/*
 * Window class with no logic of its own beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace wpfdialogs
{
	/// <summary>
	/// MEASURE_IMPIKA.xaml の相互作用ロジック
	/// </summary>
	public partial class MEASURE_IMPIKA : Window
	{
		public MEASURE_IMPIKA()
		{
			// Creates the visual tree and assigns named XAML elements to fields.
			InitializeComponent();
		}
	}
}
