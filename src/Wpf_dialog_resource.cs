/*
 * Connects the controls of a WPF dialog to a host callback. wire_events looks at each element's
 * type, adjusts a few control defaults and attaches handlers. Each handler turns a WPF event or a
 * Win32 message into a call of m_event_callback carrying m_event_callback_ctx, an event code, the
 * element's tag user data and two integers. Elements are identified by their Tag, which
 * wire_events clears and most handlers skip while null, so tag data must be assigned after wiring
 * before events reach the host. Some data travels through fields rather than arguments: the host
 * reads m_dropped_files or m_navigation_uri, and may set m_navigation_need_cancel during the
 * callback. window_Loaded places the window and hooks Win32 messages, retarget_dialog rebinds the
 * callbacks and wires a new control tree, and fields keep mouse position, cursor and help state
 * between events.
 */
using Microsoft.Web.WebView2.Core;
using Dorvotro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml;


namespace wpfdialogs
{
    /// <summary>
    /// Per-dialog state shared by all handlers below: the window, the callback with its context,
    /// and values gathered while wiring controls, such as the help string and whether an IDOK
    /// button exists.
    /// </summary>
    public class Wpf_dialog_resource
    {
        /// <summary>
        /// Window whose HWND send_cancel_event and window_LocationChanged look up, so it must be
        /// set before either runs.
        /// </summary>
        public Window m_wpf_window;
        /// <summary>
        /// User control whose Content retarget_dialog walks when a wizard template is retargeted.
        /// </summary>
        public UserControl m_retarget_control;
        /// <summary>
        /// Tab control whose selected page get_tab_help_id asks for a help id; retarget_dialog
        /// resets it to null.
        /// </summary>
        public TabControl m_tab_control;
        /// <summary>
        /// Name-to-element map taken from the retarget info; retarget_dialog wires each value that
        /// is a FrameworkElement.
        /// </summary>
        public Dictionary<string, object> m_retarget_name_map;
        /// <summary>
        /// Set by retarget_dialog when the retarget flags include k_all_target_controls and every
        /// element under the target content was wired.
        /// </summary>
        public bool m_use_all_retarget_controls;
        public string m_app_name;
        public string m_wizard_title;
        public IntPtr m_last_active_window;
        public IntPtr m_previous_owner;
        /// <summary>
        /// Host callback; its bool result is used by some handlers as the Handled or Cancel answer.
        /// Several handlers do nothing while it is null.
        /// </summary>
        public On_event m_event_callback;
        public On_notify m_notify_callback;
        /// <summary>
        /// Opaque context passed back unchanged as the first argument of every m_event_callback
        /// call.
        /// </summary>
        public IntPtr m_event_callback_ctx;
        /// <summary>
        /// Cleared both when the window closes and when the dialog is retargeted.
        /// </summary>
        public bool m_keep_visible;
        public int m_wpf_dialog_handle;
        /// <summary>
        /// Placement read by window_Loaded: a size_x of -1 centres the window on the position,
        /// positive width and height place it exactly, anything else centres it.
        /// </summary>
        public int m_first_window_pos_x;
        public int m_first_window_pos_y;
        public int m_first_window_size_x;
        public int m_first_window_size_y;
        /// <summary>
        /// Help id text taken from the Tag of a button named ID_HELP; button_Click parses it as an
        /// integer when the selected tab gives no numeric help id.
        /// </summary>
        public string m_help_string;
        /// <summary>
        /// Paths from the last file drop; the k_file_dropped event carries no data, so the host
        /// reads them from here.
        /// </summary>
        public string[] m_dropped_files;
        /// <summary>
        /// Set when a button named IDOK is wired; it makes Enter in a data grid send k_ok_combo.
        /// </summary>
        public bool m_has_ok_button;

        public List<UserControl> m_wpf_usercontrols = new List<UserControl>();

        /// <summary>
        /// Where the pointer lies in a cursor area: inside it, or within the area's hit distance of
        /// an edge or corner. Low and high refer to the minimum and maximum x and y bounds.
        /// setup_cursor_for_pos maps each value to a resize cursor.
        /// </summary>
        private enum Cursor_hit_type
        {
            k_undefined,
            k_inside,
            k_low_xy,
            k_low_y,
            k_low_y_high_x,
            k_high_x,
            k_high_xy,
            k_high_y,
            k_low_x_high_y,
            k_low_x,
        }

        /// <summary>
        /// Attaches handlers by element type and returns true on every path, so it can serve as the
        /// visitor in retarget_dialog's element walk. Most branches return once matched. Expander,
        /// GroupBox, WebBrowser, WebView2 and MenuItem do not return, so later type checks still
        /// run for them.
        /// </summary>
        public bool wire_events(FrameworkElement p_element)
        {
            // The Tag holds a string here only for ID_HELP. It is cleared because the handlers
            // cast any non-null Tag to tag data, and a string there would fail that cast.
            string tag_string = p_element.Tag as string;
            p_element.Tag = null;

            // A context menu declared on the element gets an opening handler that reports the
            // cursor position, and its items are wired as private to this element.
            ContextMenu context_menu = p_element.ContextMenu;
            if (context_menu != null)
            {
                p_element.ContextMenuOpening += context_menu_opening;
                wire_context_menu(p_element, context_menu, true);
            }

            // Text boxes report text changes and focus loss, and select their text on focus;
            // returning here stops the remaining type checks.
            TextBox text_box = p_element as TextBox;
            if (text_box != null)
            {
                text_box.TextChanged += control_TextChanged;
                text_box.LostKeyboardFocus += framework_element_LostKeyboardFocus;
                text_box.GotKeyboardFocus += framework_element_GotKeyboardFocus;
                return true;
            }

            PasswordBox password_box = p_element as PasswordBox;
            if (password_box != null)
            {
                password_box.PasswordChanged += control_TextChanged;
                password_box.LostKeyboardFocus += framework_element_LostKeyboardFocus;
                password_box.GotKeyboardFocus += framework_element_GotKeyboardFocus;
                return true;
            }

            Button button = p_element as Button;
            if (button != null)
            {
                // A help button only records its Tag when the Tag is a non-empty string; an
                // earlier value stays otherwise.
                if (p_element.Name == "ID_HELP" && !string.IsNullOrEmpty(tag_string))
                {
                    m_help_string = tag_string;
                }

                if (p_element.Name == "IDOK")
                {
                    m_has_ok_button = true;
                }

                button.Click += button_Click;
                return true;
            }

            // Reached only for toggle buttons such as check boxes and radio buttons; Button was
            // handled above, and ToggleButton does not derive from it.
            ToggleButton toggle_button = p_element as ToggleButton;
            if (toggle_button != null)
            {
                toggle_button.Click += button_Click;

                CheckBox check_box = toggle_button as CheckBox;
                // In a right-to-left check box the check mark glyph would be mirrored, so its Path
                // is set back to left-to-right. If the template has not been applied yet, FindName
                // returns null and the fix is retried on Loaded.
                if (check_box != null && check_box.FlowDirection == FlowDirection.RightToLeft)
                {
                    Path path = check_box.Template.FindName("optionMark", check_box) as Path;

                    if (path == null)
                    {
                        check_box.Loaded += check_box_Loaded;
                    }
                    else
                    {
                        path.FlowDirection = FlowDirection.LeftToRight;
                    }
                }

                return true;
            }

            Expander expander = p_element as Expander;
            if (expander != null)
            {
                expander.Expanded += expander_Changed;
                expander.Collapsed += expander_Changed;
            }

            // A sibling in the same Panel named after the combo plus "_EDCOMBO" turns the combo
            // editable and is hidden. For example, a combo named Units looks for Units_EDCOMBO.
            // Hidden, unlike Collapsed, keeps the sibling's layout space.
            ComboBox combo_box = p_element as ComboBox;
            if (combo_box != null)
            {
                Panel parent_panel = combo_box.Parent as Panel;
                if (parent_panel != null)
                {
                    string child_name = combo_box.Name + "_EDCOMBO";
                    for (int I = 0; I < parent_panel.Children.Count; I++)
                    {
                        FrameworkElement child = parent_panel.Children[I] as FrameworkElement;
                        if (child != null)
                        {
                            if (child.Name == child_name)
                            {
                                child.Visibility = Visibility.Hidden;
                                combo_box.IsEditable = true;
                                break;
                            }
                        }
                    }
                }

                combo_box.SelectionChanged += combobox_SelectionChanged;
                combo_box.LostKeyboardFocus += framework_element_LostKeyboardFocus;
                // The editable combo's inner text box raises TextChanged, which bubbles; a handler
                // added with AddHandler on the combo catches it with the combo as sender.
                combo_box.AddHandler(TextBoxBase.TextChangedEvent, new RoutedEventHandler(control_TextChanged));
                // Opening the drop-down notifies the host before the list is shown.
                combo_box.DropDownOpened += combobox_DropDownOpened;
                return true;
            }

            GroupBox group_box = p_element as GroupBox;
            if (group_box != null)
            {
                // The hit-test change needs the template's visual tree, which only exists once the
                // group box has loaded.
                group_box.Loaded += group_box_Loaded;
            }

            RangeBase range_base = p_element as RangeBase;
            if (range_base != null)
            {
                ScrollBar scroll_bar = range_base as ScrollBar;
                if (scroll_bar != null)
                {
                    // A scroll bar still at 0 to 1 with a 0.1 step gets whole-number steps. A
                    // vertical one runs from -10 to 0 and a horizontal one from 0 to 10, each
                    // moving 1 per line command.
                    if (scroll_bar.Minimum == 0 && scroll_bar.Maximum == 1 && scroll_bar.SmallChange == 0.1)
                    {
                        if (scroll_bar.Orientation == Orientation.Vertical)
                        {
                            scroll_bar.Minimum = -10;
                            scroll_bar.Maximum = 0;
                        }
                        else
                        {
                            scroll_bar.Maximum = 10;
                        }
                        scroll_bar.SmallChange = 1.0;
                    }

                    // Preview command handling lets line presses at either end be reported even
                    // though the value cannot change there.
                    scroll_bar.AddHandler(CommandManager.PreviewExecutedEvent, new ExecutedRoutedEventHandler(scrollbar_preview_executed));
                }
                else
                {
                    // Other range controls, such as sliders, still using a 0.1 small step get
                    // steps of 1 and 10.
                    if (range_base.SmallChange == 0.1)
                    {
                        range_base.SmallChange = 1.0;
                        range_base.LargeChange = 10.0;
                    }
                }

                range_base.ValueChanged += rangebase_Changed;
                return true;
            }

            DataGrid data_grid = p_element as DataGrid;
            if (data_grid != null)
            {
                data_grid.SelectionChanged += datagrid_SelectionChanged;
                data_grid.MouseDoubleClick += datagrid_MouseDoubleClick;
                data_grid.PreviewMouseLeftButtonDown += datagrid_PreviewMouseLeftButtonDown;
                data_grid.MouseLeftButtonDown += datagrid_MouseLeftButtonDown;
                data_grid.PreviewKeyDown += datagrid_PreviewKeyDown;
                data_grid.Sorting += datagrid_Sorting;
                return true;
            }

            // Only an empty canvas becomes a draw area with mouse, key and size handlers; a canvas
            // with children is left unwired but still ends the type checks.
            Canvas canvas = p_element as Canvas;
            if (canvas != null)
            {
                if (canvas.Children.Count == 0)
                {
                    canvas.MouseLeftButtonDown += draw_area_LMouseDown;
                    canvas.MouseLeftButtonUp += draw_area_LMouseUp;
                    canvas.MouseMove += draw_area_MouseMove;
                    canvas.MouseLeave += draw_area_MouseLeave;
                    canvas.SizeChanged += draw_area_SizeChanged;
                    canvas.PreviewKeyDown += draw_area_PreviewKeyDown;
                }
                return true;
            }

            OpenGLHwnd opengl_hwnd = p_element as OpenGLHwnd;
            if (opengl_hwnd != null)
            {
                // The OpenGL host control gets this resource instead of WPF handlers; its messages
                // come through opengl_draw_area_msg_hook.
                opengl_hwnd.set_dialog_resource(this);
                return true;
            }

            TabControl tab_control = p_element as TabControl;
            if (tab_control != null)
            {
                // Tab changes are reported without user data, since the dialog has at most one tab
                // control of interest.
                tab_control.SelectionChanged += tabcontrol_SelectionChanged;
                return true;
            }

            WebBrowser webbrowser = p_element as WebBrowser;
            if (webbrowser != null)
            {
                webbrowser.Navigating += webbrowser_Navigating;
            }

            Microsoft.Web.WebView2.Wpf.WebView2 webview2 = p_element as Microsoft.Web.WebView2.Wpf.WebView2;
            if (webview2 != null)
            {
                // Navigation handling is attached only once the core browser exists, in
                // webview2_init_complete.
                webview2.CoreWebView2InitializationCompleted += webview2_init_complete;

                // Setup the folder to hold our user data, this makes things much happier when the
                // caller is in program files or some other place where it is not authorized to
                // create temp folders

                string user_data_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // m_app_name must be set before a WebView2 is wired, since Path.Combine rejects a
                // null part.
                user_data_folder = System.IO.Path.Combine(user_data_folder, "TALNENIX");
                user_data_folder = System.IO.Path.Combine(user_data_folder, m_app_name);

                // .Result blocks this thread until the environment is created, while
                // EnsureCoreWebView2Async is started without waiting; completion arrives through
                // CoreWebView2InitializationCompleted.
                CoreWebView2Environment webview2_environment = CoreWebView2Environment.CreateAsync(null, user_data_folder, null).Result;
                webview2.EnsureCoreWebView2Async(webview2_environment);
            }

            Shape shape = p_element as Shape;
            if (shape != null)
            {
                // Shapes report mouse events in their own coordinates, for dragging parts of a
                // drawing.
                shape.MouseLeftButtonDown += shape_LMouseDown;
                shape.MouseLeftButtonUp += shape_LMouseUp;
                shape.MouseMove += shape_MouseMove;
                return true;
            }

            MenuItem menu_item = p_element as MenuItem;
            if (menu_item != null)
            {
                // Only menu items inside a menu use the button click path; other menu items get no
                // handler here.
                if (Dlgmgr_common.is_part_of_menu(menu_item))
                {
                    menu_item.Click += button_Click;
                }
            }

            return true;
        }

        /// <summary>
        /// Wires a context menu's items at most while Wpf_dtbmgr reports its state as k_undefined.
        /// Only direct MenuItem children get the click handler, so separators and submenu items are
        /// skipped. The Tag records 0 for a menu wired as private and 1 otherwise.
        /// </summary>
        public void wire_context_menu(FrameworkElement p_element, ContextMenu p_context_menu, bool p_is_private)
        {
            Context_menu_state menu_state = Wpf_dtbmgr.get_ctx_menu_state(p_context_menu);
            if (menu_state == Context_menu_state.k_undefined)
            {
                for (int I = 0; I < p_context_menu.Items.Count; I++)
                {
                    MenuItem menu_item = p_context_menu.Items[I] as MenuItem;
                    if (menu_item != null)
                    {
                        menu_item.Click += context_menu_item_Click;
                    }
                }

                if (p_is_private)
                {
                    p_context_menu.Tag = 0;
                }
                else
                {
                    p_context_menu.Tag = 1;
                }
            }
        }

        /// <summary>
        /// Serialises a control's template as indented XAML, four spaces per level and one
        /// attribute per line, into a string.
        /// </summary>
        private string dump_control_template(Control p_control)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = new string(' ', 4);
            settings.NewLineOnAttributes = true;

            StringBuilder s = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(s, settings);
            System.Windows.Markup.XamlWriter.Save(p_control.Template, writer);

            return s.ToString();
        }

        /// <summary>
        /// Second attempt at the right-to-left check mark fix, made once the template has been
        /// applied and the glyph's Path can be found.
        /// </summary>
        private void check_box_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox check_box = sender as CheckBox;
            if (check_box != null)
            {
                Path path = check_box.Template.FindName("optionMark", check_box) as Path;

                if (path != null)
                {
                    path.FlowDirection = FlowDirection.LeftToRight;
                }
            }
        }




        /// <summary>
        /// Expanding and collapsing are both reported as a button event with no values, so the host
        /// reads the expander's state itself.
        /// </summary>
        private void expander_Changed(object sender, RoutedEventArgs e)
        {
            FrameworkElement expander = sender as FrameworkElement;
            if (m_event_callback != null && expander != null && expander.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)expander.Tag;
                m_event_callback(m_event_callback_ctx, Wpf_events.k_button_tag, tag_data.m_user_data, 0, 0);
            }
        }

        /// <summary>
        /// Reports line commands only at the end of the range. For example, on a vertical bar
        /// rewired to -10..0, LineUp at -10 cannot move the value, so no ValueChanged fires, and
        /// this handler sends the value instead. Away from the ends rangebase_Changed reports the
        /// move. Any other command, such as a page step, is sent here and may be sent again after
        /// the value changes.
        /// </summary>
        private void scrollbar_preview_executed(object sender, ExecutedRoutedEventArgs e)
        {
            ScrollBar scroll_bar = sender as ScrollBar;
            if (m_event_callback != null && scroll_bar != null && scroll_bar.Tag != null)
            {
                bool ok_to_send_notify = true;
                if (e.Command == ScrollBar.LineLeftCommand)
                {
                    if (scroll_bar.Value != scroll_bar.Minimum)
                    {
                        ok_to_send_notify = false;
                    }
                }
                else if (e.Command == ScrollBar.LineRightCommand)
                {
                    if (scroll_bar.Value != scroll_bar.Maximum)
                    {
                        ok_to_send_notify = false;
                    }
                }
                else if (e.Command == ScrollBar.LineUpCommand)
                {
                    if (scroll_bar.Value != scroll_bar.Minimum)
                    {
                        ok_to_send_notify = false;
                    }
                }
                else if (e.Command == ScrollBar.LineDownCommand)
                {
                    if (scroll_bar.Value != scroll_bar.Maximum)
                    {
                        ok_to_send_notify = false;
                    }
                }

                if (ok_to_send_notify)
                {
                    Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)scroll_bar.Tag;
                    // The value is read before the command runs, so it is the end value the bar is
                    // already at.
                    int value = Wpf_dtbmgr.get_rangecontrol_value(scroll_bar);
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_range_control_tag, tag_data.m_user_data, value, 0);
                }
            }
        }

        private void group_box_Loaded(object sender, RoutedEventArgs e)
        {
            GroupBox gb = sender as GroupBox;
            fix_groupbox_clicking(gb);
        }

        /// <summary>
        /// For a group box whose header is not plain text, makes the fourth child of the template's
        /// root grid ignore hit testing if it is a Decorator or Border, so clicks reach what lies
        /// beneath it. ApplyTemplate builds the visual tree if it is still empty. Any other
        /// template shape is left unchanged, and the method returns true either way.
        /// </summary>
        public bool fix_groupbox_clicking(FrameworkElement p_element)
        {
            GroupBox group_box = p_element as GroupBox;
            if (group_box != null)
            {
                if (!(group_box.Header is string))
                {
                    if (VisualTreeHelper.GetChildrenCount(group_box) == 0)
                    {
                        group_box.ApplyTemplate();
                    }

                    if (VisualTreeHelper.GetChildrenCount(group_box) > 0)
                    {
                        FrameworkElement el = VisualTreeHelper.GetChild(group_box, 0) as FrameworkElement;
                        if (el != null)
                        {
                            if (el is Grid)
                            {
                                Grid grid = (Grid)el;
                                if (grid.Children.Count > 3)
                                {
                                    FrameworkElement content = grid.Children[3] as FrameworkElement;
                                    if (content is Decorator || content is System.Windows.Controls.Border)
                                    {
                                        content.IsHitTestVisible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// For a grid tagged with m_no_selection, a press inside a cell is marked handled before
        /// the grid sees it, so no row becomes selected. Presses outside cells, such as on headers
        /// or scroll bars, pass through.
        /// </summary>
        private void datagrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGrid data_grid = sender as DataGrid;
            if (data_grid != null)
            {
                DataGridCell source_cell = FindParentOfType<DataGridCell>(e.OriginalSource as DependencyObject);

                Datagrid_tag_data tag_data = data_grid.Tag as Datagrid_tag_data;
                if (tag_data != null)
                {
                    if (tag_data.m_no_selection)
                    {
                        if (source_cell != null)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For grids that allow selection, a press outside any cell clears the selection.
        /// </summary>
        private void datagrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGrid data_grid = sender as DataGrid;
            if (data_grid != null)
            {
                DataGridCell source_cell = FindParentOfType<DataGridCell>(e.OriginalSource as DependencyObject);

                Datagrid_tag_data tag_data = data_grid.Tag as Datagrid_tag_data;
                if (tag_data != null)
                {
                    if (!tag_data.m_no_selection)
                    {
                        if (source_cell == null)
                        {
                            data_grid.UnselectAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without asking the host when the system menu's Close command is disabled.
        /// Otherwise it returns the host's answer to k_cancel_dialog, or true when there is no
        /// callback.
        /// </summary>
        private bool send_cancel_event()
        {
            bool notify_result = true;
            var wnd = new WindowInteropHelper(m_wpf_window);
            IntPtr hwnd = wnd.Handle;

            IntPtr system_menu = Win32.GetSystemMenu(hwnd, false);
            uint ret = Win32.GetMenuState(system_menu, (uint)Win32.SystemMenuHandler.SC_CLOSE, (uint)Win32.MenuFlags.MF_BYCOMMAND);
            // MF_DISABLED is a bit of the returned state, so it is masked rather than compared.
            if ((ret & (int)Win32.MenuFlags.MF_DISABLED) != 0)
            {
                notify_result = false;
            }

            if (notify_result && m_event_callback != null)
            {
                notify_result = m_event_callback(m_event_callback_ctx, Wpf_events.k_cancel_dialog, IntPtr.Zero, 0, 0);
            }

            return notify_result;
        }

        /// <summary>
        /// Installed by window_Loaded only when the window hosts an OpenGLHwnd. Wheel messages go
        /// to the window with focus; this forwards one to the window under the cursor when that is
        /// a different HWND and marks it handled. Other messages pass through, and the return value
        /// is zero.
        /// </summary>
        public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == Win32.WM_MOUSEWHEEL)
            {
                Win32.POINT pos;
                Win32.GetCursorPos(out pos);
                IntPtr hwndActiveWindow = Win32.WindowFromPoint(pos);

                if (hwnd != hwndActiveWindow)
                {
                    Win32.SendMessage(hwndActiveWindow, (uint)msg, wParam, lParam);
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Turns Win32 messages of the OpenGL host window into host events, provided a callback
        /// exists and the window has tag data. Button-down and move pack the position and key flags
        /// with set_win32_flags. Paint carries no values. Only wheel and key-down set handled, so
        /// other messages keep their default processing.
        /// </summary>
        public IntPtr opengl_draw_area_msg_hook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled, OpenGLHwnd ogl_hwnd)
        {
            if (m_event_callback != null && ogl_hwnd != null && ogl_hwnd.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)ogl_hwnd.Tag;

                if (msg == Win32.WM_LBUTTONDOWN)
                {
                    int mouse_x, mouse_y;
                    set_win32_flags(wParam, lParam, out mouse_x, out mouse_y);

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_lmousedown, tag_data.m_user_data, mouse_x, mouse_y);
                }
                else if (msg == Win32.WM_MOUSEMOVE)
                {
                    int mouse_x, mouse_y;
                    set_win32_flags(wParam, lParam, out mouse_x, out mouse_y);
                    
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_mouse_move, tag_data.m_user_data, mouse_x, mouse_y);
                }
                else if (msg == Win32.WM_PAINT)
                {
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_paint, tag_data.m_user_data, 0, 0);
                }
                else if (msg == Win32.WM_MOUSEWHEEL)
                {
                    // WM_MOUSEWHEEL carries key state in the low word of wParam and the wheel
                    // delta in its high word, and the screen position in lParam. Rebuilding each
                    // pair from its two shorts gives back the low 32 bits unchanged. For example,
                    // a wParam of 0xFF880000 (delta -120, no keys) splits into 0 and -120 and
                    // packs back to 0xFF880000. So the host gets wParam as the first value and
                    // lParam as the second.
                    int wparam_low = unchecked((int)wParam.ToInt64());
                    int lparam_low = unchecked((int)lParam.ToInt64());
                    short key_state = (short)((wparam_low) & 0xFFFF);
                    short wheel_delta = (short)((wparam_low >> 16) & 0xFFFF);
                    short mouse_x = (short)((lparam_low) & 0xFFFF);
                    short mouse_y = (short)((lparam_low >> 16) & 0xFFFF);

                    int keys_and_delta = (key_state & 0xFFFF) | (wheel_delta << 16);
                    int mouse_xy = (mouse_x & 0xFFFF) | (mouse_y << 16);

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_mouse_wheel, tag_data.m_user_data, keys_and_delta, mouse_xy);
                    // The wheel is consumed here so it is not also processed after the host has
                    // seen it.
                    handled = true;
                }
                else if (msg == Win32.WM_KEYDOWN)
                {
                    // For WM_KEYDOWN, wParam is the virtual-key code; the host's bool answer
                    // decides whether the key counts as handled.
                    int virtual_key = (int)wParam;
                    int flags = get_keyboard_flags();

                    handled = m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_keydown, tag_data.m_user_data, virtual_key, flags);
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Maps the current WPF modifier keys to the OpenGLHwnd MK_ flag values; Shift with Ctrl,
        /// for example, gives MK_SHIFT | MK_CONTROL, and no modifiers gives 0.
        /// </summary>
        private int get_keyboard_flags()
        {
            ModifierKeys mods = Keyboard.Modifiers;
            int flags = 0;
            if ((mods & ModifierKeys.Shift) != 0)
            {
                flags |= OpenGLHwnd.MK_SHIFT;
            }

            if ((mods & ModifierKeys.Control) != 0)
            {
                flags |= OpenGLHwnd.MK_CONTROL;
            }

            if ((mods & ModifierKeys.Alt) != 0)
            {
                flags |= OpenGLHwnd.MK_ALT;
            }

            return flags;
        }

        /// <summary>
        /// Splits a Win32 mouse lParam into x (low word) and y (high word), both taken as unsigned
        /// 16-bit, and puts the low byte of wParam (the button and key state) above y. For example,
        /// lParam 0x00C80064 and wParam 0x09 give x 100 and 0x090000C8, which is y 200 with flags 9
        /// in the top byte.
        /// </summary>
        private static void set_win32_flags(IntPtr wParam, IntPtr lParam, out int mousex, out int mousey_and_flags)
        {
            mousex = (lParam.ToInt32()) & 0xFFFF;
            int mousey = (lParam.ToInt32() >> 16) & 0xFFFF;
            int flag = wParam.ToInt32() & 0xFF;

            //Store this in relative format
            mousey_and_flags = (mousey & 0xFFFFFF) | (flag << 24);
        }

        /// <summary>
        /// Runs when the window loads, and again while a wizard template is retargeted. The first
        /// OpenGLHwnd found decides whether the wheel-forwarding hook is installed. A window sized
        /// to its content is switched to manual sizing, keeping the size just measured while later
        /// content changes no longer resize it, unless the "prevent_size_to_content_modification"
        /// resource is the string "true".
        /// </summary>
        public void window_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                FrameworkElement opengl = Dlgmgr_common.iterate_elements(window, delegate (FrameworkElement p_element)
                {
                    // The walk stops at the first element that is an OpenGLHwnd and returns it, or
                    // returns null when there is none.
                    bool keep_looking = p_element as OpenGLHwnd == null;
                    return keep_looking;
                });

                if (opengl != null)
                {
                    var wpfHandle = new WindowInteropHelper(window);
                    HwndSource hwndSource = HwndSource.FromHwnd(wpfHandle.Handle);
                    hwndSource.AddHook(WndProc);
                }

                if (window.SizeToContent == SizeToContent.WidthAndHeight)
                {
                    string prevent = window.Resources["prevent_size_to_content_modification"] as string;
                    if (prevent == null || prevent != "true")
                    {
                        window.SizeToContent = SizeToContent.Manual;
                    }
                }

                // This function is currently called two ways:
                //
                // 1) As the dialog is instantiated from a resource file.
                // 2) As a wizard template is being retargeted.
                //
                // The following code should only modify the size/placement of the dialog if
                // we are being called from case #1

                if (m_first_window_size_x == -1)
                {
                    m_first_window_size_x = 0; // This is so retargeting won't try to resize the window.
                    Wpf_dtbmgr.center_window_on_x_y(window, m_first_window_pos_x, m_first_window_pos_y);
                }
                else if (m_first_window_size_x > 0 && m_first_window_size_y > 0)
                {
                    Wpf_dtbmgr.place_window (window, m_first_window_pos_x, m_first_window_pos_y, m_first_window_size_x, m_first_window_size_y);
                }
                else
                {
                    Wpf_dtbmgr.center_window (window);
                }
            }
        }

        /// <summary>
        /// Every close request is cancelled. The host learns of it through send_cancel_event and
        /// decides itself whether and how the dialog goes away.
        /// </summary>
        public void window_Closing(object sender, CancelEventArgs e)
        {
            send_cancel_event();
            e.Cancel = true;
        }

        public void window_Closed(object sender, EventArgs e)
        {
            m_keep_visible = false;
        }

        /// <summary>
        /// Reports the outer top-left corner of m_wpf_window in screen pixels, as GetWindowRect
        /// returns it, rather than in WPF units.
        /// </summary>
        public void window_LocationChanged(object sender, EventArgs e)
        {
            if (sender is Window)
            {
                IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(m_wpf_window).Handle;

                Win32.RECT rect = new Win32.RECT();

                Win32.GetWindowRect(hwnd, out rect);

                m_event_callback(m_event_callback_ctx, Wpf_events.k_window_moved, IntPtr.Zero, rect.Left, rect.Top);
            }
        }

        /// <summary>
        /// Only file drops are accepted. The paths are stored before the host is notified, so they
        /// are ready when it reads them.
        /// </summary>
        public void window_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                m_dropped_files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (m_event_callback != null)
                {
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_file_dropped, IntPtr.Zero, 0, 0);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Showing the copy effect while dragging files over the window is what allows window_Drop
        /// to receive them.
        /// </summary>
        public void window_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            }
        }

        public void window_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            }
        }

        public void window_DragLeave(object sender, DragEventArgs e)
        {
        }




        /// <summary>
        /// Losing keyboard focus is reported as a move to another field, for text boxes, password
        /// boxes and combo boxes.
        /// </summary>
        private void framework_element_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement el = sender as FrameworkElement;
            if (m_event_callback != null && el != null && el.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;
                m_event_callback(m_event_callback_ctx, Wpf_events.k_button_goto_field, tag_data.m_user_data, 0, 0);
            }
        }

        /// <summary>
        /// Selecting everything on focus means typing replaces the old text. Only text and password
        /// boxes are wired to this.
        /// </summary>
        private void framework_element_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            TextBox text_box = sender as TextBox;
            if (text_box != null)
            {
                text_box.SelectAll();
            }
            else
            {
                PasswordBox password_box = sender as PasswordBox;
                if (password_box != null)
                {
                    password_box.SelectAll();
                }
            }
        }

        /// <summary>
        /// Shared by text boxes, password boxes and editable combos. While the tag data's
        /// m_ignore_selection_changes is set, changes are not reported.
        /// </summary>
        private void control_TextChanged(object sender, RoutedEventArgs e)
        {
            FrameworkElement el = sender as FrameworkElement;
            if (m_event_callback != null && el != null && el.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;
                if (!tag_data.m_ignore_selection_changes)
                {
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_text_changed_tag, tag_data.m_user_data, 0, 0);
                }
            }
        }

        /// <summary>
        /// Runs in the preview phase so that marking Enter handled stops the grid's own row move.
        /// In WPF, Key.Enter and Key.Return are the same value. Delete is sent with the grid's user
        /// data so the host can remove the selected rows.
        /// </summary>
        private void datagrid_PreviewKeyDown(object sender, RoutedEventArgs e)
        {
            DataGrid data_grid = sender as DataGrid;
            if (data_grid != null)
            {
                KeyEventArgs key_event_args = e as KeyEventArgs;
                if (key_event_args != null)
                {
                    if (m_has_ok_button)
                    {
                        if (key_event_args.Key == System.Windows.Input.Key.Enter || key_event_args.Key == System.Windows.Input.Key.Return)
                        {
                            m_event_callback(m_event_callback_ctx, Wpf_events.k_ok_combo, IntPtr.Zero, 0, 0);
                            e.Handled = true;
                        }
                    }

                    if (key_event_args.Key == System.Windows.Input.Key.Delete)
                    {
                        Datagrid_tag_data tag_data = data_grid.Tag as Datagrid_tag_data;
                        if (tag_data != null)
                        {
                            m_event_callback(m_event_callback_ctx, Wpf_events.k_delete, tag_data.m_user_data, 0, 0);
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The host receives the column's display index, which is its current on-screen position. A
        /// true answer marks the event handled, which stops the grid's built-in sort.
        /// </summary>
        private void datagrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            DataGrid data_grid = sender as DataGrid;
            if (data_grid != null)
            {
                Datagrid_tag_data tag_data = data_grid.Tag as Datagrid_tag_data;

                if (m_event_callback != null && tag_data != null)
                {
                    e.Handled = m_event_callback(m_event_callback_ctx, Wpf_events.k_dgrid_sort, tag_data.m_user_data, e.Column.DisplayIndex, 0);
                }
            }
        }

        /// <summary>
        /// Looks up the "help_id" resource of the user control shown on the selected tab;
        /// TryFindResource also searches parent and application resources. With no such resource
        /// the control's type name is returned. With p_want_string a numeric id is also replaced by
        /// the type name: "1234" gives the type name, while "Intro" stays "Intro". Returns null
        /// when there is no tab control, no valid selection or no user control content.
        /// </summary>
        public string get_tab_help_id(bool p_want_string)
        {
            string tab_help_id = null;

            if (m_tab_control != null)
            {
                int index = m_tab_control.SelectedIndex;
                if (index >= 0 && index < m_tab_control.Items.Count)
                {
                    TabItem tab_item = m_tab_control.Items[index] as TabItem;
                    if (tab_item != null)
                    {
                        UserControl user_item = tab_item.Content as UserControl;
                        if (user_item != null)
                        {
                            tab_help_id = user_item.TryFindResource("help_id") as string;

                            if (tab_help_id == null)
                            {
                                tab_help_id = user_item.GetType().Name;
                            }
                            else
                            {
                                int rid;
                                if (p_want_string)
                                {
                                    if (int.TryParse (tab_help_id, out rid))
                                    {
                                        tab_help_id = user_item.GetType().Name;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return tab_help_id;
        }

        /// <summary>
        /// A tagged element is reported by its user data, even if it is named IDOK or ID_HELP,
        /// because the Tag check comes first. Untagged elements are recognised by name: IDOK sends
        /// k_ok_combo, and ID_HELP sends a help id. A button that is the cancel button or is named
        /// IDCANCEL triggers the cancel path. Other untagged elements send nothing.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs p_event_args)
        {
            FrameworkElement el = sender as FrameworkElement;

            if (m_event_callback != null && el != null)
            {
                if (el.Tag != null)
                {
                    Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_button_tag, tag_data.m_user_data, 0, 0);

                    MenuItem menu_item = el as MenuItem;
                    if (menu_item != null)
                    {
                        // Nested menu items are also wired to this handler, so the bubbling Click
                        // is stopped here to avoid reporting the parent item too.
                        p_event_args.Handled = true;
                    }
                }
                else
                {
                    if (el.Name == "IDOK")
                    {
                        m_event_callback(m_event_callback_ctx, Wpf_events.k_ok_combo, IntPtr.Zero, 0, 0);
                    }
                    else if (el.Name == "ID_HELP")
                    {
                        // The help id comes from the selected tab if it parses as a number, then
                        // from m_help_string, and is 0 otherwise. For example, a tab id "Intro"
                        // fails to parse, and an m_help_string of "200" gives 200. The id travels
                        // in the user data argument.
                        int help_id = 0;
                        string tab_help_id = get_tab_help_id(false);
                        if (tab_help_id != null)
                        {
                            int.TryParse (tab_help_id, out help_id);
                        }

                        if (help_id == 0 && m_help_string != null)
                        {
                            int.TryParse (m_help_string, out help_id);
                        }

                        m_event_callback(m_event_callback_ctx, Wpf_events.k_help_requested, new IntPtr(help_id), 0, 0);
                    }
                    else
                    {
                        Button button = sender as Button;
                        if (button != null)
                        {
                            if (button.IsCancel || button.Name == "IDCANCEL")
                            {
                                send_cancel_event();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports where a context menu is about to open so the host can prepare it. The Y value
        /// carries the keyboard flags in its top 8 bits, like draw-area mouse events.
        /// </summary>
        public void context_menu_opening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement fw_element = sender as FrameworkElement;
            if (fw_element != null)
            {
                Point client_mouse = new Point(e.CursorLeft, e.CursorTop);

                // When the right click lands on an image inside a canvas, the point is converted
                // from image to canvas coordinates.
                if (sender is Canvas && e.Source is Image)
                {
                    Canvas parent_canvas = (Canvas)sender;
                    client_mouse = ((Image)e.Source).TranslatePoint(client_mouse, parent_canvas);
                }

                Dlgmgr_tag_data tag_data = fw_element.Tag as Dlgmgr_tag_data;
                if (tag_data != null)
                {
                    int keyboard_flags = get_keyboard_flags();

                    int client_flags = (int)(client_mouse.Y) & 0xFFFFFF | (keyboard_flags << 24);
                    m_event_callback(m_event_callback_ctx, Wpf_events.k_ctxmenu_query, tag_data.m_user_data, (int)(client_mouse.X), client_flags);
                }
            }
        }

        /// <summary>
        /// Sends the clicked item's index within its context menu, for menus placed on a data grid
        /// or canvas. An item whose parent is not a ContextMenu leaves the index -1 and no target,
        /// so nothing is sent.
        /// </summary>
        private void context_menu_item_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu_item = sender as MenuItem;
            if (menu_item != null)
            {
                ContextMenu context_menu = menu_item.Parent as ContextMenu;

                FrameworkElement context_source = null;
                int ndx = -1;
                if (context_menu != null)
                {
                    ndx = context_menu.Items.IndexOf(menu_item);
                    context_source = context_menu.PlacementTarget as FrameworkElement;
                }

                if (context_source is DataGrid || context_source is Canvas)
                {
                    Dlgmgr_tag_data tag_data = context_source.Tag as Dlgmgr_tag_data;
                    if (tag_data != null)
                    {
                        m_event_callback(m_event_callback_ctx, Wpf_events.k_ctxmenu_command, tag_data.m_user_data, ndx, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Reports the new value of any wired range control, as converted to an integer by
        /// Wpf_dtbmgr.get_rangecontrol_value.
        /// </summary>
        private void rangebase_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            FrameworkElement el = sender as FrameworkElement;
            if (m_event_callback != null && el != null && el.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;

                int value = Wpf_dtbmgr.get_rangecontrol_value(el);
                m_event_callback(m_event_callback_ctx, Wpf_events.k_range_control_tag, tag_data.m_user_data, value, 0);
            }
        }

        /// <summary>
        /// Sends one event per removed row and then one per added row, each with the row's
        /// m_dlgmgr_index. Flag 0x01 marks a removal and 0x02 marks the last event of this change.
        /// For example, two rows removed and one added give flags 0x01, 0x01, 0x02. Items must be
        /// Data_grid_row objects. Grids marked to ignore changes or to select by check box send
        /// nothing.
        /// </summary>
        private void datagrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid data_grid = sender as DataGrid;
            if (data_grid == null)
            {
                return;
            }
            Datagrid_tag_data tag_data = data_grid.Tag as Datagrid_tag_data;
            if (m_event_callback != null && tag_data != null)
            {
                if (tag_data.m_ignore_selection_changes)
                {
                    return;
                }

                if (tag_data.m_select_by_checkbox)
                {
                    return;
                }

                int removed_count = e.RemovedItems.Count;
                int added_count = e.AddedItems.Count;

                // The flag stays true only while the callbacks for this change run.
                tag_data.m_in_selection_changed_handler = true;
                for (int I = 0; I < removed_count; I++)
                {
                    Data_grid_row row = (Data_grid_row)e.RemovedItems[I];
                    int flags = 0x01;
                    if (I == removed_count - 1 && added_count == 0)
                    {
                        flags |= 0x02;  // Even if the removal is done, we may receive an insertion.
                    }

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_list_selchanged, tag_data.m_user_data, row.m_dlgmgr_index, flags);
                }

                for (int I = 0; I < added_count; I++)
                {
                    Data_grid_row row = (Data_grid_row)e.AddedItems[I];

                    int flags = 0x00;
                    if (I == added_count - 1)
                    {
                        flags |= 0x02;
                    }

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_list_selchanged, tag_data.m_user_data, row.m_dlgmgr_index, flags);
                }
                tag_data.m_in_selection_changed_handler = false;
            }
        }

        /// <summary>
        /// Walks visual parents, starting with the object itself, and returns the first one of type
        /// T. Returns null when the start is null or no ancestor matches.
        /// </summary>
        public static T FindParentOfType<T>(DependencyObject p_dep_object) where T : DependencyObject
        {
            DependencyObject parent = p_dep_object;

            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }

        /// <summary>
        /// Only double clicks that land inside a cell are reported; headers and empty space are
        /// ignored.
        /// </summary>
        private void datagrid_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            DataGridCell source_cell = FindParentOfType<DataGridCell>(e.OriginalSource as DependencyObject);
            if (source_cell == null)
            {
                return;
            }
            FrameworkElement el = sender as FrameworkElement;
            if (m_event_callback != null && el != null && el.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;
                m_event_callback(m_event_callback_ctx, Wpf_events.k_list_dblclicked, tag_data.m_user_data, 0, 0);
            }
        }

        /// <summary>
        /// Sends the new SelectedIndex, which is -1 when the selection is cleared. For editable
        /// combos m_in_combobox_selection stays true while the host handles the event.
        /// </summary>
        private void combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FrameworkElement el = sender as FrameworkElement;
            if (m_event_callback != null && el != null && el.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;
                if (!tag_data.m_ignore_selection_changes)
                {
                    ComboBox combo_box = el as ComboBox;
                    if (combo_box != null)
                    {
                        if (combo_box.IsEditable)
                        {
                            tag_data.m_in_combobox_selection = true;
                        }

                        m_event_callback(m_event_callback_ctx, Wpf_events.k_button_state_changed, tag_data.m_user_data, combo_box.SelectedIndex, 0);

                        tag_data.m_in_combobox_selection = false;
                    }
                }
            }
        }

        private void combobox_DropDownOpened(object sender, EventArgs e)
        {
            FrameworkElement el = sender as FrameworkElement;
            if (m_event_callback != null && el != null && el.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;
                m_event_callback(m_event_callback_ctx, Wpf_events.k_button_reset_items, tag_data.m_user_data, 0, 0);
            }
        }

        /// <summary>
        /// Positions are in canvas units, truncated to integers. The mouse is captured so move and
        /// button-up events still arrive outside the canvas. While captured, a negative y keeps
        /// only its low 24 bits, so -3 becomes 0xFFFFFD below the flags. Focusing a focusable
        /// canvas lets draw_area_PreviewKeyDown receive keys.
        /// </summary>
        private void draw_area_LMouseDown(object sender, MouseButtonEventArgs e)
        {
            Canvas draw_area = sender as Canvas;
            if (draw_area != null)
            {
                Point mpoint = e.GetPosition(draw_area);

                int mouse_x = (int)(mpoint.X);
                int mouse_y = (int)(mpoint.Y);

                draw_area.CaptureMouse();

                if (m_event_callback != null && draw_area.Tag != null)
                {
                    Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)draw_area.Tag;

                    int keyboard_flags = get_keyboard_flags();
                    int mouse_y_and_flags = (mouse_y & 0xFFFFFF) | (keyboard_flags << 24);

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_lmousedown, tag_data.m_user_data, mouse_x, mouse_y_and_flags);
                }

                if (draw_area.Focusable == true)
                {
                    draw_area.Focus();
                }
            }
        }

        /// <summary>
        /// WPF keys are converted to Win32 virtual-key codes and sent with the same event code as
        /// the OpenGL window's WM_KEYDOWN, so the host handles both the same way.
        /// </summary>
        private void draw_area_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Canvas draw_area = sender as Canvas;
            if (draw_area != null)
            {
                if (m_event_callback != null && draw_area.Tag != null)
                {
                    Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)draw_area.Tag;
                    int virtual_key = KeyInterop.VirtualKeyFromKey(e.Key);
                    int flags = get_keyboard_flags();

                    e.Handled = m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_keydown, tag_data.m_user_data, virtual_key, flags);
                }
            }
        }

        private void draw_area_LMouseUp(object sender, MouseButtonEventArgs e)
        {
            Canvas draw_area = sender as Canvas;
            if (draw_area != null)
            {
                Point mpoint = e.GetPosition(draw_area);

                int mouse_x = (int)(mpoint.X);
                int mouse_y = (int)(mpoint.Y);

                // Capture is released before the host is told, so the host sees normal mouse
                // routing again.
                draw_area.ReleaseMouseCapture();


                if (m_event_callback != null && draw_area.Tag != null)
                {
                    Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)draw_area.Tag;

                    int keyboard_flags = get_keyboard_flags();
                    int mouse_y_and_flags = (mouse_y & 0xFFFFFF) | (keyboard_flags << 24);

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_lmouseup, tag_data.m_user_data, mouse_x, mouse_y_and_flags);
                }
            }
        }

        /// <summary>
        /// Last position reported by draw_area_MouseMove, or -1 when none. These fields are shared
        /// by all draw areas in the dialog.
        /// </summary>
        private int m_mouse_x = -1;
        private int m_mouse_y = -1;
        /// <summary>
        /// Draw-area tags must be Canvas_tag_data, since the Tag is cast directly. Moves that
        /// truncate to the last reported pixel are skipped. The cursor is updated even without a
        /// callback, but the position is stored only once it has been sent.
        /// </summary>
        private void draw_area_MouseMove(object sender, MouseEventArgs e)
        {
            Canvas draw_area = sender as Canvas;
            if (draw_area != null)
            {
                Canvas_tag_data tag_data = (Canvas_tag_data)draw_area.Tag;
                if (tag_data != null)
                {
                    Point mpoint = e.GetPosition(draw_area);

                    int mouse_x = (int)(mpoint.X);
                    int mouse_y = (int)(mpoint.Y);

                    if (mouse_x != m_mouse_x || mouse_y != m_mouse_y)
                    {
                        setup_cursor_for_pos(draw_area, mouse_x, mouse_y);

                        if (m_event_callback != null)
                        {
                            int keyboard_flags = get_keyboard_flags();
                            int mouse_y_and_flags = (mouse_y & 0xFFFFFF) | (keyboard_flags << 24);

                            m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_mouse_move, tag_data.m_user_data, mouse_x, mouse_y_and_flags);

                            m_mouse_x = mouse_x;
                            m_mouse_y = mouse_y;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans cursor areas from last to first, so later areas win where they overlap, and uses
        /// the first area containing the point, with inclusive bounds. Left and right edges are
        /// tested before top and bottom. For example, with x 10..110, y 20..70 and a hit distance
        /// of 4, the point (12,40) gives k_low_x, a left-right cursor, and (108,68) gives
        /// k_high_xy, a diagonal cursor.
        /// </summary>
        private void setup_cursor_for_pos(Canvas p_canvas, int p_mouse_x, int p_mouse_y)
        {
            Canvas_tag_data tag_data = (Canvas_tag_data)p_canvas.Tag;

            Cursor_hit_type hit_type = Cursor_hit_type.k_undefined;

            for (int I = tag_data.m_cursor_area_list.Count - 1; I >= 0; I--)
            {
                Cursor_area current_area = tag_data.m_cursor_area_list[I];
                if (p_mouse_x >= current_area.m_low_x && p_mouse_x <= current_area.m_high_x
                    && p_mouse_y >= current_area.m_low_y && p_mouse_y <= current_area.m_high_y)
                {
                    if (p_mouse_x - current_area.m_low_x <= current_area.m_hit_area)
                    {
                        if (p_mouse_y - current_area.m_low_y <= current_area.m_hit_area)
                        {
                            hit_type = Cursor_hit_type.k_low_xy;
                        }
                        else if (current_area.m_high_y - p_mouse_y <= current_area.m_hit_area)
                        {
                            hit_type = Cursor_hit_type.k_low_x_high_y;
                        }
                        else
                        {
                            hit_type = Cursor_hit_type.k_low_x;
                        }
                    }
                    else if (current_area.m_high_x - p_mouse_x <= current_area.m_hit_area)
                    {
                        if (p_mouse_y - current_area.m_low_y <= current_area.m_hit_area)
                        {
                            hit_type = Cursor_hit_type.k_low_y_high_x;
                        }
                        else if (current_area.m_high_y - p_mouse_y <= current_area.m_hit_area)
                        {
                            hit_type = Cursor_hit_type.k_high_xy;
                        }
                        else
                        {
                            hit_type = Cursor_hit_type.k_high_x;
                        }
                    }
                    else if (p_mouse_y - current_area.m_low_y <= current_area.m_hit_area)
                    {
                        hit_type = Cursor_hit_type.k_low_y;
                    }
                    else if (current_area.m_high_y - p_mouse_y <= current_area.m_hit_area)
                    {
                        hit_type = Cursor_hit_type.k_high_y;
                    }
                    else
                    {
                        hit_type = Cursor_hit_type.k_inside;
                    }

                    break;
                }
            }

            // Inside an area or outside all of them, the canvas's default cursor is used.
            Cursor next_cursor = tag_data.m_default_cursor;
            switch (hit_type)
            {
                case Cursor_hit_type.k_low_xy:
                case Cursor_hit_type.k_high_xy:
                    next_cursor = Cursors.SizeNWSE;
                    break;
                case Cursor_hit_type.k_low_y:
                case Cursor_hit_type.k_high_y:
                    next_cursor = Cursors.SizeNS;
                    break;
                // Screen y grows downward, so low y with high x is the top-right corner, which
                // matches the NE-SW cursor.
                case Cursor_hit_type.k_low_y_high_x:
                case Cursor_hit_type.k_low_x_high_y:
                    next_cursor = Cursors.SizeNESW;
                    break;
                case Cursor_hit_type.k_high_x:
                case Cursor_hit_type.k_low_x:
                    next_cursor = Cursors.SizeWE;
                    break;
                case Cursor_hit_type.k_inside:
                    break;
            }

            // The canvas cursor is assigned only when it changes.
            if (next_cursor != tag_data.m_current_cursor)
            {
                p_canvas.Cursor = next_cursor;
                tag_data.m_current_cursor = next_cursor;
            }
        }

        /// <summary>
        /// Reports the position where the pointer left. Resetting the stored position makes the
        /// first move after re-entering be reported.
        /// </summary>
        private void draw_area_MouseLeave(object sender, MouseEventArgs e)
        {
            Canvas draw_area = sender as Canvas;
            if (draw_area != null)
            {
                Point mpoint = e.GetPosition(draw_area);

                int mouse_x = (int)(mpoint.X);
                int mouse_y = (int)(mpoint.Y);

                if (m_event_callback != null && draw_area.Tag != null)
                {
                    Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)draw_area.Tag;

                    int keyboard_flags = get_keyboard_flags();
                    int mouse_y_and_flags = (mouse_y & 0xFFFFFF) | (keyboard_flags << 24);

                    m_event_callback(m_event_callback_ctx, Wpf_events.k_opengl_mouse_leave, tag_data.m_user_data, mouse_x, mouse_y_and_flags);

                    m_mouse_x = -1;
                    m_mouse_y = -1;
                }
            }
        }

        /// <summary>
        /// Sends the new draw area size as measured by Wpf_dtbmgr.get_draw_area_size.
        /// </summary>
        private void draw_area_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Canvas draw_area = sender as Canvas;
            if (draw_area != null && m_event_callback != null && draw_area.Tag != null)
            {
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)draw_area.Tag;

                int size_x, size_y;
                Wpf_dtbmgr.get_draw_area_size(draw_area, out size_x, out size_y);

                m_event_callback(m_event_callback_ctx, Wpf_events.k_size_changed, tag_data.m_user_data, size_x, size_y);
            }
        }

        /// <summary>
        /// Unlike canvas events, shape positions carry no keyboard flags.
        /// </summary>
        private void shape_LMouseDown(object sender, MouseButtonEventArgs e)
        {
            Shape shape = sender as Shape;
            if (m_event_callback != null && shape != null && shape.Tag != null)
            {
                Point mpoint = e.GetPosition(shape);
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)shape.Tag;

                m_event_callback(m_event_callback_ctx, Wpf_events.k_drag_area_lmousedown, tag_data.m_user_data, (int)mpoint.X, (int)mpoint.Y);
            }
        }

        private void shape_LMouseUp(object sender, MouseButtonEventArgs e)
        {
            Shape shape = sender as Shape;
            if (m_event_callback != null && shape != null && shape.Tag != null)
            {
                Point mpoint = e.GetPosition(shape);
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)shape.Tag;

                m_event_callback(m_event_callback_ctx, Wpf_events.k_drag_area_lmouseup, tag_data.m_user_data, (int)mpoint.X, (int)mpoint.Y);
            }
        }

        private void shape_MouseMove(object sender, MouseEventArgs e)
        {
            Shape shape = sender as Shape;
            if (m_event_callback != null && shape != null && shape.Tag != null)
            {
                Point mpoint = e.GetPosition(shape);
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)shape.Tag;

                m_event_callback(m_event_callback_ctx, Wpf_events.k_drag_area_mouse_move, tag_data.m_user_data, (int)mpoint.X, (int)mpoint.Y);
            }
        }

        /// <summary>
        /// SelectionChanged bubbles up from selectors inside the tab pages, such as combos and
        /// grids. The Source check keeps only the tab control's own changes.
        /// </summary>
        private void tabcontrol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_event_callback != null && e.Source is TabControl)
            {
                m_event_callback(m_event_callback_ctx, Wpf_events.k_tabselection_changed, IntPtr.Zero, 0, 0);
            }
        }

        public String m_navigation_uri; // Used for the navigation handler temporarily - really ugly
        /// <summary>
        /// Cleared before each navigation callback; the host sets it during the call to stop the
        /// navigation.
        /// </summary>
        public bool m_navigation_need_cancel;
        /// <summary>
        /// Publishes the target address in m_navigation_uri before asking the host. The cancel
        /// decision is read back from m_navigation_need_cancel after the call returns.
        /// </summary>
        private void webbrowser_Navigating(object p_sender, NavigatingCancelEventArgs p_e)
        {
            FrameworkElement el = p_sender as FrameworkElement;
            if (el != null && m_event_callback != null && el.Tag != null)
            {
                m_navigation_uri = p_e.Uri.ToString();
                m_navigation_need_cancel = false;
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;

                m_event_callback(m_event_callback_ctx, Wpf_events.k_navigation_starting, tag_data.m_user_data, 0, 0);

                if (m_navigation_need_cancel)
                {
                    p_e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// A URI stored in m_webview2_navigate_to while initialization is pending is loaded once it
        /// completes, then cleared.
        /// </summary>
        public bool m_webview2_init_complete = false;
        public string m_webview2_navigate_to = null;
        /// <summary>
        /// Navigation events exist only once the core browser is ready, so NavigationStarting is
        /// hooked here rather than in wire_events.
        /// </summary>
        private void webview2_init_complete(object p_sender, CoreWebView2InitializationCompletedEventArgs p_e)
        {
            Microsoft.Web.WebView2.Wpf.WebView2 sender = p_sender as Microsoft.Web.WebView2.Wpf.WebView2;
            if (sender != null)
            {
                sender.NavigationStarting += webview2_Navigating;
                m_webview2_init_complete = true;
                if (!string.IsNullOrEmpty(m_webview2_navigate_to))
                {
                    sender.Source = new Uri(m_webview2_navigate_to);
                    m_webview2_navigate_to = null;
                }
            }
        }

        /// <summary>
        /// Same exchange with the host as webbrowser_Navigating, for WebView2 controls.
        /// </summary>
        private void webview2_Navigating(object p_sender, CoreWebView2NavigationStartingEventArgs p_e)
        {
            FrameworkElement el = p_sender as FrameworkElement;
            if (el != null && m_event_callback != null && el.Tag != null)
            {
                m_navigation_uri = p_e.Uri;
                m_navigation_need_cancel = false;
                Dlgmgr_tag_data tag_data = (Dlgmgr_tag_data)el.Tag;

                m_event_callback(m_event_callback_ctx, Wpf_events.k_navigation_starting, tag_data.m_user_data, 0, 0);

                if (m_navigation_need_cancel)
                {
                    p_e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Dispatcher timers keyed by their timer id.
        /// </summary>
        public Dictionary<int, System.Windows.Threading.DispatcherTimer> m_timer_map = new Dictionary<int, System.Windows.Threading.DispatcherTimer>();

        /// <summary>
        /// The extra p_timer_id is not part of EventHandler, so a wrapper has to bind it when this
        /// is attached to a timer's Tick. The id is sent as the first value.
        /// </summary>
        public void dialog_timer_tick(object p_sender, EventArgs p_e, int p_timer_id)
        {
            if (m_event_callback != null)
            {
                m_event_callback(m_event_callback_ctx, Wpf_events.k_timer_notify, IntPtr.Zero, p_timer_id, 0);
            }
        }

        /// <summary>
        /// Points the dialog at a new target control and new callbacks, and clears earlier retarget
        /// state. It then wires either every element under the target's content, or the elements in
        /// the name map, or both. Wiring clears each element's Tag, so tag data has to be set
        /// afterwards. Nothing is wired when the content is not a FrameworkElement.
        /// </summary>
        public void retarget_dialog(Retarget_info p_info, On_event p_event_callback, On_notify p_notify_callback, IntPtr p_event_ctx)
        {
            m_retarget_control = p_info.m_target_control;
            m_tab_control = null;
            m_event_callback = p_event_callback;
            m_notify_callback = p_notify_callback;
            m_event_callback_ctx = p_event_ctx;

            m_keep_visible = false;
            m_use_all_retarget_controls = false;
            m_retarget_name_map = null;

            // The retarget info is linked back to this resource for the caller.
            p_info.m_dialog_resource = this;

            FrameworkElement fw_element = m_retarget_control.Content as FrameworkElement;
            if (fw_element != null)
            {
                // Gather information about this dialog
                if ((p_info.m_retarget_flags & Retarget_flags.k_all_target_controls) != 0)
                {
                    m_use_all_retarget_controls = true;
                    Dlgmgr_common.iterate_elements(fw_element, wire_events);
                }

                if (p_info.m_control_name_map != null)
                {
                    m_retarget_name_map = p_info.m_control_name_map;
                    foreach (KeyValuePair<string, object> map_entry in p_info.m_control_name_map)
                    {
                        FrameworkElement mapped_element = map_entry.Value as FrameworkElement;
                        if (mapped_element != null)
                        {
                            wire_events(mapped_element);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Help requested through a command is sent with help id 0; only the ID_HELP button looks
        /// up tab or dialog help ids.
        /// </summary>
        public void execute_help(object sender, ExecutedRoutedEventArgs e)
        {
            m_event_callback(m_event_callback_ctx, Wpf_events.k_help_requested, IntPtr.Zero, 0, 0);
        }
    }
}
