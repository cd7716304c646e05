/*
 * WPF window whose constructor only builds the layout declared in its paired XAML and adds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Microsoft.Win32;

namespace wpfdialogs

{
	/// <summary>
	/// Interaction logic for ROLAND_JOB_ANALYSER.xaml
	/// </summary>
	public partial class ROLAND_JOB_ANALYSER : Window
	{
		public ROLAND_JOB_ANALYSER()
		{
			this.InitializeComponent();
		}
	}
}
