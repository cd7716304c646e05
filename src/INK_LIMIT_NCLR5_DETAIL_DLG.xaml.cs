/*
 * Code-behind for a WPF window that only builds its XAML-defined layout on construction.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace wpfdialogs {
  public partial class INK_LIMIT_NCLR5_DETAIL_DLG : System.Windows.Window {


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public INK_LIMIT_NCLR5_DETAIL_DLG() : base() {
      // Loads the XAML markup and creates its named elements, so those elements exist only after
      // this call.
      InitializeComponent();
    }
  }
}
