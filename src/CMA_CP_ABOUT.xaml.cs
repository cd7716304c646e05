/*
 * WPF window that loads its XAML and opens a clicked hyperlink's target through Process.Start.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace wpfdialogs
{
	public partial class CMA_CP_ABOUT : Window
	{
		public CMA_CP_ABOUT()
		{
			InitializeComponent();
		}

		void Hyperlink_Click(Object sender, RoutedEventArgs e)
		{
			// The sender must be a Hyperlink with NavigateUri set, otherwise this line throws.
			Process.Start(((System.Windows.Documents.Hyperlink)sender).NavigateUri.ToString());
		}
	}
}
