using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using wpfdialogs;

    // Kept in each dialog control's Tag by create_tag_data
    public class Dlgmgr_tag_data
    {
        public IntPtr m_user_data;
        public int m_control_id;
        public bool m_dynamic_tooltip;
        public bool m_ignore_selection_changes;
        public bool m_in_combobox_selection;
        public Brush m_original_foreground;
        public Wpf_dialog_resource m_wpf_dlg_resource;
    }

    // Tag of a DataGrid: selection mode, grid-wide colours and the colours for the next row
    public class Datagrid_tag_data : Dlgmgr_tag_data
    {
        public string m_saved_tooltip;
        public bool m_no_selection;
        public bool m_select_by_checkbox;
        public bool m_in_selection_changed_handler;
        public bool m_row_dependent_foreground;
        public bool m_row_dependent_background;
        public bool m_row_dependent_font_info;

        public Brush[] m_default_row_colors;
        public string m_default_row_colors_string;
        public Brush[] m_next_row_colors;
        public Brush[] m_cached_row_colors;
        public string m_cached_row_colors_string;

        public Brush[] m_default_row_colors_sel;
        public string m_default_row_colors_sel_string;
        public Brush[] m_next_row_colors_sel;
        public Brush[] m_cached_row_colors_sel;
        public string m_cached_row_colors_sel_string;

        public Brush[] m_default_row_back_colors;
        public string m_default_row_back_colors_string;
        public Brush[] m_next_row_back_colors;
        public Brush[] m_cached_row_back_colors;
        public string m_cached_row_back_colors_string;

        public Brush[] m_default_row_back_colors_sel;
        public string m_default_row_back_colors_sel_string;
        public Brush[] m_next_row_back_colors_sel;
        public Brush[] m_cached_row_back_colors_sel;
        public string m_cached_row_back_colors_sel_string;

        public FontWeight[] m_default_row_font_weights;
        public string m_default_row_font_flags_string;
        public FontWeight[] m_next_row_font_weights;
        public FontWeight[] m_cached_row_font_weights;
        public string m_cached_row_font_flags_string;

        public int m_next_row_number;
    }

    // Tag of a Canvas used as a draw area
    public class Canvas_tag_data : Dlgmgr_tag_data
    {
        public Cursor m_default_cursor;
        public Cursor m_current_cursor;
        public List<Cursor_area> m_cursor_area_list = new List<Cursor_area>();
    }

    // One area of a draw area with its own resize cursors, bounds inclusive
    public class Cursor_area
    {
        public double m_low_x;
        public double m_low_y;
        public double m_high_x;
        public double m_high_y;
        public int m_hit_area;
        public int m_id;
        public int m_behavior;
    }

    // One row of a data grid; the grid's columns bind to these properties by name
    public class Data_grid_row : INotifyPropertyChanged
    {
        private bool? m_is_checked_value;

        public event PropertyChangedEventHandler PropertyChanged;

        public int m_dlgmgr_index { get; set; }
        public string[] m_row_strings { get; set; }
        public Brush m_icon_1_color { get; set; }
        public Brush m_icon_2_color { get; set; }
        public Brush[] m_row_colors { get; set; }
        public Brush[] m_row_colors_sel { get; set; }
        public Brush[] m_row_back_colors { get; set; }
        public Brush[] m_row_back_colors_sel { get; set; }
        public FontWeight[] m_row_font_weights { get; set; }

        // Raises PropertyChanged, so a value set in code reaches the row's check box
        public bool? m_is_checked
        {
            get
            {
                return m_is_checked_value;
            }
            set
            {
                m_is_checked_value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("m_is_checked"));
            }
        }
    }

    // The ItemsSource of a data grid
    public class Data_grid_row_list : ObservableCollection<Data_grid_row>
    {
    }
