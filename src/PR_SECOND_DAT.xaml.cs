/*
 * WPF user control code-behind whose constructor just loads the markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs 
{
  public partial class PR_SECOND_DAT : System.Windows.Controls.UserControl 
  {
    public PR_SECOND_DAT() 
    {
      InitializeComponent();
    } 
  }
}
