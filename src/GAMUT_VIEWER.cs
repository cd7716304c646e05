/*
 * Code-behind for a WPF window that builds its markup-defined content and, through a
 * scroll-changed handler, keeps a scrolled view pinned to its bottom whenever that content grows.
 */
namespace wpfdialogs
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Forms;
    using System.Windows.Threading;

    using Binding = System.Windows.Data.Binding;
    using CheckBox = System.Windows.Controls.CheckBox;
    using ComboBox = System.Windows.Controls.ComboBox;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using DataFormats = System.Windows.DataFormats;
    using DataObject = System.Windows.DataObject;
    using DragDropEffects = System.Windows.DragDropEffects;
    using HorizontalAlignment = System.Windows.HorizontalAlignment;
    using IDataObject = System.Windows.IDataObject;
    using MessageBox = System.Windows.MessageBox;
    using MouseButtons = System.Windows.Forms.MouseButtons;
    using VerticalAlignment = System.Windows.VerticalAlignment;

    public partial class GAMUT_VIEWER : Window
    {
        #region Constructor

        public GAMUT_VIEWER()
        {
            InitializeComponent();
        }

        #endregion

        #region TextBox_ScrollToEnd

        /// <summary>
        /// Acts only when the content height has grown, so user scrolling or shrinking content
        /// leaves the scroll position where it is.
        /// </summary>
        private void TextBox_ScrollToEnd(object sender, ScrollChangedEventArgs e)
        {
            if (e.ExtentHeightChange > 0.0)
            {
                // OriginalSource is cast directly, so the event must come from a ScrollViewer; any
                // other source throws InvalidCastException.
                var scroll_view = (ScrollViewer)e.OriginalSource;
                scroll_view.ScrollToEnd();
            }
        }

        #endregion
    }
}
