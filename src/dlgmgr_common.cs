/*
 * Provides static helpers for WPF dialogs, in three groups. The first walks a control tree and
 * hands elements to a callback until the callback returns false. The second turns
 * newline-separated per-column specifications (colors, bold flags, alignments, widths) into arrays
 * for DataGrid columns. The third builds DataGrid rows whose styling is staged on the grid's
 * Datagrid_tag_data, with a last part that parses a compact draw-command string and dispatches
 * each command. The row helpers share state through that Tag object: set_datagrid_row_colors
 * stores pending style arrays and a row number, and set_one_datagrid_row reads them. So for a row
 * to get its own colors, the first call must come before the second for the same row number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Collections;
using System.Windows.Markup;
using System.Linq;
using Dorvotro;


    /// <summary>
    /// Holds only static members, so the only state kept between calls is what the row helpers
    /// store in a DataGrid's Tag object.
    /// </summary>
    public class Dlgmgr_common
    {
        // Walks tree
        public static FrameworkElement iterate_elements(FrameworkElement p_parent, Element_callback p_callback)
        {
            // Pre-order search. Each FrameworkElement reached below p_parent is first passed to
            // p_callback and then searched in turn. A false return from the callback stops the
            // whole walk, and that element is passed back up through every level of recursion.
            // p_parent itself is never given to the callback. The result is null when the callback
            // accepts every element reached.
            FrameworkElement parent_element,inner_element;
            ContextMenu context_menu;
            HeaderedItemsControl headered_items_control;
            ItemsControl items_control;
            Panel panel;
            ComboBox combo_box;
            Window window;
            UserControl user_control;
            HeaderedContentControl headered_content_control;
            ContentControl content_control;
            TabControl tab_control;
            Border border;
            Viewbox viewbox;
        
            // Tooltip
            parent_element = p_parent.ToolTip as FrameworkElement;
            // Only a tooltip that is a FrameworkElement is searched; a plain string tooltip is
            // skipped. The walk does not return after the tooltip, so the tooltip's subtree is
            // searched before the element's own children.
            if (parent_element != null)
            {
                if (!p_callback(parent_element))
                    return parent_element;
                inner_element = iterate_elements(parent_element, p_callback);
                if (inner_element != null)
                    return inner_element;
            }
            
            // Context menu
            context_menu = p_parent.ContextMenu;
            if (context_menu != null)
            {
                // The context menu itself is not passed to the callback. Recursing into it reaches
                // its items through the ItemsControl branch, since ContextMenu is an ItemsControl.
                inner_element = iterate_elements(context_menu, p_callback);
                if (inner_element != null)
                    return inner_element;
            }
        
            // Header for tabcontrol items
            headered_items_control = p_parent as HeaderedItemsControl;
            // HeaderedItemsControl derives from ItemsControl, so after the header is searched,
            // control falls through to the items branch below. For a MenuItem, the header is
            // therefore visited before its sub-items.
            if (headered_items_control != null)
            {
                parent_element = headered_items_control.Header as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                       return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
            }
        
            // Items for items control (tabcontrol, itemscontrol)
            items_control = p_parent as ItemsControl;
            // Only items that are themselves FrameworkElements are visited. For a list bound to
            // data, Items holds the data objects rather than generated containers, so nothing
            // inside it is reached.
            if (items_control != null && items_control.Items != null)
            {
                foreach (var item in (System.Collections.IEnumerable)(items_control.Items))
                {
                    parent_element = item as FrameworkElement;
                    if (parent_element != null)
                    {
                        if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
                    
            // Children for panel
            panel = p_parent as Panel;
            // The type checks run in a fixed order, and a container branch that matches returns.
            // So the position of each check decides which parts of a control are searched.
            if (panel != null)
            {
                // Children are visited in Children order, so when several elements satisfy the
                // callback's stop condition, the earliest child in that order wins.
                for (int n = 0; n < panel.Children.Count; ++n)
                {
                    parent_element = panel.Children[n] as FrameworkElement;
                    if (parent_element != null)
                    {
                         if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
            
            // Items for combobox
            combo_box = p_parent as ComboBox;
            if (combo_box != null)
            {
                foreach (var item in combo_box.Items)
                {
                    parent_element = item as FrameworkElement;
                    if (parent_element != null)
                    {
                         if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
                    
            // Context menu in window
            window = p_parent as Window;
            // Context menus kept as resources are not in the logical tree, so they are reached
            // here by scanning the window's Resources dictionary. Window is a ContentControl, so
            // the walk then goes on to its Content below.
            if (window != null)
            {
                if (window.Resources != null)
                {
                    foreach (DictionaryEntry de in window.Resources)
                    {
                        context_menu = de.Value as ContextMenu;
                        if (context_menu != null)
                        {
                            inner_element = iterate_elements(context_menu, p_callback);
                            if (inner_element != null)
                                return inner_element;
                        }
                    }
                }
            }
            
            // Context menu in user control
            user_control = p_parent as UserControl;
            // Same resource scan as for a window. UserControl is also a ContentControl and so goes
            // on to its Content.
            if (user_control != null)
            {
                if (user_control.Resources != null)
                {
                    foreach (DictionaryEntry de in user_control.Resources)
                    {
                        context_menu = de.Value as ContextMenu;
                        if (context_menu != null)
                        {
                            inner_element = iterate_elements(context_menu, p_callback);
                            if (inner_element != null)
                                return inner_element;
                        }
                    }
                }
            }

            // Header for headered content control
            headered_content_control = p_parent as HeaderedContentControl;
            // HeaderedContentControl (GroupBox, Expander, TabItem) derives from ContentControl.
            // Its header is therefore searched first, and then the Content branch below handles
            // its body.
            if (headered_content_control != null)
            {
                parent_element = headered_content_control.Header as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                       return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
            }
            
            // Content of content control (button, groupbox, scrollviewer)
            content_control = p_parent as ContentControl;
            // This branch returns for every ContentControl, including Window and UserControl.
            // Content that is not a FrameworkElement, such as plain text, ends the walk for this
            // control.
            if (content_control != null)
            {
                parent_element = content_control.Content as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                        return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
                return null;
            }
            
            // Children element for tabcontrol
            tab_control = p_parent as TabControl;
            if (tab_control != null)
            {
                for (int n = 0; n < tab_control.Items.Count; ++n)
                {
                    parent_element = tab_control.Items[n] as FrameworkElement;
                    if (parent_element != null)
                    {
                        if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
        
            // Children element for border
            border = p_parent as Border;
            // Border and Viewbox each hold a single Child. A missing child, or one that is not a
            // FrameworkElement, yields null.
            if (border != null)
            {
                parent_element = border.Child as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                        return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
                return null;
            }
            
            // Children element for viewbox
            viewbox = p_parent as Viewbox;
            if (viewbox != null)
            {
                parent_element = viewbox.Child as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                        return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
                return null;
            }
            
            // Any other element type is treated as a leaf.
            return null;
        }
        
        // Walks tree (doesn't step inside tab controls)
        public static FrameworkElement iterate_elements_no_tab(FrameworkElement p_parent, Element_callback p_callback)
        {
            // Same pre-order contract as iterate_elements, over a narrower set of containers:
            // panels, menus, content controls, borders and viewboxes. There is no general
            // ItemsControl branch, so the items of a TabControl, ListBox or ComboBox are not
            // searched. Tooltips and resource context menus are not visited either.
            FrameworkElement parent_element, inner_element;
            Panel panel;
            Menu menu;
            MenuItem menu_item;
            HeaderedContentControl headered_content_control;
            ContentControl content_control;
            Border border;
            Viewbox viewbox;

            // Children for panel
            panel = p_parent as Panel;
            if (panel != null)
            {
                for (int n = 0; n < panel.Children.Count; ++n)
                {
                    parent_element = panel.Children[n] as FrameworkElement;
                    if (parent_element != null)
                    {
                        if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements_no_tab(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
            // Children for menu
            menu = p_parent as Menu;
            if (menu != null)
            {
                for (int n = 0; n < menu.Items.Count; ++n)
                {
                    parent_element = menu.Items[n] as FrameworkElement;
                    // Entries of a Menu that are not MenuItem instances, such as a Separator, are
                    // skipped without being passed to the callback.
                    if (parent_element != null && parent_element is MenuItem)
                    {
                        if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements_no_tab(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
            // Children for menuitem
            menu_item = p_parent as MenuItem;
            // A MenuItem's sub-items are searched only when its chain of MenuItem parents ends at
            // a Menu, so items of a ContextMenu are not expanded. A MenuItem that fails this test
            // matches none of the later branches, because it is neither a ContentControl, a Border
            // nor a Viewbox, and so it is a leaf. Its header is not searched in either case.
            if (menu_item != null && is_part_of_menu(menu_item))
            {
                for (int n = 0; n < menu_item.Items.Count; ++n)
                {
                    parent_element = menu_item.Items[n] as FrameworkElement;
                    if (parent_element != null && parent_element is MenuItem)
                    {
                        if (!p_callback(parent_element))
                            return parent_element;
                        inner_element = iterate_elements_no_tab(parent_element, p_callback);
                        if (inner_element != null)
                            return inner_element;
                    }
                }
                return null;
            }
            
            // Header for headered content control
            headered_content_control = p_parent as HeaderedContentControl;
            // The header is searched before falling through to the Content branch, in the same
            // order as iterate_elements.
            if (headered_content_control != null)
            {
                parent_element = headered_content_control.Header as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                       return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
            }
            
            // Content of content control (button, groupbox, scrollviewer)
            content_control = p_parent as ContentControl;
            // A TabControl is not a ContentControl, so the walk stops at it. This branch returns
            // for every ContentControl that reaches it.
            if (content_control != null)
            {
                parent_element = content_control.Content as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                        return parent_element;
                    inner_element = iterate_elements_no_tab(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
                return null;
            }
            
            // Children element for border
            border = p_parent as Border;
            if (border != null)
            {
                parent_element = border.Child as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                        return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
                return null;
            }
            
            // Children element for viewbox
            viewbox = p_parent as Viewbox;
            if (viewbox != null)
            {
                parent_element = viewbox.Child as FrameworkElement;
                if (parent_element != null)
                {
                    if (!p_callback(parent_element))
                        return parent_element;
                    inner_element = iterate_elements(parent_element, p_callback);
                    if (inner_element != null)
                        return inner_element;
                }
                return null;
            }
            
            // Any other element type is a leaf.
            return null;
        }
        
        /// <summary>
        /// Climbs logical parents past any nested MenuItems and reports whether the first ancestor
        /// that is not a MenuItem is a Menu. Example: for Menu &gt; MenuItem &gt; MenuItem, the
        /// inner item gives true. For ContextMenu &gt; MenuItem, the result is false. An item with
        /// no parent gives false, because null is not a Menu.
        /// </summary>
        public static bool is_part_of_menu(MenuItem p_menu_item)
        {
            DependencyObject obj = null;
            MenuItem menu_item = p_menu_item;

            obj = menu_item.Parent;
            while (obj is MenuItem)
            {
                obj = ((MenuItem)obj).Parent;
            }
            if (obj is Menu)
                return true;
            return false;
        }

        // Find child
        public static FrameworkElement FindChild(FrameworkElement parent, string childName)
        {
		    // The callback returns false only for an element whose Name equals childName (an
		    // ordinal, case-sensitive comparison), which stops the walk there. The first match in
		    // walk order is returned, or null if none matches. Because the narrower walk is used,
		    // elements inside TabControl items, tooltips and context menus are not found, and
		    // parent itself is never compared.
		    return iterate_elements_no_tab(parent, (FrameworkElement p_element) => p_element.Name != childName);
		}

        
        // Converts string column color specification to brush array
        public static bool gen_column_brushes(string p_colors_string, int p_num_columns, bool p_required, ref Brush[] p_brush_array, Brush p_default_brush)
        {     
            // p_colors_string holds one line per column, separated by '\n', each line being
            // space-separated red, green and blue bytes. Example for 3 columns: "255 0 0\n\n0 128
            // 255" gives a brush of 255,0,0 for column 0, the default brush for column 1, and a
            // brush of 0,128,255 for column 2. All brushes are fully opaque.
            string[] brushes_columns;
            byte brush_red,brush_green,brush_blue;
            Brush last_brush;       

            // With p_required, an array prefilled with p_default_brush is always made, so a usable
            // array comes back even for a null or empty string. Without it, allocation waits until
            // some column line is non-empty, and a string with no specifications leaves
            // p_brush_array as the caller passed it.
            if (p_required)
            {    
                p_brush_array = new Brush[p_num_columns];
                for (int j = 0; j < p_num_columns; ++j)
                {
                    p_brush_array[j] = p_default_brush;
                }
            }
            brushes_columns = null;
            if (p_colors_string != null)
                brushes_columns = p_colors_string.Split(new char[]{'\n'});
            brush_red = 0;
            brush_green = 0;
            brush_blue = 0;
            last_brush = null;
            for (int j = 0; j < p_num_columns; ++j)
            {
                // A null string leaves brushes_columns null, so no column is parsed. Lines past
                // p_num_columns are ignored.
                if (brushes_columns != null && j < brushes_columns.Length && brushes_columns[j] != "")
                {
                    string[] brushes_columns_parts;
                    // When the caller's array already has p_num_columns entries, it is written
                    // into in place, and columns without a specification keep whatever values they
                    // held.
                    if (p_brush_array == null || p_brush_array.Length != p_num_columns)
                    {
                        p_brush_array = new Brush[p_num_columns];
                        for (int n = 0; n < p_num_columns; ++n)
                        {
                            p_brush_array[n] = p_default_brush;
                        }
                    }
                    brushes_columns_parts = brushes_columns[j].Split(new char[]{' '});
                    // A line with fewer than three parts keeps the default brush. A part that
                    // fails byte parsing (not numeric, or above 255) becomes 0, because TryParse
                    // sets its out value to 0 on failure. Parts after the third are ignored.
                    if (brushes_columns_parts.Length >= 3)
                    {
                        byte red_value,green_value,blue_value;
                        byte.TryParse(brushes_columns_parts[0], out red_value);
                        byte.TryParse(brushes_columns_parts[1], out green_value);
                        byte.TryParse(brushes_columns_parts[2], out blue_value);
                        // A new brush is made only when the color differs from the last parsed
                        // column, so adjacent columns with the same color share one
                        // SolidColorBrush. Example: "10 20 30\n10 20 30\n0 0 0" creates two
                        // brushes for three columns.
                        if (last_brush == null || brush_red != red_value || brush_green != green_value || brush_blue != blue_value)
                        {
                            last_brush = new SolidColorBrush(Color.FromArgb(0xFF, red_value, green_value, blue_value));
                            brush_red = red_value;
                            brush_green = green_value;
                            brush_blue = blue_value;
                        }
                        p_brush_array[j] = last_brush;
                    }
                }
            }
            // False only when no array exists, that is when p_required is false, the caller passed
            // null, and no column line was non-empty.
            return p_brush_array != null;
        }
                 
        // Converts string column font flags specification to font flags array
        public static bool gen_data_grid_text_font_flags(string p_text_font_flags_string, int p_num_columns, bool p_required, ref FontWeight[] p_text_font_flags)
        {
            // Each '\n'-separated line is an integer whose bit 1 selects bold; a line that does
            // not parse counts as 0. Example for 3 columns: "0\n1\n3" gives Normal, Bold, Bold.
            string[] text_font_flags_columns;
            if (p_required)
            {
                p_text_font_flags = new FontWeight[p_num_columns];
                for (int j = 0; j < p_num_columns; ++j)
                {
                    p_text_font_flags[j] = FontWeights.Normal;
                }
            }
            // Split throws on a null string, so a non-null string is a precondition here.
            // set_datagrid_row_colors only passes a non-empty one.
            text_font_flags_columns = p_text_font_flags_string.Split(new char[]{'\n'});
            for (int j = 0; j < p_num_columns; j++)
            {
                if (j < text_font_flags_columns.Length)
                {
                    int text_font_flags;
                    int.TryParse(text_font_flags_columns[j], out text_font_flags);
                    // Only a column with bit 1 set causes allocation. With p_required false,
                    // "0\n2" leaves the array as passed in, so a null array stays null and the
                    // result is false.
                    if ((text_font_flags & 1) != 0)
                    {
                        if (p_text_font_flags == null || p_text_font_flags.Length != p_num_columns)
                        {
                            p_text_font_flags = new FontWeight[p_num_columns];
                            for (int n = 0; n < p_num_columns; ++n)
                            {
                                p_text_font_flags[n] = FontWeights.Normal;
                            }
                        }
                        if ((text_font_flags & 1) != 0)
                            p_text_font_flags[j] = FontWeights.Bold;
                        else
                            p_text_font_flags[j] = FontWeights.Normal;
                    }
                }
            }
            return p_text_font_flags != null;
        }

        // Converts string column text alignments to alignment array
        public static bool gen_data_grid_text_aligns(string p_text_aligns_string, int p_num_columns, ref TextAlignment[] p_text_aligns)
        {
            // Codes per '\n' line are "1" for right, "2" for center, and "0" or empty for left.
            // Example: "0\n2\n1" gives Left, Center, Right. Only a non-empty code other than "0"
            // causes allocation, which first sets every column to Left. So "0\n0" leaves the array
            // untouched and returns false when it was null. A code such as "3" allocates but
            // leaves its column Left.
            string[] text_aligns_columns;
            text_aligns_columns = p_text_aligns_string.Split(new char[]{'\n'});
            for (int j = 0; j < p_num_columns; j++)
            {
                // column position range error checking: j = (int)(0..width-1) of column
                if (j < text_aligns_columns.Length && text_aligns_columns[j] != "" && text_aligns_columns[j] != "0")
                {
                    if (p_text_aligns == null || p_text_aligns.Length != p_num_columns)
                    {
                        p_text_aligns = new TextAlignment[p_num_columns];
                        for (int n = 0; n < p_num_columns; ++n)
                        {
                            p_text_aligns[n] = TextAlignment.Left;
                        }
                    }
                    // Matching is exact string equality, so a code with surrounding spaces, such
                    // as " 1", leaves the column Left.
                    if (text_aligns_columns[j] == "1")
                        p_text_aligns[j] = TextAlignment.Right;
                    else if (text_aligns_columns[j] == "2")
                        p_text_aligns[j] = TextAlignment.Center;
                }
            }
            return p_text_aligns != null;
        }
        
        // Converts string column size specification to column size array
        public static bool gen_data_grid_column_sizes(string p_column_size_string, int p_num_columns, ref System.Windows.Controls.DataGridLength[] p_column_sizes)
        {     
            // Codes per '\n' line are "H" for size-to-header, "*" for one star, or a number for a
            // pixel width. Columns with no line or an empty line stay Auto once the array exists.
            // Example for 5 columns: "120\nH\n*\n-80\nx" gives 120 px, SizeToHeader, 1*, 80 px and
            // 1*.
            string[] column_sizes_columns;

            column_sizes_columns = p_column_size_string.Split(new char[]{'\n'});
            for (int j = 0; j < p_num_columns; j++)
            {
                // column position range error checking: j = (int)(0..width-1) of column
                if (j < column_sizes_columns.Length && column_sizes_columns[j] != "")
                {
                    if (p_column_sizes == null || p_column_sizes.Length != p_num_columns)
                    {
                        p_column_sizes = new System.Windows.Controls.DataGridLength[p_num_columns];
                        for (int n = 0; n < p_num_columns; ++n)
                        {
                            p_column_sizes[n] = System.Windows.Controls.DataGridLength.Auto;
                        }
                    }
                    if (column_sizes_columns[j] == "H")
                    {
                        p_column_sizes[j] = System.Windows.Controls.DataGridLength.SizeToHeader;
                    }
                    else if (column_sizes_columns[j] == "*")
                    {
                        p_column_sizes[j] = new System.Windows.Controls.DataGridLength(1.0, System.Windows.Controls.DataGridLengthUnitType.Star);
                    }
                    else
                    {
                        double desired_width;
                        // Parsed with the current culture's number format. A failed parse yields
                        // 0, which, like an explicit 0, becomes one star. A negative width is made
                        // positive.
                        double.TryParse(column_sizes_columns[j], out desired_width);
                        desired_width = Math.Abs(desired_width);
                        if (desired_width == 0)
                        {
                            p_column_sizes[j] = new System.Windows.Controls.DataGridLength(1.0, System.Windows.Controls.DataGridLengthUnitType.Star);
                        }
                        else
                        {
                            p_column_sizes[j] = new System.Windows.Controls.DataGridLength(desired_width,System.Windows.Controls.DataGridLengthUnitType.Pixel);
                        }
                    }
                }
            }
            return p_column_sizes != null;
        }
        
        // Sets all values at once
        public static void set_datagrid_row_colors(System.Windows.Controls.DataGrid p_datagrid,int p_row_num,string p_colors_info,bool p_use_select,Brush p_default_foreground,Brush p_default_selected,Brush p_default_background_selected)
        {
            // p_colors_info holds up to five sections separated by form feed: foreground, selected
            // foreground, background, selected background and font flags. Each section is a
            // per-column string in the formats of gen_column_brushes or
            // gen_data_grid_text_font_flags. Results go to the m_next_row_* fields of the grid's
            // Datagrid_tag_data, tagged with p_row_num, for set_one_datagrid_row to pick up.
            Datagrid_tag_data tag_data;
            string[] parse_text_column;
            string text_colors,text_colors_select,text_back_colors,text_back_colors_select,text_font_flags;
            ObservableCollection<System.Windows.Controls.DataGridColumn> columns;
            
            tag_data = p_datagrid.Tag as Datagrid_tag_data;
            // A grid whose Tag is not Datagrid_tag_data is left unchanged.
            if (tag_data == null)
                return;
            columns = p_datagrid.Columns;
            // Pending arrays are cleared first, so a specification staged for an earlier row never
            // carries over. Only one row's pending style is held at a time.
            tag_data.m_next_row_colors = tag_data.m_next_row_colors_sel = tag_data.m_next_row_back_colors = tag_data.m_next_row_back_colors_sel = null;
            tag_data.m_next_row_font_weights = null;
            tag_data.m_next_row_number = p_row_num;
            // Missing sections count as empty. A string with two sections fills only foreground
            // and selected foreground.
            parse_text_column = p_colors_info.Split(new char[]{'\u000C'});
            text_colors = ""; text_colors_select = ""; text_back_colors = ""; text_back_colors_select = "";text_font_flags = "";
            if (parse_text_column.Length > 0)
                text_colors = parse_text_column[0];
            if (parse_text_column.Length > 1)
                text_colors_select = parse_text_column[1];
            if (parse_text_column.Length > 2)
                text_back_colors = parse_text_column[2];
            if (parse_text_column.Length > 3)
                text_back_colors_select = parse_text_column[3];
            if (parse_text_column.Length > 4)
                text_font_flags = parse_text_column[4];
            // Set when the foreground section produced an array. The selected-foreground step then
            // runs even if its own section is empty.
            bool did_use_default = false;
            if (text_colors != "")
            {
                // Each section is looked up in three steps. If it equals the default string, the
                // default array is reused. If it equals the last parsed string, the cached array
                // is reused. Otherwise it is parsed and becomes the new cached pair. The cache
                // holds one entry per section, and arrays are shared by reference among the rows
                // that receive them.
                if (text_colors == tag_data.m_default_row_colors_string)
                {
                    tag_data.m_next_row_colors = tag_data.m_default_row_colors;
                }
                else if (text_colors == tag_data.m_cached_row_colors_string)
                {
                    tag_data.m_next_row_colors = tag_data.m_cached_row_colors;
                }
                else
                {
                    // A section that yields no array (for example, lines with fewer than three
                    // values) leaves the cache untouched, and the row keeps its default colors.
                    gen_column_brushes(text_colors,columns.Count,false,ref tag_data.m_next_row_colors,p_default_foreground);
                    if (tag_data.m_next_row_colors != null)
                    {
                        tag_data.m_cached_row_colors = tag_data.m_next_row_colors;
                        tag_data.m_cached_row_colors_string = text_colors;
                    }
                }
                if (tag_data.m_next_row_colors != null)
                    did_use_default = true;
            }
            if (p_use_select)
            {
                if (did_use_default || text_colors_select != "")
                {
                    if (text_colors_select == tag_data.m_default_row_colors_sel_string)
                    {
                        tag_data.m_next_row_colors_sel = tag_data.m_default_row_colors_sel;
                    }
                    else if (text_colors_select == tag_data.m_cached_row_colors_sel_string)
                    {
                        tag_data.m_next_row_colors_sel = tag_data.m_cached_row_colors_sel;
                    }
                    else
                    {
                        // When the foreground was set, p_required is true here, so an empty
                        // selected section yields an array filled with p_default_selected rather
                        // than null. This happens only if that string did not first match the
                        // default or cached string.
                        gen_column_brushes(text_colors_select,columns.Count,did_use_default,ref tag_data.m_next_row_colors_sel,p_default_selected);
                        
                        if (tag_data.m_next_row_colors_sel != null)
                        {
                            tag_data.m_cached_row_colors_sel = tag_data.m_next_row_colors_sel;
                            tag_data.m_cached_row_colors_sel_string = text_colors_select;
                        }
                    }
                }
            }
            // Reset so that the selected-background step depends on the background section alone.
            did_use_default = false;
            if (text_back_colors != "")
            {
                if (text_back_colors == tag_data.m_default_row_back_colors_string)
                {
                    tag_data.m_next_row_back_colors = tag_data.m_default_row_back_colors;
                }
                else if (text_back_colors == tag_data.m_cached_row_back_colors_string)
                {
                    tag_data.m_next_row_back_colors = tag_data.m_cached_row_back_colors;
                }
                else
                {
                    // A null default brush is passed, so columns without a background
                    // specification get null entries in the array.
                    gen_column_brushes(text_back_colors,columns.Count,false,ref tag_data.m_next_row_back_colors,null);
                    
                    if (tag_data.m_next_row_back_colors != null)
                    {
                        tag_data.m_cached_row_back_colors = tag_data.m_next_row_back_colors;
                        tag_data.m_cached_row_back_colors_string = text_back_colors;
                    }
                }
                if (tag_data.m_next_row_back_colors != null)
                    did_use_default = true;
            }
            if (p_use_select)
            {
                if (did_use_default || text_back_colors_select != "")
                {
                    if (text_back_colors_select == tag_data.m_default_row_back_colors_sel_string)
                    {
                        tag_data.m_next_row_back_colors_sel = tag_data.m_default_row_back_colors_sel;
                    }
                    else if (text_back_colors_select == tag_data.m_cached_row_back_colors_sel_string)
                    {
                        tag_data.m_next_row_back_colors_sel = tag_data.m_cached_row_back_colors_sel;
                    }
                    else
                    {
                        // Mirrors the selected-foreground step. p_default_background_selected
                        // fills the columns when only the background was given.
                        gen_column_brushes(text_back_colors_select,columns.Count,did_use_default,ref tag_data.m_next_row_back_colors_sel,p_default_background_selected);
                        
                        if (tag_data.m_next_row_back_colors_sel != null)
                        {
                            tag_data.m_cached_row_back_colors_sel = tag_data.m_next_row_back_colors_sel;
                            tag_data.m_cached_row_back_colors_sel_string = text_back_colors_select;
                        }
                    }
                }
            }
            // Font flags have no selected variant but use the same default, cache and parse
            // lookup.
            if (text_font_flags != "")
            {
                if (text_font_flags == tag_data.m_default_row_font_flags_string)
                {
                    tag_data.m_next_row_font_weights = tag_data.m_default_row_font_weights;
                }
                else if (text_font_flags == tag_data.m_cached_row_font_flags_string)
                {
                    tag_data.m_next_row_font_weights = tag_data.m_cached_row_font_weights;
                }
                else
                {
                    gen_data_grid_text_font_flags(text_font_flags,columns.Count,false,ref tag_data.m_next_row_font_weights);
                    if (tag_data.m_next_row_font_weights != null)
                    {
                        tag_data.m_cached_row_font_weights = tag_data.m_next_row_font_weights;
                        tag_data.m_cached_row_font_flags_string = text_font_flags;
                    }
                }
            }
        }
        
        // Sets one row
        public static Data_grid_row set_one_datagrid_row(System.Windows.Controls.DataGrid p_datagrid,int p_row_num,string p_row_text,int p_set_row_flags,int p_val_color_icon_1,int p_val_color_icon_2)
        {
            // Builds a Data_grid_row for the grid's columns without adding it to the grid. Returns
            // null when the Tag is not Datagrid_tag_data.
            Datagrid_tag_data tag_data;
            ObservableCollection<System.Windows.Controls.DataGridColumn> columns;
            int columns_count;
            string[] parsed_text_column;
            string[] row_strings;
            Data_grid_row row = null;

            tag_data = p_datagrid.Tag as Datagrid_tag_data;
            if (tag_data == null)
                return null;

            columns = p_datagrid.Columns;
            columns_count = columns.Count;
                
            row_strings = new string[columns_count];
            // Cells are separated by form feed. Cells beyond the column count are dropped, and
            // columns without a cell stay null. Example with 3 columns: two cells give the strings
            // for columns 0 and 1 and null for column 2.
            parsed_text_column = p_row_text.Split(new char[]{'\u000C'});
            row = new Data_grid_row();
            
            for (int n=0; n < Math.Min(columns_count,parsed_text_column.Length); ++n)
            {
                row_strings[n] = parsed_text_column[n];
            }
            // Flag bit 2 takes icon 1's color from a packed int whose low byte is red, next byte
            // green, next blue; the top byte is ignored. Example: 0x00FF8000 gives red 0x00, green
            // 0x80, blue 0xFF, fully opaque.
            if ((p_set_row_flags & 2) != 0)
            {
                byte color_red_1,color_green_1,color_blue_1;
                color_red_1 = (byte)(p_val_color_icon_1 & 255);
                color_green_1 = (byte)((p_val_color_icon_1 >> 8) & 255);
                color_blue_1 = (byte)((p_val_color_icon_1 >> 16) & 255);
                row.m_icon_1_color = new SolidColorBrush(Color.FromArgb(0xFF, color_red_1, color_green_1, color_blue_1));
                // Bit 4 is honoured only together with bit 2. Otherwise icon 2 is white.
                if ((p_set_row_flags & 4) != 0)
                {
                    byte color_red_2,color_green_2,color_blue_2;
                    color_red_2 = (byte)(p_val_color_icon_2 & 255);
                    color_green_2 = (byte)((p_val_color_icon_2 >> 8) & 255);
                    color_blue_2 = (byte)((p_val_color_icon_2 >> 16) & 255);
                    row.m_icon_2_color = new SolidColorBrush(Color.FromArgb(0xFF, color_red_2, color_green_2, color_blue_2));
                }
                else
                {
                    row.m_icon_2_color = new SolidColorBrush(Color.FromArgb(0xFF, 255, 255, 255));
                }
            }
            else
            {
                // Without bit 2, both icons share one white brush instance.
                row.m_icon_1_color = row.m_icon_2_color = new SolidColorBrush(Color.FromArgb(0xFF, 255, 255, 255));
            }
            row.m_row_strings = row_strings;
            row.m_dlgmgr_index = p_row_num;
            // Styles start from the grid's defaults.
            row.m_row_colors = tag_data.m_default_row_colors;
            row.m_row_colors_sel = tag_data.m_default_row_colors_sel;
            row.m_row_back_colors = tag_data.m_default_row_back_colors;
            row.m_row_back_colors_sel = tag_data.m_default_row_back_colors_sel;
            row.m_row_font_weights = tag_data.m_default_row_font_weights;

            // Pending styles apply only to the row number last given to set_datagrid_row_colors,
            // and each null pending array leaves the default in place. The number is not reset
            // here, so another row built with the same number also gets them.
            if (p_row_num == tag_data.m_next_row_number)
            {
                if (tag_data.m_next_row_colors != null)
                    row.m_row_colors = tag_data.m_next_row_colors;
                if (tag_data.m_next_row_colors_sel != null)
                    row.m_row_colors_sel = tag_data.m_next_row_colors_sel;
                if (tag_data.m_next_row_back_colors != null)
                    row.m_row_back_colors = tag_data.m_next_row_back_colors;
                if (tag_data.m_next_row_back_colors_sel != null)
                    row.m_row_back_colors_sel = tag_data.m_next_row_back_colors_sel;
                if (tag_data.m_next_row_font_weights != null)
                    row.m_row_font_weights = tag_data.m_next_row_font_weights;
            }
            return row;
        }
        
        // Parses draw command codes and runs array with data passed to it
        public static bool draw_area_batch(string p_draw_batch_param, Draw_command_callback p_draw_command)
        {
            // Parses a stream of commands. An uppercase letter starts a command, digits with '-'
            // and '.' build numbers into up to eight slots, any other character separates numbers,
            // and a quoted string becomes the text argument. Each command is sent to
            // p_draw_command when the next letter or the end of input is reached. Example:
            // "L10,20,-5.5R1" sends L with slots 10, 20, -5.5 when R is read. The same array is
            // passed every time, and slots a command does not write keep earlier values.
            double[] number_stack = new double[8];
            int data_index = 0; // 0...7
            char command = ' ';
            string str_arg = "";
            bool had_digit = false;
            bool had_minus = false;
            int i = 0;
            double multiply = 0;
            
            while (i < p_draw_batch_param.Length)
            {
                char c = p_draw_batch_param[i];
                ++i;
                // A quoted string runs to the next lone quote, and a doubled quote inside stands
                // for one quote: "a""b" gives a"b. If the closing quote is missing, len stays 0
                // and the text argument becomes empty.
                if (c == '"')
                {
                    int old_i = i;
                    bool did_use_quotes = false;
                    int len = 0;
                    while (i < p_draw_batch_param.Length)
                    {
                        if (p_draw_batch_param[i] == '"')
                        {
                            ++i;
                            if (i < p_draw_batch_param.Length && p_draw_batch_param[i] == '"')
                            {
                                did_use_quotes = true;
                                i++;
                            }
                            else
                            {
                                len = i-1-old_i;
                                break;
                            }
                        }
                        else
                            ++i;
                    }
                    // The text argument persists across later commands until another quoted string
                    // replaces it.
                    str_arg = p_draw_batch_param.Substring(old_i,len);
                    if (did_use_quotes)
                    {
                        str_arg = str_arg.Replace("\"\"","\"");
                    }
                }
                else if (c >= '0' && c <= '9')
                {
                    // Digits before a '.' accumulate as value times 10 plus digit, so "42" builds
                    // 4 and then 42.
                    if (had_digit == true) // multi-digit #
                    {
                        if (multiply != 0) // after floating point
                        {
                            // Fraction digits add digit divided by the growing multiplier.
                            // Example: "2.25" builds 2, then 2.2, then 2.25.
                            number_stack[data_index] += (c-'0')/multiply;
                            multiply *= 10;
                        }
                        else
                        {
                            number_stack[data_index] = (c-'0') + 10*number_stack[data_index];
                        }
                    }
                    else
                    {
                        number_stack[data_index] = c-'0';
                    }
                    had_digit = true;
                }
                else if (c >= 'A' && c <= 'Z') // new number
                {
                    // A letter ends the current number, applies its pending sign, sends the
                    // previous command if there was one, and resets to slot 0. The first letter
                    // sends nothing. Only ASCII uppercase letters start commands, so lowercase
                    // letters act as separators.
                    if (had_minus)
                        number_stack[data_index] *= -1;
                    if (command != ' ')
                        p_draw_command(command,number_stack,str_arg);
                    command = c;
                    data_index = 0;
                    had_digit = false;
                    had_minus = false;
                    multiply = 0;
                }
                else if (c == '-') // negative #
                {
                    // A '-' marks the current number negative. The sign is applied only when a
                    // separator or the next letter ends the number.
                    had_minus = true;
                }
                else if (c == '.') // floating point
                {
                    // A leading '.' starts the number at 0, so ".5" gives 0.5.
                    multiply = 10;
                    if (!had_digit)
                    {
                        number_stack[data_index] = 0;
                        had_digit = true;
                    }
                }
                else // separator
                {
                    // Any other character, such as ',' or a space, ends a number. The slot index
                    // advances only if a digit was seen, so "10,,20" fills slots 0 and 1.
                    if (had_minus)
                        number_stack[data_index] *= -1;
                    if (had_digit)
                        data_index++;
                    had_digit = false;
                    had_minus = false;
                    multiply = 0;
                }
            }
            // Sends the last command, which is not followed by a letter that would trigger the
            // send. Its last number ends here, so a pending sign applies to it as well.
            if (had_minus)
                number_stack[data_index] *= -1;
            if (command != ' ')
                p_draw_command(command,number_stack,str_arg);

            // The result is true on every path that returns.
            return true;
        }
    }
