/*
 * Implements the dialog manager interfaces on top of WPF. It loads Window and UserControl types by
 * name from a dialog namespace, wraps them in Wpf_dialog_resource objects, and gives callers
 * integer handles to dialogs, controls and callbacks instead of object references. Nearly every
 * public method first turns a handle back into an object through the shared handle list and then
 * reads or changes a WPF property, so create_dialog, create_user_control or find_field must run
 * before the handle-based calls. Control text is read and written through one type switch, which
 * also drives localization from a Uid dictionary and a language-file consistency check. Further
 * groups of methods cover owner windows and modality, data grids, combo boxes, sliders, tabs,
 * timers, retargeting onto host pages, and a Canvas drawing area fed by command batches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;                      //  CultureInfo
using System.IO;                                 //  FileStream, StreamWriter, File
using System.Linq;                               //  OfType, FirstOrDefault
using System.Reflection;                         //  ConstructorInfo
using System.Text;                               //  StringBuilder
using System.Threading;                          //  Thread
using System.Windows;                            //  UIElement
using System.Windows.Controls;                   //  UserControl, TextBlock, MenuItem
using System.Windows.Controls.Primitives;        //  DataGridColumnHeader
using System.Windows.Data;                       //  CollectionViewSource
using System.Windows.Input;                      //  Mouse, Cursors
using System.Windows.Interop;                    //  WindowInteropHelper
using System.Windows.Media;                      //  VisualTreeHelper
using System.Windows.Media.Imaging;              //  BitmapImage
using System.Windows.Shapes;                     //  Shape, Rectangle
using System.Windows.Threading;                  //  Dispatcher

using Dorvotro;

namespace wpfdialogs
{
  /// <summary>
  /// Holds one per-instance handle table shared by all the dialogs, controls and callbacks it hands
  /// out, and the constructor registers the instance through Dlgmgr.set_this_dlgmgr. A handle is a
  /// position in m_object_array plus one. An integer from one method can therefore be passed to any
  /// other, and the cast in the receiving method decides what kind of object it must be.
  /// </summary>
  public class Wpf_dtbmgr : IWpf_dtbmgr, IDlgmgr
  {
    /// <summary>
    /// Signature of the per-element callbacks handed to element walks such as
    /// Dlgmgr_common.iterate_elements, used by localize_element and the language-check lambdas.
    /// </summary>
    public delegate bool Element_callback( FrameworkElement p_element );

    /// <summary>
    /// Lets the handle overload of set_field_bold_font queue the FrameworkElement overload on a
    /// control's dispatcher when it is called from another thread.
    /// </summary>
    private delegate void Set_field_bold_font_delegate( FrameworkElement p_dlg_control, int p_font_height );

    /// <summary>
    /// Button codes for simulate_button. A cast from the caller's int selects OK or Cancel, and the
    /// none value or any other number makes that method do nothing.
    /// </summary>
    private enum t_auto_confirm
    {
        k_auto_confirm_none = 0,
        k_auto_confirm_ok = 1,
        k_auto_confirm_cancel = 2,
    };

    /// <summary>
    /// Handle table: handle N is element N-1, so handle 0 and negative handles are never valid.
    /// Entries are only appended or overwritten, never removed. Handles therefore stay stable for
    /// the lifetime of the instance, and the list grows with each new dialog, control, user control
    /// and callback id.
    /// </summary>
    private List<object> m_object_array;
    /// <summary>
    /// Translations keyed by Uid. Element lookups lowercase the Uid first, while add_localization
    /// stores keys exactly as passed, so entries match elements only when the language file gives
    /// lowercase names.
    /// </summary>
    private Dictionary<string, string> m_localization_dict;
    private string m_app_name;
    private string m_dialog_namespace;
    /// <summary>
    /// Optional assembly that find_dialog_by_name searches before the executing one. It is set
    /// once, by set_app_name.
    /// </summary>
    private Assembly m_wpf_override_assembly;
    private string m_dialog_icon_override;
    /// <summary>
    /// Writer for the rewritten language file. It is non-null only during a language check that was
    /// given an updated file name. add_localization, language_file_line and finish_language_check
    /// all test it to decide whether to write.
    /// </summary>
    private StreamWriter m_language_file;
    private string m_language_file_name;
    private string m_updated_lang_file;
    /// <summary>
    /// Instances of every parameterless Window and UserControl in the dialog namespace.
    /// start_language_check builds them so that their Uids can be compared with the language file.
    /// </summary>
    private List<FrameworkElement> m_all_windows;
    private bool m_debug_show_dialogname;
    private Dialog_result_delegate m_dialog_result_callback;
    private Get_persistent_data m_get_persistent_data_callback;
    private Set_persistent_data m_set_persistent_data_callback;
    private Image_cache m_bitmap_cache;
    /// <summary>
    /// Static, so across all instances only one dialog ever receives the taskbar button that is
    /// granted while the main window is hidden.
    /// </summary>
    private static bool did_setup_another_taskbar_window;
    /// <summary>
    /// Dialogs redirected onto a host UserControl instead of getting their own window. The list is
    /// searched by dialog name in find_retargeted_dialog, and the first match wins.
    /// </summary>
    private List<Retarget_info> m_retarget_list = new List<Retarget_info>();
    private bool m_want_app_object = true;
    /// <summary>
    /// Cleared by the first show_dialog call, which then keeps the owner set at creation instead of
    /// taking the currently active window.
    /// </summary>
    private bool m_fix_last_active_window_for_first_dialog = true;

    /// <summary>
    /// The WPF Application must exist before dialogs are built, because resource lookups and owner
    /// selection go through Application.Current. The application dictionary comes from the
    /// Certified folder when the executing assembly's full name starts with certwpfdialogs, and
    /// from Common otherwise. A component that does not load as a ResourceDictionary is simply not
    /// merged.
    /// </summary>
    public Wpf_dtbmgr()
    {
        Application app = Application.Current;

        // Only one Application can exist per AppDomain, so one is created only when none is
        // running.
        if( m_want_app_object && app == null )
        {
            app = new Application();

            Uri resource_dict_uri;

            string app_dict_name = Assembly.GetExecutingAssembly().FullName;

            // IndexOf returning 0 means the name starts with that text. A match anywhere later in
            // the name counts as no match.
            if( app_dict_name.IndexOf( "certwpfdialogs" ) == 0 )
            {
                resource_dict_uri = new Uri(
                          app_dict_name + ";component/Certified/ApplicationDictionary.xaml",
                          UriKind.Relative );
            }
            else
            {
                resource_dict_uri = new Uri(
                          app_dict_name + ";component/Common/ApplicationDictionary.xaml",
                          UriKind.Relative );
            }
            ResourceDictionary app_dict = Application.LoadComponent( resource_dict_uri )
                                as ResourceDictionary;
            if( app_dict != null )
            {
                app.Resources.MergedDictionaries.Add( app_dict );
            }
        }

        m_object_array = new List<object>();

        m_localization_dict = new Dictionary<string, string>();

        m_bitmap_cache = new Image_cache();

        // The collections are created before this call, so the instance is fully usable as soon as
        // Dlgmgr receives it.
        Dlgmgr.set_this_dlgmgr( this );
    }

    /// <summary>
    /// Appends the object and returns the new count, so the first object gets handle 1. Example:
    /// with three entries, adding a fourth returns 4, and get_object_for_handle(4) reads index 3.
    /// </summary>
    private int new_handle_for_object( object p_object )
    {
        m_object_array.Add( p_object );
        return m_object_array.Count;
    }

    /// <summary>
    /// Returns null for 0, for negative handles and for numbers beyond the table instead of
    /// throwing, so callers can treat an unknown handle as a missing object. A slot that was
    /// cleared to null also reads as null.
    /// </summary>
    private object get_object_for_handle( int p_object_handle )
    {
        if( p_object_handle <= 0 )
        {
            return null;
        }
        if( p_object_handle > m_object_array.Count )
        {
            return null;
        }
        return m_object_array[ p_object_handle - 1 ];
    }

    /// <summary>
    /// Replaces a slot in place and is used to refill or clear callback ids. Out-of-range handles
    /// are ignored, so this method never grows the table.
    /// </summary>
    private void set_object_for_handle( int p_object_handle, object p_object )
    {
        if( p_object_handle <= 0 )
        {
            return;
        }
        if( p_object_handle > m_object_array.Count )
        {
            return;
        }
        m_object_array[ p_object_handle - 1 ] = p_object;
    }

    /// <summary>
    /// The menu's Tag carries the state. No boxed int means the menu has not been wired yet, 0
    /// means a private menu defined on the control, and any other integer means a menu taken from
    /// dialog resources. set_ctx_menu_info branches on this result.
    /// </summary>
    public static Context_menu_state get_ctx_menu_state( ContextMenu p_context_menu )
    {
        int? context_menu_state = p_context_menu.Tag as int?;
        if( context_menu_state == null )
        {
            return Context_menu_state.k_undefined;
        }
        if( context_menu_state == 0 )
        {
            return Context_menu_state.k_is_private;
        }
        return Context_menu_state.k_is_from_resource;
    }

    /// <summary>
    /// Writes text into whichever text-bearing property the element type has, and returns false
    /// when it has none. The order of tests matters because of inheritance: GroupBox and
    /// UserControl are both ContentControls, so they are tested first. A GroupBox keeps its content
    /// and changes only a string header. A UserControl stores the text in Tag, which the window
    /// wrappers later read as the title.
    /// </summary>
    private bool set_element_text( FrameworkElement p_element, string p_text )
    {
        TextBox text_box = p_element as TextBox;
        if( text_box != null )
        {
            text_box.Text = p_text;
            return true;
        }
        else
        {
            TextBlock text_block = p_element as TextBlock;
            if( text_block != null )
            {
                text_block.Text = p_text;
                return true;
            }
            else
            {
                GroupBox group_box = p_element as GroupBox;
                if( group_box != null )
                {
                    // A header that holds a non-string element is left alone, and the call reports
                    // failure.
                    if( group_box.Header is string )
                    {
                        group_box.Header = p_text;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    UserControl user_control = p_element as UserControl;
                    if( user_control != null )
                    {
                        user_control.Tag = p_text;
                        return true;
                    }
                    else
                    {
                        // A TextBlock or AccessText inside the content is kept, so its styling and
                        // access key survive. Any other content, such as an image or a panel, is
                        // replaced by the plain string.
                        ContentControl content_control = p_element as ContentControl;
                        if( content_control != null )
                        {
                            TextBlock content_text_block = content_control.Content as TextBlock;
                            if( content_text_block != null )
                            {
                                content_text_block.Text = p_text;
                                return true;
                            }
                            AccessText access_text_ctrl = content_control.Content as AccessText;
                            if( access_text_ctrl != null )
                            {
                                access_text_ctrl.Text = p_text;
                                return true;
                            }
                            content_control.Content = p_text;
                            return true;
                        }
                        else
                        {
                            ComboBox combo_box = p_element as ComboBox;
                            if( combo_box != null )
                            {
                                // Only an editable combo box accepts free text. For a fixed list
                                // the call fails rather than touching the selection.
                                if( !combo_box.IsEditable )
                                {
                                    return false;
                                }
                                combo_box.Text = p_text;
                                return true;
                            }
                            else
                            {
                                AccessText access_text_ctrl = p_element as AccessText;
                                if( access_text_ctrl != null )
                                {
                                    access_text_ctrl.Text = p_text;
                                    return true;
                                }
                                else
                                {
                                    PasswordBox password_box = p_element as PasswordBox;
                                    if( password_box != null )
                                    {
                                        password_box.Password = p_text;
                                        return true;
                                    }
                                    else
                                    {
                                        // Covers MenuItem and other headered item controls, and
                                        // only a string header is replaced.
                                        HeaderedItemsControl header_item = p_element as HeaderedItemsControl;
                                        if( header_item != null )
                                        {
                                            if( header_item.Header is string )
                                            {
                                                header_item.Header = p_text;
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads using the same type order as set_element_text, so a value read here can be written
    /// back unchanged. It returns false with null text when the element has no text, or when its
    /// header or content is not a string. A null element falls through every cast and ends there
    /// too. A MenuItem is read through Header.ToString, so a non-string header still yields text.
    /// </summary>
    private bool get_element_text( FrameworkElement p_element, out string p_text )
    {
        TextBox text_box = p_element as TextBox;
        if( text_box != null )
        {
            p_text = text_box.Text;
            return true;
        }
        else
        {
            TextBlock text_block = p_element as TextBlock;
            if( text_block != null )
            {
                p_text = text_block.Text;
                return true;
            }
            else
            {
                GroupBox group_box = p_element as GroupBox;
                if( group_box != null )
                {
                    string group_box_contents = group_box.Header as string;
                    p_text = group_box_contents;
                    if( group_box_contents == null )
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    UserControl user_control = p_element as UserControl;
                    if( user_control != null )
                    {
                        // Reads back the title that set_element_text stored in Tag.
                        p_text = (string) user_control.Tag;
                        return true;
                    }
                    else
                    {
                        ContentControl content_control = p_element as ContentControl;
                        if( content_control != null )
                        {
                            TextBlock contents_block = content_control.Content as TextBlock;
                            if( contents_block != null )
                            {
                                p_text = contents_block.Text;
                                return true;
                            }
                            else
                            {
                                AccessText accesstext = content_control.Content as AccessText;
                                if( accesstext != null )
                                {
                                    p_text = accesstext.Text;
                                    return true;
                                }
                                else
                                {
                                    string content_string = content_control.Content as string;
                                    p_text = content_string;
                                    if( content_string == null )
                                    {
                                        return false;
                                    }
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            ComboBox combo_box = p_element as ComboBox;
                            if( combo_box != null )
                            {
                                p_text = combo_box.Text;
                                return true;
                            }
                            else
                            {
                                AccessText accesstext = p_element as AccessText;
                                if( accesstext != null )
                                {
                                    p_text = accesstext.Text;
                                    return true;
                                }
                                else
                                {
                                    PasswordBox password_box = p_element as PasswordBox;
                                    if( password_box != null )
                                    {
                                        p_text = password_box.Password;
                                        return true;
                                    }
                                    else
                                    {
                                        MenuItem menu_item = p_element as MenuItem;
                                        if( menu_item != null )
                                        {
                                            p_text = menu_item.Header.ToString();
                                            return true;
                                        }
                                        else
                                        {
                                            p_text = null;
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    //  Sets the text when p_text is not null, otherwise reads it.

    private bool element_text( FrameworkElement p_element, ref string p_text )
    {
        // A null p_text is the signal to read, so setting empty text needs an empty string, not
        // null. On a read, the ref variable receives the element's text.
        if ( p_text != null )
        {
            return set_element_text( p_element, p_text );
        }
        else
        {
            return get_element_text( p_element, out p_text );
        }
    }

    /// <summary>
    /// Replaces an element's text with the translation of its lowercased Uid. Elements with no Uid,
    /// or with no translation for it, are left unchanged. It returns true whatever set_element_text
    /// reports.
    /// </summary>
    private bool localize_element( FrameworkElement p_element )
    {
        if( p_element.Uid != null && p_element.Uid.Length > 0 )
        {
            string uid = p_element.Uid.ToLower();

            string translation;
            if( m_localization_dict.TryGetValue( uid, out translation ) )
            {
                element_text( p_element, ref translation );
            }
        }
        return true;
    }

    /// <summary>
    /// Turns the backslash escapes n, r and t, and a doubled backslash, into their characters. Any
    /// other escaped character is kept together with its backslash, and a backslash at the very end
    /// is copied as is. Example: a, backslash, n, b becomes a, line feed, b, while a, backslash, q
    /// stays unchanged.
    /// </summary>
    private string string_unescape( string p_escaped_string )
    {
        int length = p_escaped_string.Length;
        StringBuilder buf = new StringBuilder();
        int next_slash;
        for( int index = 0; index < length; index = next_slash + 2 )
        {
            // Copies the run before the next backslash, then handles the two-character escape and
            // resumes after it, which is why each loop step jumps to next_slash + 2.
            next_slash = p_escaped_string.IndexOf('\\', index );
            // A lone trailing backslash is treated like no backslash at all, so the rest of the
            // string is copied including it and the loop ends.
            if( next_slash < 0 || next_slash == length - 1 )
            {
                next_slash = length;
            }
            buf.Append( p_escaped_string, index, next_slash - index );
            if( next_slash >= length )
            {
                break;
            }
            switch( p_escaped_string[next_slash + 1] )
            {
            case 'n':
                buf.Append('\n');
                break;
            case 'r':
                buf.Append('\r');
                break;
            case 't':
                buf.Append('\t');
                break;
            case '\\':
                buf.Append('\\');
                break;
            default:
                buf.Append('\\').Append(p_escaped_string[next_slash + 1]);
                break;
            }
        }
        return buf.ToString();
    }

    /// <summary>
    /// Called once per translation line while the language file loads, and adds the unescaped text
    /// under the Uid as given. A repeated Uid keeps the first translation, counts a duplicate and
    /// sets m_ignore_next_line. A mismatch with a dialog's current text is recorded in m_uid_to_fix
    /// and m_fixed_string. Both are consumed by the next language_file_line call, so for each line
    /// this method must run before that call.
    /// </summary>
    public bool add_localization( string p_uid_name, string p_translation )
    {
        string translation;
        // Only strings that contain a backslash go through string_unescape; all others are stored
        // as they are.
        if( p_translation.Contains( '\\' ) )
        {
            translation = string_unescape( p_translation );
        }
        else
        {
            translation = p_translation;
        }
        if( m_localization_dict.ContainsKey( p_uid_name ) )
        {
            // out_message shows a modal message box, so each duplicate halts loading until the box
            // is dismissed.
            out_message( "Duplicate definition for Uid \"" + p_uid_name + "\", ignored." );
            m_num_duplicate_uids++;
            m_ignore_next_line = true;
        }
        else
        {
            m_localization_dict[p_uid_name] = translation;
        }
        // Text is compared against the dialogs only when an updated file is being written, because
        // that file is the only place a fix can be recorded.
        if( m_language_file != null && !m_ignore_next_line )
        {
            foreach( FrameworkElement window in m_all_windows )
            {
                Dlgmgr_common.iterate_elements( window,
                                  delegate( FrameworkElement p_element )
                                  {
                                      // p_uid_name is compared with the lowercased Uid, so only
                                      // lowercase names from the file can match here.
                                      if( p_element.Uid != null && p_element.Uid.Length > 0 &&
                                          p_element.Uid.ToLower() == p_uid_name )
                                      {
                                          string current_text = null;
                                          element_text( p_element, ref current_text );
                                          if( current_text == null )
                                          {
                                              out_message( "Uid \"" + p_uid_name + "\" in dialog \"" + window.GetType().Name + "\" refers to a control that has no associated text.");
                                          }
                                          else if( current_text != translation )
                                          {
                                              // Only the first mismatch is reported in a message
                                              // box. Later mismatches are counted and fixed
                                              // silently.
                                              if( m_num_uids_fixed == 0 )
                                              {
                                                  out_message( "English text doesn't match for Uid \"" + p_uid_name + "\" in dialog \"" + window.GetType().Name + "\"." );
                                              }
                                              m_num_uids_fixed++;
                                              m_uid_to_fix = p_uid_name;
                                              m_fixed_string = current_text;
                                              if( m_fixed_string == null )
                                              {
                                                  m_fixed_string = "";
                                              }
                                          }
                                          // Returns false after handling the first element that
                                          // has this Uid, and true for every other element.
                                          return false;
                                      }
                                      return true;
                                  } );
            }
        }
        return true;
    }

    /// <summary>
    /// State of one language check, shared by add_localization, language_file_line and
    /// finish_language_check. It holds the fix pending for the current line and the counters that
    /// are summarized at the end.
    /// </summary>
    private string m_uid_to_fix;
    private string m_fixed_string;
    private int m_num_uids_fixed;
    private int m_num_uids_missing;
    private int m_num_duplicate_uids;
    private bool m_ignore_next_line;
    private int m_num_syntax_errors;
    /// <summary>
    /// Nesting depth of begin_wait_cursor calls.
    /// </summary>
    private int m_wait_cursor_count;

    //Calls it with the language filename.
    public bool start_language_check( string p_orig_lang_file, string p_updated_lang_file, string p_assembly_name, string p_dialog_namespace )
    {
        // Must run before the per-line calls, because it opens the output file and builds
        // m_all_windows, which add_localization and finish_language_check both walk. An empty
        // p_updated_lang_file means check only, and nothing is written.
        m_language_file_name = p_orig_lang_file;
        if( p_updated_lang_file.Length != 0 )
        {
            m_updated_lang_file = p_updated_lang_file;
            // Opens the file for overwrite (append is false) in UTF-16 with a byte order mark,
            // replacing any existing file of that name.
            m_language_file = new StreamWriter( m_updated_lang_file, false, Encoding.Unicode );
        }
        //  We'll find all classes with a namespace matching
        //  the string we're provided, and create them all
        //  if they derive from Window or UserControl.
        m_all_windows = new List<FrameworkElement>();

        // Only the executing assembly is searched here, not the override assembly that
        // find_dialog_by_name also uses.
        foreach( Type type in Assembly.GetExecutingAssembly().GetTypes() )
        {
            if( type.Namespace == p_dialog_namespace &&
                (type.IsSubclassOf( typeof( System.Windows.Window ) ) ||
                 type.IsSubclassOf( typeof( System.Windows.Controls.UserControl ) ) ) )
            {
                ConstructorInfo ctor = type.GetConstructor( Type.EmptyTypes );
                if( ctor != null )
                {
                    FrameworkElement window = null;
                    try
                    {
                        // A constructor that throws is reported, and its dialog is left out of the
                        // check. Reflection wraps the real error, hence the InnerException
                        // message.
                        window = ctor.Invoke( null ) as FrameworkElement;
                    }
                    catch( Exception ex )
                    {
                        string ex_msg;
                        if( ex.InnerException != null )
                        {
                            ex_msg = ex.InnerException.Message;
                        }
                        else
                        {
                            ex_msg = ex.Message;
                        }

                        out_message( "Failure to load dialog " + type.Name + " : " + ex_msg );
                    }
                    if( window != null )
                    {
                        m_all_windows.Add( window );
                    }
                }
            }
        }
        return true;
    }

    //Calls it with each line.
    public bool language_file_line( string p_line_contents, int p_status, string p_msg_file_name, int p_line_number )
    {
        // Bit 0 of p_status set means the line parsed. A clear bit counts a syntax error, and only
        // the first one is shown.
        if( (p_status & 1) == 0 )
        {
            if( m_num_syntax_errors == 0 )
            {
                out_message( "Syntax error in translation file " + p_msg_file_name + " at line " + p_line_number +"." );
            }
            m_num_syntax_errors++;
        }
        // Decides how the current input line reaches the updated file. A pending fix writes the
        // original line as a comment line followed by the corrected translation. A duplicate is
        // dropped, and anything else is copied. m_ignore_next_line is reset after every line, so a
        // skip never carries over to the next one.
        if( m_language_file != null )
        {
            if( m_uid_to_fix != null )
            {
                add_line_to_file( "!### changed by /DLGCHECKLANG, originally : " + p_line_contents );
                add_translation_to_file( m_uid_to_fix, m_fixed_string );
                m_uid_to_fix = null;
            }
            else if( !m_ignore_next_line )
            {
                add_line_to_file( p_line_contents );
            }
            m_ignore_next_line = false;
        }
        return true;
    }

    /// <summary>
    /// Adds every Uid found in the dialogs but missing from the dictionary, grouped under one
    /// comment line per dialog, then closes the file and reports. The updated file is deleted when
    /// nothing had to change, and also when there were syntax errors, so in that case only the
    /// syntax error is reported. Without an output file, the result is a message that lists the
    /// counts.
    /// </summary>
    public bool finish_language_check()
    {
        foreach( FrameworkElement window in m_all_windows )
        {
            // Reset for each dialog and captured by the lambda, so each dialog writes one header
            // comment and, when a file is being written, shows only its first missing Uid.
            bool first_in_dialog = true;
            Dlgmgr_common.iterate_elements( window,
                              delegate( FrameworkElement p_element )
                              {
                                  if( p_element.Uid != null && p_element.Uid.Length > 0 )
                                  {
                                      string uid = p_element.Uid.ToLower();
                                      if( !m_localization_dict.ContainsKey( uid ) )
                                      {
                                          if( first_in_dialog || m_language_file == null )
                                          {
                                              out_message( "No translation for Uid \"" + uid + "\" in dialog \"" + window.GetType().Name + "\"." );
                                          }
                                          if( m_language_file != null )
                                          {
                                              if( first_in_dialog )
                                              {
                                                  add_line_to_file( "! Uids for dialog " + window.GetType().Name );
                                              }
                                              string current_text = null;
                                              element_text( p_element, ref current_text );
                                              // Elements whose text cannot be read, such as those
                                              // with non-string content, are counted as missing
                                              // but are not written to the file.
                                              if( current_text != null )
                                              {
                                                  add_translation_to_file( uid, current_text );
                                              }
                                          }
                                          first_in_dialog = false;
                                          m_num_uids_missing++;
                                      }
                                  }
                                  return true;
                              } );
        }

        if( m_num_syntax_errors > 0 )
        {
            out_message( "File \"" + m_language_file_name + "\" has syntax errors. These must be fixed first." );
        }

        if( m_language_file != null )
        {
            // file_is_ok actually means the file should be discarded. It is true when there are
            // syntax errors, or when there were no changes at all.
            bool file_is_ok = false;
            if( m_num_syntax_errors > 0 ||
                ( m_num_uids_fixed == 0 &&
                  m_num_uids_missing == 0 &&
                  m_num_duplicate_uids == 0 ) )
            {
                file_is_ok = true;
            }

            m_language_file.Close();
            m_language_file = null;
            if( file_is_ok )
            {
                File.Delete( m_updated_lang_file );
                if( m_num_syntax_errors == 0 )
                {
                    out_message( "Consistency check on file \"" + m_language_file_name + "\" was successful." );
                }
            }
            else
            {
                out_message( "An updated file \"" + m_updated_lang_file + "\" was created.\r\n" +
                             m_num_uids_fixed + " strings were changed to reflect the actual text.\r\n" +
                             m_num_uids_missing + " strings were added because they were missing.\r\n" +
                             m_num_duplicate_uids + " strings were removed because they were duplicates." );
            }
        }
        else if( m_num_syntax_errors == 0 )
        {
            if( m_num_uids_missing > 0 || m_num_duplicate_uids > 0 )
            {
                out_message( "The language file \"" + m_language_file_name + "\" has the following inconsistencies." + "\r\n"
                    + m_num_uids_missing + " translations are missing.\r\n" +
                    m_num_duplicate_uids + " translations are duplicate." );
            }
            else
            {
                out_message( "Consistency check on file \"" + m_language_file_name + "\" was successful." );
            }
        }
        return true;
    }

    //  Writes a line, escaping newlines as \n
    private void add_line_to_file( string p_line )
    {
        // Only line feeds are escaped; carriage returns and backslashes are written as they are.
        // Example: a, line feed, b is written as a, backslash, n, b, followed by CRLF.
        StringBuilder escape_builder = new StringBuilder();
        const string newline_string = "\\n";
        for( int index = 0; index < p_line.Length; index++ )
        {
            if( p_line[ index ] == '\n' )
            {
                escape_builder.Append( newline_string );
            }
            else
            {
                escape_builder.Append( p_line[index] );
            }
        }
        m_language_file.Write( escape_builder.ToString() );
        m_language_file.Write( "\r\n" );
    }

    /// <summary>
    /// Builds the file's line format: the Uid, two tabs, then the text in double quotes, or in
    /// angle brackets when the text itself contains a double quote. Example: Uid ok_btn with the
    /// text Say "Yes" gives ok_btn, two tabs, &lt;Say "Yes"&gt;.
    /// </summary>
    private void add_translation_to_file( string p_uid_string, string p_text )
    {
        string line_to_add = p_uid_string + "\t\t";
        if( p_text.Contains( '"' ) )
        {
            line_to_add = line_to_add + "<" + p_text + ">";
        }
        else
        {
            line_to_add = line_to_add + "\"" + p_text + "\"";
        }
        add_line_to_file( line_to_add );
    }

    /// <summary>
    /// Stores the chosen title as the element's title resource. create_dialog_resource copies that
    /// resource to Window.Title, and add_tab uses it as the tab header. Tag is cleared in every
    /// case, so later code can treat a null Tag as a control without tag data, as find_field does.
    /// </summary>
    private void fixup_dialog_title( FrameworkElement p_dialog, string p_dialog_title, bool p_add_name )
    {
        //  The title is taken from, in order:
        //  the p_dialog_title parameter,
        //  the translation of the dialog's Uid,
        //  the dialog's Tag,
        //  the dialog's "title" resource.

        object dialog_title = null;

        if( p_dialog_title != null && p_dialog_title.Length > 0 )
        {
            dialog_title = p_dialog_title;
        }
        else if( p_dialog.Uid != null && p_dialog.Uid.Length > 0 )
        {
            string uid = p_dialog.Uid.ToLower();

            string translation;
            if( m_localization_dict.TryGetValue( uid, out translation ) )
            {
                dialog_title = translation;
            }
        }
        // A Tag that is not a string passes through here, but it is then not stored, because only
        // string titles are written to the resource.
        if( dialog_title == null )
        {
            if( p_dialog.Tag != null )
            {
                dialog_title = p_dialog.Tag;
            }
            else
            {
                dialog_title = p_dialog.TryFindResource( "title" );
            }
        }

        // In dialog-name debug mode, the dialog's ToString text is appended in brackets, with the
        // dialog namespace and its dot removed.
        if( p_add_name && m_debug_show_dialogname )
        {
            string dialog_name = p_dialog.ToString();
            dialog_title = dialog_title + " [" + dialog_name.Replace( m_dialog_namespace + ".", "" ) + "]";
        }

        if( dialog_title is string )
        {
            // Remove comes before Add because Add fails on an existing key, and the dialog's XAML
            // may already define a title resource.
            p_dialog.Resources.Remove( "title" );
            p_dialog.Resources.Add( "title", dialog_title );
        }
        p_dialog.Tag = null;
    }

    /// <summary>
    /// Creates a fresh instance of the named type from the dialog namespace on every call. The
    /// override assembly is tried first, so it can replace a dialog of the same name. Returns null
    /// when no type matches, when the parameterless constructor is missing or throws, or when the
    /// object is neither a Window nor a UserControl.
    /// </summary>
    private FrameworkElement find_dialog_by_name( string p_dialog_name )
    {
        Type creation_type = null;

        if( m_wpf_override_assembly != null )
        {
            foreach( Type type in m_wpf_override_assembly.GetTypes() )
            {
                if( type.Namespace == m_dialog_namespace &&
                    type.Name == p_dialog_name )
                {
                    creation_type = type;
                    break;
                }
            }
        }
        if( creation_type == null )
        {
            foreach( Type type in Assembly.GetExecutingAssembly().GetTypes() )
            {
                if( type.Namespace == m_dialog_namespace &&
                    type.Name == p_dialog_name )
                {
                    creation_type = type;
                    break;
                }
            }
        }
        if( creation_type == null )
        {
            return null;
        }
        object result = null;

        ConstructorInfo ctor = creation_type.GetConstructor( Type.EmptyTypes );
        if( ctor != null )
        {
            try
            {
                result = ctor.Invoke( null );
            }
            catch( Exception ex )
            {
                string ex_msg;
                if( ex.InnerException != null )
                {
                    ex_msg = ex.InnerException.Message;
                }
                else {
                    ex_msg = ex.Message;
                }

                out_message( "Failure to load dialog "+ creation_type.Name + " : "+ ex_msg );
            }
        }
        // The override icon is read from the override assembly's manifest resources and applied to
        // every Window created here, including windows whose type came from the executing
        // assembly.
        if( m_wpf_override_assembly != null && !string.IsNullOrEmpty( m_dialog_icon_override ) && result is Window )
        {
            Window window = result as Window;
            using( Stream stream = m_wpf_override_assembly.GetManifestResourceStream( m_dialog_icon_override ) )
            {
                if( stream != null )
                {
                    window.Icon = BitmapFrame.Create( stream );
                }
            }
        }
        if( result is Window || result is UserControl )
        {
            return result as FrameworkElement;
        }
        return null;
    }

    /// <summary>
    /// Set by define_main_window and shared by all instances. A dialog requested under
    /// m_main_window_dlgmgr_name gets the existing main window instead of a new instance.
    /// </summary>
    private static string m_main_window_app_name;

    private static string m_main_window_dlgmgr_name;

    private static Window m_main_window;

    /// <summary>
    /// Call this before create_dialog, so that the main window can be returned by name and used as
    /// the owner of later dialogs.
    /// </summary>
    public static void define_main_window( string p_main_window_app_name,
                                           string p_main_window_dlgmgr_name,
                                           Window p_main_window )
    {
        m_main_window_app_name = p_main_window_app_name;
        m_main_window_dlgmgr_name = p_main_window_dlgmgr_name;
        m_main_window = p_main_window;
    }

    /// <summary>
    /// Public entry point that returns the dialog's handle, or -1 and false when no dialog could be
    /// built. Every other dialog-level method expects this handle.
    /// </summary>
    public bool create_dialog( string p_dialog_name,
                               On_event p_event_callback,
                               On_notify p_notify_callback,
                               IntPtr p_event_ctx,
                               IntPtr p_owner_hwnd,
                               out int p_return_object_id )
    {
        Wpf_dialog_resource return_object = null;
        return_object = create_dialog_resource( p_dialog_name,
                                                p_event_callback,
                                                p_notify_callback,
                                                p_event_ctx,
                                                p_owner_hwnd );
        if( return_object == null )
        {
            p_return_object_id = -1;
            return false;
        }

         p_return_object_id = return_object.m_wpf_dialog_handle;
        return true;
    }

    /// <summary>
    /// Linear search by exact, case-sensitive name. Returns the first matching index, or -1.
    /// </summary>
    private int find_retargeted_dialog( string p_dialog_name )
    {
          for( int check_retarget_index = 0;
               check_retarget_index < m_retarget_list.Count;
               check_retarget_index++ )
          {
              if( p_dialog_name == m_retarget_list[check_retarget_index].m_dialog_to_retarget )
              {
                  return check_retarget_index;
              }
          }
          return -1;
    }

    /// <summary>
    /// Builds the Wpf_dialog_resource for a dialog name. A retargeted name gets a resource with no
    /// window of its own. Otherwise the dialog is created, a UserControl is wrapped in a new
    /// fixed-size window, the title and translations are applied, and an owner is chosen. Window
    /// and control events are then wired to the resource, whose handle is registered before the
    /// wiring.
    /// </summary>
    private Wpf_dialog_resource create_dialog_resource( string p_dialog_name,
                                                         On_event p_event_callback,
                                                         On_notify p_notify_callback,
                                                         IntPtr p_event_ctx,
                                                         IntPtr p_owner_hwnd )
    {
        Wpf_dialog_resource return_object = null;

        int retarget_index = find_retargeted_dialog( p_dialog_name );
        if( retarget_index >= 0 )
        {
            return_object = new Wpf_dialog_resource();
            // m_app_name is copied into the resource before retarget_dialog runs, and the handle
            // is assigned afterwards.
            return_object.m_app_name = m_app_name;
            return_object.retarget_dialog( m_retarget_list[retarget_index], p_event_callback, p_notify_callback, p_event_ctx );
            return_object.m_wpf_dialog_handle = new_handle_for_object( return_object );
            return return_object;
        }

        FrameworkElement creation_element = null;
        // The main window is returned as it is and never recreated, so repeated requests share
        // that one window.
        if( p_dialog_name == m_main_window_dlgmgr_name )
        {
            creation_element = m_main_window;
        }
        else
        {
            creation_element = find_dialog_by_name( p_dialog_name );
        }

        UserControl creation_ctrl = creation_element as UserControl;

        //  If a user control, we relocate the content to a window

        if( creation_ctrl != null )
        {
            // The wrapper sizes to its content, cannot be resized, centers on its owner and stays
            // off the taskbar. The control's Uid moves to the wrapper, so title translation by Uid
            // still works.
            Window window = new Window();
            window.Background = SystemColors.ControlBrush;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowInTaskbar = false;
            if( creation_ctrl.Tag is string )
            {
                window.Title = (string) creation_ctrl.Tag;
            }
            window.Uid = creation_ctrl.Uid;
            window.Content = creation_ctrl;
            creation_element = window;
        }

        Window creation_window = creation_element as Window;
        if( creation_window == null )
        {
            return null;
        }

        // Assure that ForceLogicalToPixel is used. On a monitor with 125% font scaling,
        // WPF tries to use fonts with points intermediate between integers, which are
        // difficult to read.

        TextOptions.SetTextFormattingMode( creation_window, TextFormattingMode.Display );

        // Runs before localization; the true argument requests the debug dialog name.
        fixup_dialog_title( creation_window, null, true );

        // The element walk is skipped entirely when no translations are loaded.
        if( m_localization_dict != null && m_localization_dict.Count > 0 )
        {
            Dlgmgr_common.iterate_elements( creation_window, localize_element );
        }

        return_object = new Wpf_dialog_resource();
        return_object.m_wpf_window = creation_window;
        return_object.m_last_active_window = IntPtr.Zero;
        return_object.m_previous_owner = IntPtr.Zero;
        return_object.m_event_callback = p_event_callback;
        return_object.m_notify_callback = p_notify_callback;
        return_object.m_event_callback_ctx = p_event_ctx;
        return_object.m_keep_visible = false;
        // The handle is registered and stored in the resource before any event handler is
        // attached.
        int this_handle = new_handle_for_object( return_object );
        return_object.m_wpf_dialog_handle = this_handle;

        return_object.m_app_name = m_app_name;

        //  Setting the owner to main_window avoids having dialogs go behind main_window.
        if( p_owner_hwnd != IntPtr.Zero )
        {
            // An explicit owner handle takes priority. It is set through the interop helper,
            // because Window.Owner only accepts a WPF window.
            WindowInteropHelper helper = new WindowInteropHelper( creation_window );
            helper.Owner = p_owner_hwnd;
        }
        else if( m_main_window != null )
        {
            WindowInteropHelper main_helper = new WindowInteropHelper( m_main_window );
            // Window.Owner needs both windows on the same thread and an owner that already has a
            // handle. The main window cannot own itself.
            if( Thread.CurrentThread == m_main_window.Dispatcher.Thread &&
                creation_window != m_main_window && main_helper.Handle != IntPtr.Zero )
            {
                creation_window.Owner = m_main_window;
            }
        }
        else if( Thread.CurrentThread == Application.Current.Dispatcher.Thread )
        {
            // When the dialog is the application's main window, it gets its own taskbar button.
            if( Application.Current.MainWindow == creation_window )
            {
                creation_window.ShowInTaskbar = true;
            }
            else
            {
                WindowInteropHelper helper = new WindowInteropHelper( Application.Current.MainWindow );
                if( helper.Handle != IntPtr.Zero && !Application.Current.MainWindow.IsVisible &&
                    !did_setup_another_taskbar_window )
                {
                    //  With a hidden main window, the first such dialog shows in the taskbar
                    did_setup_another_taskbar_window = true;
                    creation_window.ShowInTaskbar = true;
                }
                // The application main window becomes the owner only once it has a Win32 handle.
                if( helper.Handle != IntPtr.Zero )
                {
                    creation_window.Owner = Application.Current.MainWindow;
                }
            }
        }
        // The title comes from the title resource stored by fixup_dialog_title. A non-string value
        // leaves the window title unchanged.
        object window_title = creation_element.TryFindResource( "title" );
        if( window_title is string )
        {
            creation_window.Title = (string) window_title;
        }

        creation_window.Loaded += return_object.window_Loaded;
        // wire_events runs on every element, so controls are hooked once, at creation.
        Dlgmgr_common.iterate_elements( creation_window, return_object.wire_events );
        creation_window.Closing += return_object.window_Closing;
        creation_window.Closed += return_object.window_Closed;
        creation_window.LocationChanged += return_object.window_LocationChanged;
        if( creation_window.AllowDrop )
        {
            // handledEventsToo is true, so drag events still reach the resource after a child
            // control has handled them. These handlers are added only to windows that have
            // AllowDrop set.
            creation_window.AddHandler( UIElement.DragEnterEvent, new DragEventHandler( return_object.window_DragEnter ), true );
            creation_window.AddHandler( UIElement.DragLeaveEvent, new DragEventHandler( return_object.window_DragLeave ), true );
            creation_window.AddHandler( UIElement.DragOverEvent, new DragEventHandler( return_object.window_DragOver ), true );
            creation_window.AddHandler( UIElement.DropEvent, new DragEventHandler( return_object.window_Drop ), true );
        }
        // The Help command is bound only when the dialog contains an element named ID_HELP.
        if( Dlgmgr_common.FindChild( creation_window, "ID_HELP" ) != null )
        {
            creation_window.CommandBindings.Add( new CommandBinding( ApplicationCommands.Help, return_object.execute_help ) );
        }
        return return_object;
    }

    /// <summary>
    /// Returns the monitor's work area, which excludes the taskbar, in device pixels. A zero
    /// monitor handle, or a failed GetMonitorInfo, falls back to the whole virtual screen spanning
    /// all monitors.
    /// </summary>
    internal static Win32.RECT WorkAreaBoundsForMonitor( IntPtr p_hMonitor )
    {
        if( p_hMonitor != IntPtr.Zero )
        {
            Win32.MONITORINFOEX monitorinfo;
            monitorinfo = new Win32.MONITORINFOEX( );
            monitorinfo.Init( );
            bool bSuccess = Win32.GetMonitorInfo( p_hMonitor, ref monitorinfo);
            if( ! bSuccess )
            {
                p_hMonitor = IntPtr.Zero;
            }
            else
            {
                return monitorinfo.WorkArea;
            }
        }

        Win32.RECT workArea = new Win32.RECT();
        {
            workArea.Left = (int) SystemParameters.VirtualScreenLeft;
            workArea.Right = (int) (SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth);
            workArea.Top = (int) SystemParameters.VirtualScreenTop;
            workArea.Bottom = (int) (SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight);
        }
        return workArea;

    }

    /// <summary>
    /// MONITOR_DEFAULTTONEAREST makes the call return the nearest monitor even for a window that is
    /// off every screen.
    /// </summary>
    internal static IntPtr MonitorFromWindow( WindowInteropHelper p_wih )
    {
        const UInt32 MONITOR_DEFAULTTONEAREST = 2;
        IntPtr hMonitor = Win32.MonitorFromWindow( p_wih.Handle, MONITOR_DEFAULTTONEAREST );

        return hMonitor;
    }

    internal static Win32.RECT WorkAreaBoundsForWindow( WindowInteropHelper p_wih )
    {
        IntPtr hMonitor = MonitorFromWindow( p_wih );
        Win32.RECT workArea = WorkAreaBoundsForMonitor( hMonitor );

        return workArea;
    }

    /// <summary>
    /// Scales by the window's DPI transform. Example: at 125% scaling, a 400 by 300 size becomes
    /// 500 by 375 device pixels. PresentationSource.FromVisual is null until the window has a
    /// presentation source, so this needs a window that has been shown.
    /// </summary>
    internal static Point logical_to_device_units( Window p_window, double p_width, double p_height )
    {
        Matrix transformMatrix = PresentationSource.FromVisual( p_window ).CompositionTarget.TransformToDevice;
        return transformMatrix.Transform( new Point( p_width, p_height ) );
    }

    /// <summary>
    /// Inverse of logical_to_device_units. Example: 500 device pixels become 400 logical units at
    /// 125% scaling.
    /// </summary>
    internal static Point device_to_logical_units( Window p_window, double p_width, double p_height )
    {
        Matrix transformMatrix = PresentationSource.FromVisual( p_window ).CompositionTarget.TransformFromDevice;
        return transformMatrix.Transform( new Point( p_width, p_height ) );
    }

    /// <summary>
    /// Positions a shown window using its actual size. CenterOwner centers it on the active window,
    /// clamped to the work area of the window's own monitor. With no active window, or a failed
    /// GetWindowRect, it falls back to centering on that work area, as CenterScreen does. Other
    /// startup locations leave the window where it is.
    /// </summary>
    internal static void center_window( Window p_window )
    {
        WindowInteropHelper wih_new_window = new WindowInteropHelper( p_window );
        Boolean CenterOnScreen = (p_window.WindowStartupLocation == WindowStartupLocation.CenterScreen);
        Boolean CenterOnParent = (p_window.WindowStartupLocation == WindowStartupLocation.CenterOwner);
        if( CenterOnParent )
        {
            Win32.RECT rc_parent;
            rc_parent = new Win32.RECT();
            IntPtr hWndParent = Win32.GetActiveWindow();
            if( hWndParent != IntPtr.Zero )
            {
                bool bFound = Win32.GetWindowRect( hWndParent, out rc_parent );
                if( bFound )
                {
                    // These are coordinates in device pixels
                    Point size_of_window = logical_to_device_units( p_window, p_window.ActualWidth, p_window.ActualHeight );

                    // compute the centered positions
                    double center_x = rc_parent.Left + (rc_parent.Width - size_of_window.X) / 2;
                    double center_y = rc_parent.Top + (rc_parent.Height - size_of_window.Y) / 2;

                    // adjust the centered positions to remain within the monitor work area
                    Win32.RECT work_area = WorkAreaBoundsForWindow( wih_new_window );
                    // Math.Min runs before Math.Max, so a window larger than the work area ends up
                    // at the left or top edge. Example: a parent spanning 100 to 900 with a
                    // 400-wide window gives center_x = 100 + (800 - 400) / 2 = 300.
                    center_x = Math.Min( center_x, work_area.Right - size_of_window.X );
                    center_x = Math.Max( center_x, work_area.Left );
                    center_y = Math.Min( center_y, work_area.Bottom - size_of_window.Y );
                    center_y = Math.Max( center_y, work_area.Top );

                    // the window position is logical
                    Point center_position = device_to_logical_units( p_window, center_x, center_y );
                    p_window.Left = center_position.X;
                    p_window.Top = center_position.Y;
                }
                else
                {
                    CenterOnScreen = true;
                }
            }
            else
                CenterOnScreen = true;
        }
        if( CenterOnScreen )
        {
            Win32.RECT rc_parent;   // Work area on monitor
            rc_parent = WorkAreaBoundsForWindow( wih_new_window );

            // Takes the middle of the work area; center_window_on_x_y then subtracts half the
            // window size.
            double center_x = (rc_parent.Left + rc_parent.Width / 2);
            double center_y = (rc_parent.Top + rc_parent.Height / 2);
            center_window_on_x_y( p_window, center_x, center_y );
        }
    }

    /// <summary>
    /// Example: center (960, 540) and a window of 400 by 300 device pixels give a top-left corner
    /// of (760, 390), which is then converted to logical units.
    /// </summary>
    internal static void center_window_on_x_y( Window p_window, double p_center_x, double p_center_y )
    {
        // Expect p_center_x, p_center_y to be device pixels
        Point size_of_window = logical_to_device_units( p_window, p_window.ActualWidth, p_window.ActualHeight );

        double center_x = p_center_x - size_of_window.X / 2;
        double center_y = p_center_y - size_of_window.Y / 2;

        Point center_position = device_to_logical_units( p_window, center_x, center_y );
        p_window.Left = center_position.X;
        p_window.Top = center_position.Y;
    }

    /// <summary>
    /// Clamps the rectangle into the virtual screen before applying it. The near edge is tested
    /// first, so a rectangle wider than the screen is pinned to the left or top. Example: a screen
    /// starting at 0 with width 1920, x 1800 and width 300 give x 1620.
    /// </summary>
    internal static void place_window( Window p_window, int p_x, int p_y, int p_width, int p_height )
    {
        Win32.RECT workArea = WorkAreaBoundsForMonitor( IntPtr.Zero );
        if( p_x < workArea.Left )
        {
            p_x = workArea.Left;
        }
        else if( p_x + p_width > workArea.Left + workArea.Width )
        {
            p_x = workArea.Left + workArea.Width - p_width;
        }
        if( p_y < workArea.Top )
        {
            p_y = workArea.Top;
        }
        else if( p_y + p_height > workArea.Top + workArea.Height )
        {
            p_y = workArea.Top + workArea.Height - p_height;
        }
        p_window.Left = p_x;
        p_window.Top = p_y;
        p_window.Width = p_width;
        p_window.Height = p_height;
    }

    /// <summary>
    /// Loads a UserControl, applies its title and translations, names it, adds it to the dialog
    /// resource's user control list and wires its events to that dialog. The control gets its own
    /// handle, which add_tab and the tab methods take. On an unknown dialog handle the control is
    /// still built, but false is returned with -1.
    /// </summary>
    public bool create_user_control( string p_control_name, int p_dialog_resource_id, string p_dialog_title, out int p_return_object_id )
    {
        p_return_object_id = -1;
        UserControl creation_ctrl = find_dialog_by_name( p_control_name ) as UserControl;
        if( creation_ctrl == null )
        {
            out_message( "Failure to load dialog " + p_control_name );
            return false;
        }

        // Assure that ForceLogicalToPixel is used. On a monitor with 125% font scaling,
        // WPF tries to use fonts with points intermediate between integers, which are
        // difficult to read.

        TextOptions.SetTextFormattingMode( creation_ctrl, TextFormattingMode.Display );

        fixup_dialog_title( creation_ctrl, p_dialog_title, false );

        if( m_localization_dict != null && m_localization_dict.Count > 0 )
        {
            Dlgmgr_common.iterate_elements( creation_ctrl, localize_element );
        }

        // The control is named after the name it was loaded by, so it can be found under that name
        // later.
        creation_ctrl.Name = p_control_name;

        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource == null )
        {
            return false;
        }
        dialog_resource.m_wpf_usercontrols.Add( creation_ctrl );

        Dlgmgr_common.iterate_elements( creation_ctrl, dialog_resource.wire_events );

        p_return_object_id = new_handle_for_object( creation_ctrl );
        return true;
    }

    /// <summary>
    /// Builds a throwaway instance of the dialog only to test which names exist, so p_dtb_exists
    /// must be at least as long as p_dtb_names. Returns false, leaving the flags untouched, when
    /// the dialog cannot be built.
    /// </summary>
    public bool check_field_names( string p_dialog_name, string[] p_dtb_names, bool[] p_dtb_exists )
    {
        FrameworkElement dialog_element = find_dialog_by_name( p_dialog_name );
        if( dialog_element == null )
        {
            return false;
        }
        for( int index = 0; index < p_dtb_names.Length; index++ )
        {
            if( Dlgmgr_common.FindChild( dialog_element, p_dtb_names[index] ) != null )
            {
                p_dtb_exists[index] = true;
            }
            else
            {
                p_dtb_exists[index] = false;
            }
        }
        return true;
    }

    /// <summary>
    /// Works only for controls that have tag data from find_field. A static tooltip from XAML is
    /// never replaced. Otherwise the first call hooks tooltip_opening_handler and marks the tooltip
    /// as dynamic, and buttons and text boxes also show it while disabled. For a DataGrid the text
    /// is kept in the tag data, where the cell tooltip handler reads it.
    /// </summary>
    public bool set_tooltip( int p_dlg_control_id, string p_tooltip_string )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null )
        {
            Dlgmgr_tag_data extension = element.Tag as Dlgmgr_tag_data;
            if( extension != null )
            {
                if( element.ToolTip != null && ! extension.m_dynamic_tooltip )
                {
                    return true;    //  Don't overwrite existing tooltip
                }
                if( ! extension.m_dynamic_tooltip )
                {
                    element.ToolTipOpening += tooltip_opening_handler;
                    extension.m_dynamic_tooltip = true;
                    if( element is ButtonBase || element is TextBoxBase )
                    {
                        element.SetValue( ToolTipService.ShowOnDisabledProperty, true );
                    }
                }
                if( element is DataGrid )
                {
                    ( element.Tag as Datagrid_tag_data ).m_saved_tooltip = p_tooltip_string;
                }
                else
                {
                    element.ToolTip = p_tooltip_string;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Raises WPF_TOOLTIP with the control's user data and expects the event handler to call
    /// set_tooltip before returning. Opening continues only when ToolTip is then a non-empty
    /// string. A control without tag data never shows a tooltip.
    /// </summary>
    private void tooltip_opening_handler( object sender, ToolTipEventArgs e )
    {
        FrameworkElement element = sender as FrameworkElement;
        if( element == null )
        {
            return;
        }
        Dlgmgr_tag_data extension = element.Tag as Dlgmgr_tag_data;
        if( extension != null )
        {
            Wpf_dialog_resource dialog_resource = extension.m_wpf_dlg_resource;
            if( dialog_resource.m_event_callback != null )
            {
                dialog_resource.m_event_callback( dialog_resource.m_event_callback_ctx, Wpf_events.WPF_TOOLTIP, extension.m_user_data, 0, 0 );
                string tooltip_string = element.ToolTip as string;
                if( tooltip_string != null && tooltip_string != "" )
                {
                    return;
                }
            }
        }
        e.Handled = true;           //  Prevents the tooltip from opening
    }

    /// <summary>
    /// Runs for a cell's TextBlock, and the row comes from its DataContext. After raising
    /// WPF_TOOLTIP with the row's index, it shows the text saved by set_tooltip, or the cell's own
    /// text when none was saved, as a new left-aligned TextBlock.
    /// </summary>
    private void datagrid_tooltip_opening_handler( object sender, ToolTipEventArgs e, DataGrid p_datagrid )
    {
        TextBlock element = sender as TextBlock;
        if( element != null && p_datagrid != null )
        {
            Datagrid_tag_data extension = p_datagrid.Tag as Datagrid_tag_data;
            Data_grid_row data_row = element.DataContext as Data_grid_row;
            if( extension != null && data_row != null )
            {
                Wpf_dialog_resource dialog_resource = extension.m_wpf_dlg_resource;
                if( dialog_resource != null && dialog_resource.m_event_callback != null )
                {
                    dialog_resource.m_event_callback( dialog_resource.m_event_callback_ctx,
                                                      Wpf_events.WPF_TOOLTIP, extension.m_user_data,
                                                      data_row.m_dlgmgr_index, 0 );
                    // m_saved_tooltip persists between openings, so a tooltip set for one row
                    // stays until it is replaced.
                    string tooltip_string = extension.m_saved_tooltip;
                    if( string.IsNullOrEmpty( tooltip_string ) )
                    {
                        tooltip_string = element.Text;
                    }
                    TextBlock tip = new TextBlock();
                    tip.Text = tooltip_string;

                    tip.TextAlignment  = TextAlignment.Left;

                    element.ToolTip    = tip;

                    return;                         //  Continue opening tooltip
                }
            }
        }
        e.Handled = true;           //  Prevents the tooltip from opening
    }

    /// <summary>
    /// Looks up a named element of a dialog by handle. For a dialog with a window, a positive
    /// p_tab_item_id searches only that tab page. Otherwise the whole window is searched, and with
    /// 0 the selected tab is searched next if the window has no match. Any exception yields null.
    /// For a retargeted dialog the name goes through the control map.
    /// </summary>
    private FrameworkElement find_control_by_name( int p_dialog_resource_id, string p_field_name, int p_tab_item_id )
    {
        Wpf_dialog_resource control_resource = get_object_for_handle( p_dialog_resource_id )
                                                    as Wpf_dialog_resource;

        FrameworkElement result = null;
        if( control_resource != null && control_resource.m_wpf_window != null )
        {
            try
            {
                // One control having the same name in two tabs invites trouble. Searching
                // turns up the first control with a given name.

                if( p_tab_item_id > 0 )
                {
                    UserControl tab_page = get_object_for_handle( p_tab_item_id ) as UserControl;
                    if( tab_page != null )
                    {
                        result = Dlgmgr_common.FindChild( tab_page, p_field_name );
                    }
                }
                else
                {
                    result = Dlgmgr_common.FindChild( control_resource.m_wpf_window, p_field_name );
                    if( p_tab_item_id == 0 && result == null && control_resource.m_tab_control != null )
                    {
                        // Only the selected tab is tried, so a control on an unselected page is
                        // found only by passing that page's handle.
                        int tab_index = control_resource.m_tab_control.SelectedIndex;
                        if( tab_index >= 0 && tab_index < control_resource.m_tab_control.Items.Count )
                        {
                            TabItem tab_to_search = control_resource.m_tab_control.Items[tab_index] as TabItem;
                            if( tab_to_search != null )
                            {
                                result = Dlgmgr_common.FindChild( tab_to_search, p_field_name );
                            }
                        }
                    }
                }
            }
            catch
            {
                result = null;
            }
        }
        else if( control_resource != null && control_resource.m_retarget_control != null )
        {
            object retarget_object = null;
            if( control_resource.m_retarget_name_map != null )
            {
                control_resource.m_retarget_name_map.TryGetValue( p_field_name, out retarget_object );
                result = retarget_object as FrameworkElement;
            }
            // A name missing from the map, or mapped to an element that was not found, is searched
            // for in the target page's content only when all target controls are in use.
            if( retarget_object == null && control_resource.m_use_all_retarget_controls )
            {
                FrameworkElement mapped_from = control_resource.m_retarget_control.Content as FrameworkElement;
                if( mapped_from != null )
                {
                    result = Dlgmgr_common.FindChild( mapped_from, p_field_name );
                }
            }
        }
        return result;
    }

    public int find_field( int p_dialog_resource_id, string p_field_name, int p_tab_item_id )
    {
        //  The field might not exist, in which case return zero
        //  tab_item_id can be:
        //  -1 (not defined)
        //  0 (all tabs)
        //  or a found (nonzero) object handle

        Wpf_dialog_resource dialog_resource = get_object_for_handle( p_dialog_resource_id )
                                              as Wpf_dialog_resource;

        FrameworkElement matching_child = find_control_by_name( p_dialog_resource_id, p_field_name, p_tab_item_id );

        // A control's handle is created on the first lookup and stored in its tag data, so later
        // lookups return the same number. Example: the first find_field for ID_OK allocates a new
        // handle, and later calls read it back from m_control_id.
        int control_id = 0;
        if( matching_child != null )
        {
            // A null Tag marks a control that is not yet registered, which is why
            // fixup_dialog_title clears Tag on dialogs.
            if( matching_child.Tag == null )
            {
                Dlgmgr_tag_data w_tag_data = create_tag_data( matching_child ) as Dlgmgr_tag_data;
                w_tag_data.m_wpf_dlg_resource = dialog_resource;
                control_id = new_handle_for_object( matching_child );
                w_tag_data.m_control_id = control_id;
            }
            else
            {
                Dlgmgr_tag_data w_tag_data = (Dlgmgr_tag_data) matching_child.Tag;
                control_id = w_tag_data.m_control_id;
            }
        }
        return control_id;
    }

    /// <summary>
    /// Attaches the per-control record that most handle-based methods read from Tag:
    /// Datagrid_tag_data for grids, Canvas_tag_data for canvases (which remembers the starting
    /// cursor), and the base type otherwise. Any previous Tag is overwritten.
    /// </summary>
    public object create_tag_data( FrameworkElement p_dlg_control )
    {
        Dlgmgr_tag_data tag_data;
        if( p_dlg_control is DataGrid )
        {
            tag_data = new Datagrid_tag_data();
        }
        else if( p_dlg_control is Canvas )
        {
            Canvas_tag_data canvas_tag_data = new Canvas_tag_data();
            canvas_tag_data.m_default_cursor = p_dlg_control.Cursor;
            canvas_tag_data.m_current_cursor = canvas_tag_data.m_default_cursor;
            tag_data = canvas_tag_data;
        }
        else
        {
            tag_data = new Dlgmgr_tag_data();
        }

        tag_data.m_user_data = IntPtr.Zero;
        tag_data.m_ignore_selection_changes = false;
        tag_data.m_dynamic_tooltip = false;
        tag_data.m_in_combobox_selection = false;
        p_dlg_control.Tag = tag_data;
        return tag_data;
    }

    /// <summary>
    /// Shows a UserControl in its own window without blocking; instead, the owner window is
    /// disabled. That owner comes from find_good_owner_hwnd, or is the application main window. The
    /// window is created on first use with the closing handler attached, and is kept for reuse
    /// because native_dialog_Closing only hides it. Tag carries the close handler for that handler
    /// to read.
    /// </summary>
    public void show_as_native_dialog( UserControl p_user_control,
                                       Style p_window_style,
                                       Native_dialog_close_callback p_close_handler )
    {
        // A control that has been shown before is still parented to its window, so that window and
        // its Closing hook are reused.
        Window native_dialog = p_user_control.Parent as Window;
        if( native_dialog == null )
        {
            native_dialog = new Window();
            if( p_window_style != null )
            {
                native_dialog.Style = p_window_style;
            }
            native_dialog.Closing += native_dialog_Closing;
            native_dialog.Background = SystemColors.ControlBrush;
            native_dialog.SizeToContent = SizeToContent.WidthAndHeight;
            native_dialog.ResizeMode = ResizeMode.NoResize;
            native_dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            native_dialog.ShowInTaskbar = false;
            if( p_user_control.Tag is string )
            {
                native_dialog.Title = (string) p_user_control.Tag;
            }
            native_dialog.Uid = p_user_control.Uid;
            native_dialog.Content = p_user_control;
        }
        native_dialog.Tag = p_close_handler;

        WindowInteropHelper wih_new_dialog = new WindowInteropHelper( native_dialog );

        // The owner stays zero when there is neither an active owner nor a main window with a
        // handle.
        IntPtr owner_hwnd = find_good_owner_hwnd();
        if( owner_hwnd == IntPtr.Zero )
        {
            WindowInteropHelper wih_main_window = new WindowInteropHelper( Application.Current.MainWindow );
            if( wih_main_window.Handle != IntPtr.Zero )
            {
                owner_hwnd = wih_main_window.Handle;
            }
        }

        //  Set the owner window and disable it while the dialog is shown.
        wih_new_dialog.Owner = owner_hwnd;
        Win32.EnableWindow( owner_hwnd, false);

        native_dialog.Show();
    }

    /// <summary>
    /// Every close is cancelled and turned into a hide, so the window survives for the next show.
    /// The owner is re-enabled and activated before hiding, so focus returns to it. Then the
    /// handler taken from Tag runs; Tag is cleared first, so the handler is used only once.
    /// </summary>
    private void native_dialog_Closing( object sender, CancelEventArgs e )
    {
        e.Cancel = true;               //  Everything is done in the callback
        Window native_dialog = sender as Window;
        if( native_dialog != null )
        {
            Native_dialog_close_callback close_handler
                = native_dialog.Tag as Native_dialog_close_callback;
            native_dialog.Tag = null;

            WindowInteropHelper wih_new_dialog = new WindowInteropHelper( native_dialog );
            IntPtr owner_hwnd = wih_new_dialog.Owner;
            Win32.EnableWindow( owner_hwnd, true );
            Win32.SetActiveWindow( owner_hwnd );
            native_dialog.Hide();
            if( close_handler != null )
            {
                close_handler();
            }
        }
    }

    public void set_native_dialog_title( UserControl p_user_control, string p_title )
    {
        Window native_dialog = p_user_control.Parent as Window;
        if( native_dialog == null )
        {
            p_user_control.Tag = p_title;       //  Passed to the window title when it is created
        }
        else
        {
            native_dialog.Title = p_title;
        }
    }

    /// <summary>
    /// Clears Tag before Close, so native_dialog_Closing hides the window and re-enables the owner
    /// without calling the close handler.
    /// </summary>
    public void set_native_dialog_result( UserControl p_user_control, bool? p_result )
    {
        Window native_dialog = p_user_control.Parent as Window;
        if( native_dialog != null )
        {
            native_dialog.Tag = null;
            native_dialog.Close();
        }
    }

    /// <summary>
    /// Same effect as set_native_dialog_result: the window is hidden rather than destroyed, and the
    /// close handler is skipped.
    /// </summary>
    public void close_native_dialog( UserControl p_user_control )
    {
        Window native_dialog = p_user_control.Parent as Window;
        if( native_dialog != null )
        {
            native_dialog.Tag = null;
            native_dialog.Close();
        }
    }

    /// <summary>
    /// Stores the caller's value in the tag data. get_user_data returns it, and events such as
    /// WPF_TOOLTIP pass it back. Controls without tag data ignore the value, and the call still
    /// returns true.
    /// </summary>
    public bool set_user_data( int p_dlg_control_id, int p_value )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null )
        {
            Dlgmgr_tag_data extension = element.Tag as Dlgmgr_tag_data;
            if( extension != null )
            {
                extension.m_user_data = (IntPtr) p_value;
            }
        }
        return true;
    }

    public bool get_navigation_uri( int p_dialog_resource_id, out string p_uri )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_navigation_uri != null )
        {
            p_uri = dialog_resource.m_navigation_uri;
            return true;
        }
        p_uri = null;
        return false;
    }

    public bool set_cancel_navigation( int p_dialog_resource_id, bool p_value )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            dialog_resource.m_navigation_need_cancel = p_value;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads through element_text. An unknown handle, or a control without text, yields an empty
    /// string and false, because get_element_text treats a null element as having no text.
    /// </summary>
    public bool get_text_value( int p_dlg_control_id, out string p_contents )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        string contents = null;
        bool result = element_text( dlg_control, ref contents );
        if( contents == null )
        {
            p_contents = "";
            return result;
        }
        p_contents = contents;
        return result;
    }

    /// <summary>
    /// Returns 1 for checked, 2 for the indeterminate state of a three-state toggle, and 0 for
    /// unchecked, for unknown handles and for other controls. A menu item counts as checked only if
    /// it is checkable.
    /// </summary>
    public int get_button_value( int p_dlg_control_id )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( dlg_control != null )
        {
            if( dlg_control is ToggleButton )
            {
                bool? toggle_state = ((ToggleButton) dlg_control).IsChecked;
                if( toggle_state == null )
                {
                    return 2;
                }
                else if( toggle_state == true )
                {
                    return 1;
                }
            }
            else if( dlg_control is MenuItem )
            {
                MenuItem item = (MenuItem) dlg_control;
                if( item.IsCheckable && item.IsChecked )
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    public int get_expander_value( int p_dlg_control_id )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( dlg_control != null && ( dlg_control is Expander ) )
        {
            if( ((Expander) dlg_control).IsExpanded )
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Cast back to int; 0 when the control has no tag data.
    /// </summary>
    public int get_user_data( int p_dlg_control_id )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        int long_return = 0;
        if( element != null )
        {
            Dlgmgr_tag_data extension = element.Tag as Dlgmgr_tag_data;
            if( extension != null )
            {
                long_return = (int) extension.m_user_data;
            }
        }
        return long_return;
    }

    /// <summary>
    /// Flag layout used by get_ok: the low nibble selects the buttons and the high nibble the icon.
    /// The status members are the values get_ok returns, and they share numbers with the button
    /// members.
    /// </summary>
    private enum Get_ok_codes
    {
        k_ask_okcancel = 0,
        k_ask_ok = 1,
        k_ask_abortretryignore = 2,
        k_ask_yesnocancel = 3,
        k_ask_yesno = 4,
        k_ask_retrycancel = 5,
        k_ask_okcancel_def_cancel = 6,
        k_ask_icon_question = 0x10,
        k_ask_icon_information = 0x20,
        k_ask_icon_warning = 0X30,
        k_ask_icon_error = 0x40,
        k_ask_status_cancel = 0,
        k_ask_status_ok = 1,
        k_ask_status_no = 2,
        k_ask_status_yes = 3,
        k_ask_status_abort = 4,
        k_ask_status_retry = 5,
        k_ask_status_ignore = 6,
    };

    /// <summary>
    /// Bit 0 of p_flags first restores the foreground that set_foreground_color saved, for a
    /// TextBlock or TextBox only. Null text is written as an empty string. Returns false for
    /// unknown handles and for elements without settable text.
    /// </summary>
    public bool set_text( int p_dlg_control_id, string p_text, int p_flags )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element == null )
        {
            return false;
        }
        if( (p_flags & 1) != 0 )
        {
            //  Restore the original color saved when an error color was set.
            Dlgmgr_tag_data extension = element.Tag as Dlgmgr_tag_data;
            if( extension != null && extension.m_original_foreground != null )
            {
                TextBlock tb = element as TextBlock;
                if( tb != null )
                {
                    tb.Foreground = extension.m_original_foreground;
                }
                else
                {
                    TextBox tbox = element as TextBox;
                    if( tbox != null )
                    {
                        tbox.Foreground = extension.m_original_foreground;
                    }
                }
            }
        }

        bool result;
        if( p_text == null )
        {
            result = set_element_text( element, "" );
        }
        else
        {
            result = set_element_text( element, p_text );
        }
        return result;
    }

    /// <summary>
    /// Value 1 checks, 2 sets the indeterminate state of a three-state toggle, and anything else
    /// unchecks. With p_other_dlg_control_id the two controls are set as opposites: value 1 checks
    /// the other control and unchecks this one, and any other value does the reverse. Menu items
    /// change only when they are checkable.
    /// </summary>
    public bool set_button_value( int p_dlg_control_id, int p_other_dlg_control_id, int p_button_value )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( dlg_control != null )
        {
            if( dlg_control is ToggleButton )
            {
                ToggleButton toggle_control = (ToggleButton) dlg_control;
                if( p_other_dlg_control_id != 0 )
                {
                    //  Set the other radio button in a group - this one gets the logical reverse of p_button_value
                    FrameworkElement other_dlg_control = (FrameworkElement )get_object_for_handle( p_other_dlg_control_id );
                    if( other_dlg_control != null && ( other_dlg_control is ToggleButton ) )
                    {
                        ((ToggleButton) other_dlg_control).IsChecked = ( p_button_value == 1 );
                    }
                    toggle_control.IsChecked = ( p_button_value != 1 );
                }
                else if( p_button_value == 2 && toggle_control.IsThreeState )
                {
                    toggle_control.IsChecked = null;
                }
                else if( p_button_value == 1 )
                {
                    toggle_control.IsChecked = true;
                }
                else
                {
                    toggle_control.IsChecked = false;
                }
            }
            else if( dlg_control is MenuItem )
            {
                MenuItem item = (MenuItem) dlg_control;
                if( item.IsCheckable )
                {
                    item.IsChecked = ( p_button_value == 1 );
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Value 1 expands and any other value collapses; other control types are ignored.
    /// </summary>
    public bool set_expander_value( int p_dlg_control_id, int p_expander_value )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( dlg_control != null && ( dlg_control is Expander ) )
        {
            ((Expander) dlg_control).IsExpanded = ( p_expander_value == 1 );
        }
        return true;
    }

    /// <summary>
    /// Installs a ContextMenu stored as a resource under the given key. When the dialog has a tab
    /// control, the key is looked up only in the selected tab page's resources. Otherwise it is
    /// looked up in the window's resources, or in the target page's resources for a retargeted
    /// dialog. Nothing changes when the key is missing or the menu is already installed.
    /// </summary>
    public void set_control_context_menu( int p_dlg_control_id, string p_ctx_menu_name )
    {
        FrameworkElement dlg_control = get_object_for_handle( p_dlg_control_id ) as FrameworkElement;
        if( dlg_control != null )
        {
            Dlgmgr_tag_data extension = dlg_control.Tag as Dlgmgr_tag_data;
            if( extension != null )
            {
                Wpf_dialog_resource dialog_resource = extension.m_wpf_dlg_resource;

                // Some Wpf dialogs have a TabControl in a window, so context menus can be
                // associated with the window Resources or with the selected tab page.
                // If we find a TabControl, we'll use it, otherwise the window.

                ResourceDictionary dialog_resources = null;

                if( dialog_resource.m_tab_control != null )
                {
                    TabControl tab_control = dialog_resource.m_tab_control;
                    int selected_tab_index = tab_control.SelectedIndex;
                    if( selected_tab_index >= 0 && selected_tab_index < tab_control.Items.Count )
                    {
                        TabItem tab_item = tab_control.Items[ selected_tab_index ] as TabItem;
                        if( tab_item != null )
                        {
                            UserControl tab_page = tab_item.Content as UserControl;
                            if( tab_page != null )
                            {
                                dialog_resources = tab_page.Resources;
                            }
                        }
                    }
                }
                else
                {
                    if( dialog_resource.m_wpf_window != null )
                    {
                        dialog_resources = dialog_resource.m_wpf_window.Resources;
                    }
                    else if( dialog_resource.m_retarget_control != null )
                    {
                        dialog_resources = dialog_resource.m_retarget_control.Resources;
                    }
                }
                if( dialog_resources != null )
                {
                    ContextMenu context_menu = null;
                    if( dialog_resources.Contains( p_ctx_menu_name ) )
                    {
                        context_menu = dialog_resources[ p_ctx_menu_name ] as ContextMenu;
                    }
                    if( context_menu != null && dlg_control.ContextMenu != context_menu )
                    {
                        dialog_resource.wire_context_menu( dlg_control, context_menu, false );
                        // Removing before adding keeps the handler attached exactly once, however
                        // often the menu is set.
                        dlg_control.ContextMenuOpening -= dialog_resource.context_menu_opening;
                        dlg_control.ContextMenuOpening += dialog_resource.context_menu_opening;
                        dlg_control.ContextMenu = context_menu;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Brings a control's context menu up to date. An unwired private menu is wired. A menu from
    /// resources is swapped for the named one, or removed when no name is given. A control without
    /// a menu gets the named one. Then bit i of p_ctx_menu_disables disables item i, and bit i of
    /// p_ctx_menu_check_marks checks it.
    /// </summary>
    public void set_ctx_menu_info( int p_dlg_control_id, string p_ctx_menu_name, int p_ctx_menu_disables, int p_ctx_menu_check_marks )
    {
        FrameworkElement dlg_control = get_object_for_handle( p_dlg_control_id ) as FrameworkElement;
        if( dlg_control != null )
        {
            Dlgmgr_tag_data extension = dlg_control.Tag as Dlgmgr_tag_data;
            if( extension != null )
            {
                Wpf_dialog_resource dialog_resource = extension.m_wpf_dlg_resource;

                ContextMenu menu = dlg_control.ContextMenu;
                if( menu != null )
                {
                    Context_menu_state menu_state = get_ctx_menu_state( menu );
                    if( menu_state == Context_menu_state.k_undefined )
                    {
                        dialog_resource.wire_context_menu( dlg_control, menu, true );
                    }
                    else if( menu_state == Context_menu_state.k_is_from_resource )
                    {
                        if( string.IsNullOrEmpty( p_ctx_menu_name ) )
                        {
                            dlg_control.ContextMenu = null;
                            return;
                        }
                        set_control_context_menu( p_dlg_control_id, p_ctx_menu_name );
                        menu = dlg_control.ContextMenu;
                    }
                }
                else
                {
                    if( string.IsNullOrEmpty( p_ctx_menu_name ) )
                    {
                        return;
                    }
                    set_control_context_menu( p_dlg_control_id, p_ctx_menu_name );
                    menu = dlg_control.ContextMenu;
                }
                if( menu != null )
                {
                    for( int menu_index = 0; menu_index < menu.Items.Count; menu_index++ )
                    {
                        // Indexes count every entry, so a separator still uses up a bit. Example:
                        // disables 5 (binary 101) disables items 0 and 2 and enables the rest.
                        MenuItem menu_item = menu.Items[ menu_index ] as MenuItem;
                        if( menu_item != null )
                        {
                            if( ( p_ctx_menu_disables & ( 1 << menu_index ) ) != 0 )
                            {
                                menu_item.IsEnabled = false;
                            }
                            else
                            {
                                menu_item.IsEnabled = true;
                            }
                            if( ( p_ctx_menu_check_marks & ( 1 << menu_index ) ) != 0 )
                            {
                                menu_item.IsChecked = true;
                            }
                            else
                            {
                                menu_item.IsChecked = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For a dialog with a window this is the real WPF visibility. For a retargeted dialog it is
    /// the flag that show_dialog and hide_dialog maintain.
    /// </summary>
    public bool is_visible( int p_dialog_resource_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            if( dialog_resource.m_wpf_window != null )
            {
                return dialog_resource.m_wpf_window.IsVisible;
            }
            if( dialog_resource.m_keep_visible )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns zero when no window of the calling thread is active, so callers must be ready for a
    /// zero owner.
    /// </summary>
    private IntPtr find_good_owner_hwnd()
    {
        IntPtr owner_hwnd = Win32.GetActiveWindow();

        //  If the active window is a popup (e.g. a MessageBox), use its owner instead.
        long WS_POPUP  = 0x80000000L;
        const uint GW_OWNER = 4;
        // WS_POPUP is the top bit of the window style. GW_OWNER asks for the owner window, which
        // is zero for an unowned popup.
        if( owner_hwnd != IntPtr.Zero && ( Win32.GetWindowLong( owner_hwnd, Win32.GWL_STYLE) & WS_POPUP ) != 0 )
        {
            IntPtr prev_hwnd = Win32.GetWindow( owner_hwnd, GW_OWNER ) ;
            owner_hwnd = prev_hwnd;
        }
        return owner_hwnd;
    }

    //  Bit 1 of p_show_flags (no activate) shows the dialog without disabling its owner.
    public bool show_dialog( int p_dialog_resource_id, int p_show_flags )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            // Shows the window after pointing its owner at the current good owner and, unless bit
            // 0 is set, disabling that owner. This makes the dialog behave modally while the
            // caller keeps running. The old owner and the disabled window are saved in the
            // resource for hide_dialog to undo.
            if( dialog_resource.m_wpf_window != null )
            {
                WindowInteropHelper wih_new_dialog = new WindowInteropHelper( dialog_resource.m_wpf_window );
                IntPtr owner_hwnd = find_good_owner_hwnd();

                //  The first dialog shown keeps the owner it was created with.
                if( m_fix_last_active_window_for_first_dialog )
                {
                    // For the first dialog shown, the owner chosen at creation is used instead.
                    // The flag is then cleared, so this happens only once per instance.
                    owner_hwnd = wih_new_dialog.Owner;
                    m_fix_last_active_window_for_first_dialog = false;
                }

                dialog_resource.m_previous_owner = wih_new_dialog.Owner;
                wih_new_dialog.Owner = owner_hwnd;

                if( ( p_show_flags & 1 ) == 0 )
                {
                    //  The owner is re-enabled when the dialog is hidden
                    Win32.EnableWindow( owner_hwnd, false );
                    dialog_resource.m_last_active_window = owner_hwnd;
                }
                dialog_resource.m_keep_visible = true;
                dialog_resource.m_wpf_window.Show();
            }
            else if( dialog_resource.m_retarget_control != null )
            {
                dialog_resource.m_keep_visible = true;
            }
        }
        return true;
    }

    /// <summary>
    /// Undoes show_dialog in reverse order: it re-enables and activates the disabled owner,
    /// restores the previous owner, then hides the window. Hiding any dialog with a window also
    /// empties the shared image cache, so named memory images are rebuilt the next time they are
    /// used.
    /// </summary>
    public void hide_dialog( int p_dialog_resource_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            if( dialog_resource.m_wpf_window != null )
            {
                if( dialog_resource.m_last_active_window != IntPtr.Zero )
                {
                    Win32.EnableWindow( dialog_resource.m_last_active_window, true );
                    Win32.SetActiveWindow( dialog_resource.m_last_active_window );
                    dialog_resource.m_last_active_window = IntPtr.Zero;
                }

                if( dialog_resource.m_previous_owner != IntPtr.Zero )
                {
                    WindowInteropHelper wih_new_dialog = new WindowInteropHelper( dialog_resource.m_wpf_window );
                    wih_new_dialog.Owner = dialog_resource.m_previous_owner;
                    dialog_resource.m_previous_owner = IntPtr.Zero;
                }
                dialog_resource.m_keep_visible = false;
                dialog_resource.m_wpf_window.Hide();

                m_bitmap_cache.Clear();
                return;
            }
            else if( dialog_resource.m_retarget_control != null )
            {
                dialog_resource.m_keep_visible = false;
            }
        }
    }

    public bool is_control_enabled( int p_dlg_control_id )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        return element != null && element.IsEnabled;
    }

    /// <summary>
    /// Enables or disables a control and, for content controls that have resources, swaps its
    /// graphic. The first call stores the image, shape or SVG image currently shown as ENABLED, so
    /// it must run while the enabled graphic is displayed. Disabling then shows the DISABLED
    /// resource, if one exists. Inside a StackPanel the graphic is replaced at the same child
    /// index, so layout order is kept.
    /// </summary>
    public bool enable_control( int p_dlg_control_id, int p_sensitive )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null )
        {
            //  Buttons can carry "ENABLED" and "DISABLED" images in their resources.
            ContentControl content_control = element as ContentControl;
            if( content_control != null && content_control.Resources.Count > 0 )
            {
                Image old_image = null;
                SVGImage.SVG.SVGImage svg_image = null;
                Shape old_shape = null;

                int matching_child_index = -1;
                StackPanel stack_panel = content_control.Content as StackPanel;
                if( stack_panel != null )
                {
                    // Search order in a StackPanel is Image, then Shape, then SVG image. Only the
                    // first element of the first kind found is swapped.
                    old_image = stack_panel.Children.OfType<Image>().FirstOrDefault();
                    if( old_image != null )
                    {
                        matching_child_index = stack_panel.Children.IndexOf( old_image );
                    }
                    else
                    {
                        old_shape = stack_panel.Children.OfType<Shape>().FirstOrDefault();
                        if( old_shape != null )
                        {
                            matching_child_index = stack_panel.Children.IndexOf( old_shape );
                        }
                        else
                        {
                            svg_image = stack_panel.Children.OfType<SVGImage.SVG.SVGImage>().FirstOrDefault();
                            if( svg_image != null )
                            {
                                matching_child_index = stack_panel.Children.IndexOf( svg_image );
                            }
                        }
                    }
                }
                // Without a match in a panel, the control's own content is tried as each kind, in
                // the same order.
                if( old_image == null && old_shape == null && svg_image == null )
                {
                    old_image = content_control.Content as Image;
                }
                if( old_image == null && old_shape == null && svg_image == null )
                {
                    old_shape = content_control.Content as Shape;
                }
                if( old_image == null && old_shape == null && svg_image == null )
                {
                    svg_image = content_control.Content as SVGImage.SVG.SVGImage;
                }

                if( old_image != null )
                {
                    if( ! content_control.Resources.Contains( "ENABLED" ) )
                    {
                        content_control.Resources[ "ENABLED" ] = old_image;
                    }
                    if( p_sensitive != 0 )
                    {
                        old_image = content_control.Resources[ "ENABLED" ] as Image;
                    }
                    else if( content_control.Resources.Contains( "DISABLED" ) )
                    {
                        old_image = content_control.Resources[ "DISABLED" ] as Image;
                    }
                    if( old_image != null )
                    {
                        if( stack_panel != null )
                        {
                            if( matching_child_index >= 0 )
                            {
                                stack_panel.Children.RemoveAt( matching_child_index );
                                stack_panel.Children.Insert( matching_child_index, old_image );
                            }
                        }
                        else
                        {
                            content_control.Content = old_image;
                        }
                    }
                }
                if( old_shape != null )
                {
                    if( ! content_control.Resources.Contains( "ENABLED" ) )
                    {
                        content_control.Resources[ "ENABLED" ] = old_shape;
                    }
                    if( p_sensitive != 0 )
                    {
                        old_shape = content_control.Resources[ "ENABLED" ] as Shape;
                    }
                    else if( content_control.Resources.Contains( "DISABLED" ) )
                    {
                        // A disabled shape is stored wrapped in a ContentControl, and its content
                        // is taken from there. Images and SVG images are stored directly.
                        old_shape = ( content_control.Resources[ "DISABLED" ] as ContentControl ).Content as Shape;
                    }
                    if( old_shape != null )
                    {
                        if( stack_panel != null )
                        {
                            if( matching_child_index >= 0 )
                            {
                                stack_panel.Children.RemoveAt( matching_child_index );
                                stack_panel.Children.Insert( matching_child_index, old_shape );
                            }
                        }
                        else
                        {
                            content_control.Content = old_shape;
                        }
                    }
                }
                if( svg_image != null )
                {
                    if( !content_control.Resources.Contains( "ENABLED" ) )
                    {
                        content_control.Resources[ "ENABLED" ] = svg_image;
                    }
                    if( p_sensitive != 0 )
                    {
                        svg_image = content_control.Resources[ "ENABLED" ] as SVGImage.SVG.SVGImage;
                    }
                    else if( content_control.Resources.Contains( "DISABLED" ) )
                    {
                        svg_image = content_control.Resources[ "DISABLED" ] as SVGImage.SVG.SVGImage;
                    }
                    if( svg_image != null )
                    {
                        if( stack_panel != null )
                        {
                            if( matching_child_index >= 0 )
                            {
                                stack_panel.Children.RemoveAt( matching_child_index );
                                stack_panel.Children.Insert( matching_child_index, svg_image );
                            }
                        }
                        else
                        {
                            content_control.Content = svg_image;
                        }
                    }
                }
            }
            // IsEnabled is always set, including for controls that have no graphic to swap.
            element.IsEnabled = ( p_sensitive != 0 );
        }
        return true;
    }

    public bool is_control_visible( int p_dlg_control_id )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        return element != null && element.Visibility == Visibility.Visible;
    }

    /// <summary>
    /// Showing sets Visible. Hiding always collapses menu items. Other elements collapse only when
    /// their resources contain collapse_if_hidden with the string true; otherwise they become
    /// Hidden and keep their layout space.
    /// </summary>
    public bool show_control( int p_dlg_control_id, int p_show )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null )
        {
            if( p_show != 0 )
            {
                element.Visibility = Visibility.Visible;
            }
            else
            {
                if( element is MenuItem )
                {
                    element.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // The resource indexer yields null for a missing key, which counts as not
                    // collapsing.
                    string collapse_string = element.Resources[ "collapse_if_hidden" ] as String;
                    if( collapse_string == null || collapse_string != "true" )
                    {
                        element.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        element.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
        return true;
    }

    // Lets callers dispatch work to the thread that owns the dialog.

    public void dispatch_on_thread( int p_dialog_resource_id,
                                    Dispatch_on_thread p_delegate,
                                    IntPtr p_routine,
                                    IntPtr p_callback_ctx,
                                    IntPtr p_parameter,
                                    bool p_wait_for_completion )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource == null )
        {
            return;
        }

        // When the resource has no window, the dispatcher of its retarget control is used instead.
        FrameworkElement dispatch_element = dialog_resource.m_wpf_window;
        if( dispatch_element == null )
        {
            dispatch_element = dialog_resource.m_retarget_control;
        }
        // Invoke blocks until the delegate has run on that thread; BeginInvoke queues it and
        // returns at once.
        if( p_wait_for_completion )
        {
            dispatch_element.Dispatcher.Invoke( p_delegate, new object[] { p_routine, p_callback_ctx, p_parameter } );
        }
        else
        {
            dispatch_element.Dispatcher.BeginInvoke( p_delegate, new object[] { p_routine, p_callback_ctx, p_parameter } );
        }
    }

    /// <summary>
    /// Marshals to the control's thread when needed. From another thread the change is queued with
    /// BeginInvoke, so it has not happened yet when this method returns.
    /// </summary>
    public void set_field_bold_font( int p_dlg_control_id, int p_font_height )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( dlg_control != null )
        {
            if( dlg_control.Dispatcher.Thread != Thread.CurrentThread )
            {
                dlg_control.Dispatcher.BeginInvoke(
                    new Set_field_bold_font_delegate( set_field_bold_font ),
                    dlg_control, p_font_height );
            }
            else
            {
                set_field_bold_font( dlg_control, p_font_height );
            }
        }
    }

    /// <summary>
    /// Applies bold and a size derived from Constants.FONT_HEIGHT_FACTOR to a Control or a
    /// TextBlock; other elements are left alone. Must run on the control's own thread.
    /// </summary>
    public void set_field_bold_font( FrameworkElement p_dlg_control, int p_font_height )
    {
        // The height in the parameter is given in pixels; WPF font sizes are in
        // device independent units, so the height is scaled.

        double desired_point_size = p_font_height * Constants.FONT_HEIGHT_FACTOR;
        Control control = p_dlg_control as Control;
        if( control != null )
        {
            control.FontWeight = FontWeights.Bold;
            control.FontSize = desired_point_size;
        }
        else
        {
            TextBlock block = p_dlg_control as TextBlock;
            if( block != null )
            {
                block.FontWeight = FontWeights.Bold;
                block.FontSize = desired_point_size;
            }
        }
    }

    /// <summary>
    /// Greys out or restores the Close item of the window's system menu, which also governs the
    /// title-bar close button. SetWindowPos with SWP_FRAMECHANGED, and no move, size or z-order
    /// change, forces the frame to redraw so the change shows at once. Needs a window that already
    /// has a handle.
    /// </summary>
    public void set_cancel_dlg_enabled( int p_dialog_resource_id, bool p_enabled )
    {
        const uint MF_DISABLED = 2;
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            WindowInteropHelper wih_new_dialog = new WindowInteropHelper( dialog_resource.m_wpf_window );
            IntPtr new_dialog_hwnd = wih_new_dialog.Handle;

            IntPtr dialog_menu = Win32.GetSystemMenu( new_dialog_hwnd, false );
            if( p_enabled )
            {
                Win32.ModifyMenu( dialog_menu, Win32.SC_CLOSE, 0, UIntPtr.Zero, null );
            }
            else
            {
                Win32.ModifyMenu( dialog_menu, Win32.SC_CLOSE, MF_DISABLED, UIntPtr.Zero, null );
            }
            Win32.SetWindowPos( new_dialog_hwnd, IntPtr.Zero, 0, 0, 0, 0,
                                Win32.SWP_NOACTIVATE | Win32.SWP_NOZORDER | Win32.SWP_NOOWNERZORDER |
                                Win32.SWP_NOMOVE | Win32.SWP_NOSIZE | Win32.SWP_NOSENDCHANGING | Win32.SWP_FRAMECHANGED);
        }
    }

    /// <summary>
    /// In dialog-name debug mode the bracketed dialog name is appended, as in fixup_dialog_title.
    /// </summary>
    public void set_window_title( int p_dialog_resource_id, string p_title_desc )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_wpf_window != null )
        {
            dialog_resource.m_wpf_window.Title = p_title_desc;
            if( m_debug_show_dialogname )
            {
                string dialog_name = dialog_resource.m_wpf_window.ToString();
                dialog_resource.m_wpf_window.Title += " [" + dialog_name.Replace( m_dialog_namespace + ".", "" ) + "]";

            }
        }
    }

    /// <summary>
    /// The icon is a manifest resource of the executing assembly, named as dialog namespace, dot,
    /// icon name, then .ico. Example: namespace dlgs and icon main give dlgs.main.ico. A missing
    /// resource leaves the icon unchanged.
    /// </summary>
    public void set_window_icon( int p_dialog_resource_id, string p_icon_name )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_wpf_window != null )
        {
            using( Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream( m_dialog_namespace + "." + p_icon_name + ".ico" ) )
            {
                if( stream != null )
                {
                    dialog_resource.m_wpf_window.Icon = BitmapFrame.Create( stream );
                }
            }
        }
    }

    /// <summary>
    /// Maps a control to a type name string. Unknown handles and unlisted types give an empty
    /// string, and the call always returns true. Tests run in order: TextBlock also covers
    /// AccessText and PasswordBox, ListBox is tested before the ItemsControl test, and ItemsControl
    /// is reported only for that exact class, not for its subclasses.
    /// </summary>
    public bool get_control_type( int p_dlg_control_id, out string p_control_type )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        p_control_type = "";
        if( dlg_control != null )
        {
            if( dlg_control is Canvas )
            {
                p_control_type = "Canvas";
            }
            else if( (dlg_control is TextBlock) ||
                (dlg_control is AccessText) ||
                (dlg_control is PasswordBox) )
            {
                p_control_type = "TextBlock";
            }
            else if( dlg_control is DataGrid )
            {
                p_control_type = "DataGrid";
            }
            else if( (dlg_control is ComboBox) )
            {
                p_control_type = "ComboBox";
            }
            else if( (dlg_control is TabControl) )
            {
                p_control_type = "TabControl";
            }
            else if( (dlg_control is ScrollBar) )
            {
                p_control_type = "ScrollBar";
            }
            else if( (dlg_control is Slider) )
            {
                p_control_type = "Slider";
            }
            else if( dlg_control is ProgressBar )
            {
                p_control_type = "ProgressBar";
            }
            else if( dlg_control is OpenGLHwnd )
            {
                p_control_type = "OpenGLHwnd";
            }
            else if( dlg_control is ListBox )
            {
                p_control_type = "ListBox";
            }
            else if( dlg_control is ItemsControl && ! dlg_control.GetType().IsSubclassOf( typeof( ItemsControl ) ) )
            {
                p_control_type = "ItemsControl";
            }
            else if( dlg_control is Expander )
            {
                p_control_type = "Expander";
            }
            else if( (dlg_control is TextBox) )
            {
                p_control_type = "TextBox";
            }
        }
        return true;
    }

    /// <summary>
    /// Prefers the laid-out size. Before layout, the declared Width and Height are used unless they
    /// are Auto (NaN), and 0 is used otherwise. The result is truncated to whole numbers, so 128.7
    /// gives 128.
    /// </summary>
    public static void get_draw_area_size( FrameworkElement p_draw_area, out int p_area_size_x, out int p_area_size_y )
    {
        p_area_size_x = 0;
        p_area_size_y = 0;
        if( p_draw_area != null )
        {
            double size_x = 0;
            double size_y = 0;
            if( p_draw_area.ActualWidth > 0 )
            {
                size_x = p_draw_area.ActualWidth;
            }
            else if( !double.IsNaN( p_draw_area.Width ) )
            {
                size_x = p_draw_area.Width;
            }
            if( p_draw_area.ActualHeight > 0 )
            {
                size_y = p_draw_area.ActualHeight;
            }
            else if( !double.IsNaN( p_draw_area.Height ) )
            {
                size_y = p_draw_area.Height;
            }

            // We need to account for DIP when sizing the drawing area. With 125% font scaling,
            // the logical pixels are 25% larger on screen, meaning a logical width of 128
            // will actually be 160 physical pixels;

            if( p_draw_area is OpenGLHwnd)
            {
                OpenGLHwnd hwnd = (OpenGLHwnd) p_draw_area;
                size_x = size_x * hwnd.get_scale_x();
                size_y = size_y * hwnd.get_scale_y();
            }

            p_area_size_x = (int) size_x;
            p_area_size_y = (int) size_y;
        }
    }

    /// <summary>
    /// With p_allow_context_menu, the dialog's context_menu_opening handler is attached exactly
    /// once. The size is reported in either case, and is 0 by 0 for an unknown handle.
    /// </summary>
    public void init_drawing_area( int p_dlg_control_id, bool p_allow_context_menu,
                                   out int p_area_size_x, out int p_area_size_y )
    {
        FrameworkElement draw_area = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( draw_area != null && p_allow_context_menu )
        {
            Dlgmgr_tag_data draw_area_extension = draw_area.Tag as Dlgmgr_tag_data;
            if( draw_area_extension != null )
            {
                Wpf_dialog_resource dialog_resource = draw_area_extension.m_wpf_dlg_resource;
                draw_area.ContextMenuOpening -= dialog_resource.context_menu_opening;
                draw_area.ContextMenuOpening += dialog_resource.context_menu_opening;
            }
        }
        get_draw_area_size( draw_area, out p_area_size_x, out p_area_size_y );
    }

    /// <summary>
    /// Reads the size before start_draw. An unknown handle gives a size of 0 by 0 and starts no
    /// drawing.
    /// </summary>
    public void draw_area_3d_start_draw( int p_dlg_control_id, out int p_area_size_x, out int p_area_size_y )
    {
        OpenGLHwnd control_3d = get_object_for_handle( p_dlg_control_id ) as OpenGLHwnd;

        get_draw_area_size( control_3d, out p_area_size_x, out p_area_size_y );
        if( control_3d != null )
        {
            control_3d.start_draw();
        }
    }

    /// <summary>
    /// Pairs with draw_area_3d_start_draw on the same control.
    /// </summary>
    public void draw_area_3d_end_draw( int p_dlg_control_id )
    {
        OpenGLHwnd control_3d = get_object_for_handle( p_dlg_control_id ) as OpenGLHwnd;
        control_3d.end_draw();
    }

    public uint get_opengl_font_offset( int p_dlg_control_id )
    {
        OpenGLHwnd control_3d = get_object_for_handle( p_dlg_control_id ) as OpenGLHwnd;
        return control_3d.get_font_offset();
    }

    public bool draw_area_start_draw( int p_dlg_control_id, out int p_area_size_x, out int p_area_size_y )
    {
        Canvas draw_area = get_object_for_handle( p_dlg_control_id ) as Canvas;
        return draw_area_start_draw( draw_area, out p_area_size_x, out p_area_size_y );
    }

    /// <summary>
    /// Each redraw starts by removing every child of the canvas, including images and earlier
    /// batches. The size is reported even for a null canvas, as 0 by 0.
    /// </summary>
    public bool draw_area_start_draw( Canvas p_draw_area, out int p_area_size_x, out int p_area_size_y )
    {
        get_draw_area_size( p_draw_area, out p_area_size_x, out p_area_size_y );

        if( p_draw_area == null )
        {
            return false;
        }
        p_draw_area.Children.Clear();
        return true;
    }

    /// <summary>
    /// There is nothing to finish, because batches and images are added to the canvas as they are
    /// drawn.
    /// </summary>
    public bool draw_area_end_draw( int p_dlg_control_id )
    {
        return true;
    }

    public bool draw_area_end_draw( Canvas p_draw_area )
    {
        return true;
    }

    /// <summary>
    /// Handle wrapper; returns false for an unknown or non-Canvas handle.
    /// </summary>
    public bool draw_area_batch( int p_drawing_area_id, string p_draw_batch_param )
    {
        Canvas draw_area = get_object_for_handle( p_drawing_area_id ) as Canvas;
        if( draw_area == null )
        {
            return false;
        }

        return draw_area_batch( draw_area, p_draw_batch_param );
    }

    /// <summary>
    /// Replays a command string into one DrawingVisual inside a new Draw_area_visual_host on the
    /// canvas. The canvas's cursor area list is emptied first and refilled by the F commands in
    /// this batch, so the hit areas always match the latest batch. The tag data must be
    /// Canvas_tag_data, as create_tag_data makes for a Canvas.
    /// </summary>
    public bool draw_area_batch( Canvas p_draw_area, string p_draw_batch_param )
    {
        Canvas_tag_data extension = (Canvas_tag_data) p_draw_area.Tag;
        if( extension.m_cursor_area_list == null )
        {
            extension.m_cursor_area_list = new List<Cursor_area>();
        }
        else {
            extension.m_cursor_area_list.Clear();
        }

        Draw_area_visual_host draw_area_visual_host = new Draw_area_visual_host( extension.m_cursor_area_list );
        DrawingVisual drawing_visual = new DrawingVisual();

        DrawingContext drawing_context = drawing_visual.RenderOpen();

        bool result = Dlgmgr_common.draw_area_batch( p_draw_batch_param,
            new Draw_command_callback( ( char p_command, double[] p_number_stack, string p_text ) =>
            {
                draw_area_visual_host.do_draw_command( drawing_context, p_command, p_number_stack, p_text );
            } ) );
        // The host drops its reference to the list once parsing ends; the list itself stays in the
        // tag data.
        draw_area_visual_host.m_cursor_area_list = null;

        // The drawing context must be closed before the visual is shown, since its content is
        // committed on Close.
        drawing_context.Close();

        draw_area_visual_host.m_children.Add( drawing_visual );

        p_draw_area.Children.Add( draw_area_visual_host );
        return result;
    }

    public void draw_area_add_image( int p_drawing_area_id, string p_image_name, int p_pict_x,
                                     int p_pict_y, int p_width, int p_height, int p_flags )
    {
        Canvas draw_area = get_object_for_handle( p_drawing_area_id ) as Canvas;
        draw_area_add_image( draw_area, p_image_name, p_pict_x, p_pict_y, p_width, p_height, p_flags );
    }

    /// <summary>
    /// Places a named image resource of the canvas at the given position and size. Bit 0 of p_flags
    /// keeps the aspect ratio (Uniform); otherwise the image is stretched to fill. Missing
    /// resources are ignored, and the call always returns true.
    /// </summary>
    public bool draw_area_add_image( Canvas p_draw_area, string p_image_name,
                                     int p_pict_x, int p_pict_y,
                                     int p_width, int p_height, int p_flags )
    {
        if( p_draw_area != null && p_draw_area.Resources.Count > 0 && p_draw_area.Resources.Contains( p_image_name ) )
        {
            Image image = p_draw_area.Resources[ p_image_name ] as Image;
            if( image != null )
            {
                //  Each add shows its own copy of the resource image: an element has one parent.
                Image new_image = new Image() { Source = image.Source };
                if( (p_flags & 0x1) == 0 )
                {
                    new_image.Stretch = Stretch.Fill;
                }
                else
                {
                    new_image.Stretch = Stretch.Uniform;
                }
                new_image.Width = p_width;
                new_image.Height = p_height;
                p_draw_area.Children.Add( new_image );
                new_image.SetValue( Canvas.TopProperty, (double) p_pict_y );
                new_image.SetValue( Canvas.LeftProperty, (double) p_pict_x );
            }
        }
        return true;
    }

    /// <summary>
    /// Shows part of a 32-bit BGR pixel buffer. The stride comes from the full buffer width, and
    /// the sub-image starts p_image_x pixels and p_image_y rows in. Example: width 640, x 10 and y
    /// 20 give a stride of 2560 and a start offset of 40 + 51200 = 51240 bytes. A non-empty name
    /// caches the bitmap by name, size and offset until hide_dialog clears the cache.
    /// </summary>
    public void draw_area_add_mem_image( int p_drawing_area_id, int p_pict_x, int p_pict_y,
                                     int p_width, int p_height, IntPtr p_image_data,
                                     int p_image_data_width, int p_image_x, int p_image_y,
                                     int p_image_width, int p_image_height, int p_image_angle, int p_flags,
                                     string p_image_name )
    {
        Canvas draw_area = get_object_for_handle( p_drawing_area_id ) as Canvas;
        if( draw_area == null )
        {
            return;
        }
        // try_count 1 allows two attempts. A failure collects garbage and decrements the count to
        // 0 for one retry. A second failure leaves -1, and the image is silently skipped. Success
        // sets -1 to end the loop.
        int try_count = 1;
        do
        {
            try
            {
                int bytes_per_pixel = 4;
                int stride = p_image_data_width * bytes_per_pixel;
                BitmapSource bitmap_source = null;

                //  We assume that if we have a name for it, it's static, so we
                //  only make the image once.
                if( p_image_name == "" || ! m_bitmap_cache.TryGetValue( p_image_name, p_image_width, p_image_height, p_image_x, p_image_y, out bitmap_source ) )
                {
                    // Reads p_image_height rows of the full stride from the start offset, as Bgr32
                    // at 72 dpi.
                    bitmap_source = BitmapSource.Create( p_image_width, p_image_height, 72, 72, PixelFormats.Bgr32, null,
                                                         p_image_data + p_image_x * bytes_per_pixel + p_image_y * stride, p_image_height * stride, stride );

                    if( p_image_name != "" )
                    {
                        m_bitmap_cache.Add( p_image_name, p_image_width, p_image_height, p_image_x, p_image_y, bitmap_source );
                    }
                }

                int shown_width = p_width;
                int shown_height = p_height;
                Matrix flip_matrix = new Matrix();
                //  The incoming image rows are flipped in y; an angle of 90 also rotates it.
                if( p_image_angle == 90 )
                {
                    // For 90 degrees the shown width and height swap, and the matrix moves the
                    // center to the origin, flips and rotates, then moves it back. For any other
                    // angle, a flip of y followed by a shift by the height turns the bottom-up
                    // rows upright.
                    shown_width = p_height;
                    shown_height = p_width;
                    flip_matrix.Translate(-shown_width / 2.0, -shown_height / 2.0);
                    flip_matrix.Scale( 1, -1 );
                    flip_matrix.Rotate(-90);
                    flip_matrix.Translate(shown_height / 2.0, shown_width / 2.0);
                }
                else
                {
                    flip_matrix.Scale( 1, -1 );
                    flip_matrix.Translate( 0, shown_height );
                }

                Image image = new Image()
                {
                    Source = bitmap_source,
                    RenderTransform = new MatrixTransform( flip_matrix ),
                    Stretch = ( p_flags & 0x1 ) == 0 ? Stretch.Fill : Stretch.Uniform,
                    Width = shown_width,
                    Height = shown_height
                };
                draw_area.Children.Add( image );
                image.SetValue( Canvas.TopProperty, (double) p_pict_y );
                image.SetValue( Canvas.LeftProperty, (double) p_pict_x );

                try_count = -1;
            }
            catch( Exception )
            {
                // Retry after a garbage collection, e.g. for out of memory failures.
                System.GC.Collect( );
                try_count--;
            }
        } while( try_count >= 0 );
    }

    ///<summary> Copies an image into the dialog's drawing area. Expects an
    ///          absolute image path.
    ///</summary>
    public void draw_area_add_image_file( int p_drawing_area_id, string p_file_name, int p_pict_x,
                                          int p_pict_y, int p_width, int p_height, int p_flags )
    {
        Canvas draw_area = get_object_for_handle( p_drawing_area_id ) as Canvas;

        BitmapImage bitmap_image = new BitmapImage();

        if( draw_area != null && bitmap_image != null )
        {
            try
            {
                // OnLoad makes EndInit read the whole file, so the stream can close at the end of
                // the using block without losing the image. Any failure, such as a missing file,
                // is ignored, and nothing is drawn.
                using( FileStream fs = new FileStream( p_file_name, FileMode.Open, FileAccess.Read, FileShare.Read ) )
                {
                    bitmap_image.BeginInit();
                    bitmap_image.StreamSource = fs;
                    bitmap_image.CacheOption = BitmapCacheOption.OnLoad; // load requested image in memory and release file
                    bitmap_image.EndInit();
                }
                Image image = new Image();
                image.Stretch = ( (p_flags & 0x1) == 0 ) ? Stretch.Fill : Stretch.Uniform;
                image.Source = bitmap_image;
                image.Width = p_width;
                image.Height = p_height;
                draw_area.Children.Add( image );
                image.SetValue( Canvas.TopProperty, (double) p_pict_y );
                image.SetValue( Canvas.LeftProperty, (double) p_pict_x );
            }
            catch( Exception )
            {
            }
        }
    }

    /// <summary>
    /// Measures text in Verdana at the size derived from Constants.FONT_HEIGHT_FACTOR, and a
    /// non-positive size gives 0 by 0. The returned size is that of a TextBlock measured without a
    /// practical width limit, rounded to whole units.
    /// </summary>
    public bool get_text_size( int p_drawing_area_id, int p_font_height, string p_text, out int p_size_x, out int p_size_y )
    {
        double desired_point_size = p_font_height * Constants.FONT_HEIGHT_FACTOR;
        if( desired_point_size <= 0 )
        {
            p_size_x = 0;
            p_size_y = 0;
            return true;
        }

        FormattedText formatted_text = new FormattedText(p_text, CultureInfo.GetCultureInfo("en-us"),
                                            FlowDirection.LeftToRight, new Typeface("Verdana"), desired_point_size,
                                            Brushes.Black);
        p_size_x = (int) Math.Round( formatted_text.WidthIncludingTrailingWhitespace );
        p_size_y = (int) Math.Round( formatted_text.Height );

        TextBlock txtBlock = new TextBlock();
        txtBlock.FontFamily = new FontFamily("Verdana");
        txtBlock.FontSize = desired_point_size;
        txtBlock.Text = p_text;
        // These values must be pretty large or the result will be wrong
        txtBlock.Measure(new Size(10000, 10000));
        p_size_x = (int) Math.Round( txtBlock.DesiredSize.Width );
        p_size_y = (int) Math.Round( txtBlock.DesiredSize.Height );

        return true;
    }

    /// <summary>
    /// Copies the pixels of an application-level Image resource. Only Bgr32 and Bgr24 are accepted,
    /// and rows are packed without padding: a 10 by 5 Bgr24 image gives a stride of 30 and 150
    /// bytes. For an unsupported format, false is returned with width and height already filled in.
    /// </summary>
    public bool get_bitmap_data( string p_bitmap_name, out int p_bitmap_width, out int p_bitmap_height,
                                 out int p_bitmap_bits_per_pixel, out byte[] p_bitmap_data )
    {
        p_bitmap_width = 0;
        p_bitmap_height = 0;
        p_bitmap_bits_per_pixel = 0;
        p_bitmap_data = null;
        Image image_resource = Application.Current.Resources[ p_bitmap_name ] as Image;
        if( image_resource == null )
        {
            return false;
        }
        BitmapSource bitmap_source = image_resource.Source as BitmapSource;
        if( bitmap_source == null )
        {
            return false;
        }
        p_bitmap_width = bitmap_source.PixelWidth;
        p_bitmap_height = bitmap_source.PixelHeight;

        PixelFormat bitmap_format = bitmap_source.Format;

        int bytes_per_pixel = 0;
        if( bitmap_format == PixelFormats.Bgr32 )
        {
            bytes_per_pixel = 4;
            p_bitmap_bits_per_pixel = 4 * 8;
        }
        else if( bitmap_format == PixelFormats.Bgr24 )
        {
            bytes_per_pixel = 3;
            p_bitmap_bits_per_pixel = 3 * 8;
        }
        else
        {
            return false;
        }

        int stride = bitmap_source.PixelWidth * bytes_per_pixel;
        byte[] pixels = new byte[ bitmap_source.PixelHeight * stride ];
        try
        {
            bitmap_source.CopyPixels( pixels, stride, 0 );
        }
        catch
        {
            return false;
        }
        p_bitmap_data = pixels;
        return true;
    }

    public bool get_files_dropped_list( int p_dialog_resource_id, out string[] p_files_dropped )
    {
        p_files_dropped = null;
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource == null )
        {
            return false;
        }

        //  We return the last accumulated array of file names from the latest
        //  drop event

        if( dialog_resource.m_dropped_files == null )
        {
            return false;
        }
        // The list is cleared after reading, so each drop is returned only once.
        p_files_dropped = dialog_resource.m_dropped_files;
        dialog_resource.m_dropped_files = null;
        return true;
    }

    /// <summary>
    /// The help page name is taken in this order: the tab's help id, then the dialog's help string
    /// unless it is empty or a number, then the dialog's type name. Example: help string 42 gives
    /// the type name, while setup_page gives setup_page.
    /// </summary>
    public bool get_help_page_name( int p_dialog_resource_id, out string p_help_page_name )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_wpf_window != null )
        {
            string tab_id = dialog_resource.get_tab_help_id( true );
            if( !string.IsNullOrEmpty( tab_id ) )
            {
                p_help_page_name = tab_id;
            }
            else if( string.IsNullOrEmpty( dialog_resource.m_help_string ) )
            {
                p_help_page_name = dialog_resource.m_wpf_window.GetType().Name;
            }
            else
            {
                int return_number;
                if( int.TryParse( dialog_resource.m_help_string, out return_number ) )
                {
                    p_help_page_name = dialog_resource.m_wpf_window.GetType().Name;
                }
                else
                {
                    p_help_page_name = dialog_resource.m_help_string;
                }
            }
            return true;
        }
        p_help_page_name = null;
        return false;
    }

    /// <summary>
    /// There are no remote displays here; the result is always 0.
    /// </summary>
    public int do_remote_communication( string p_remote_display_id, int p_function_code )
    {
        return 0;
    }

    /// <summary>
    /// The callback is cleared before it runs, so it fires only once and may register a new one
    /// from inside itself.
    /// </summary>
    public void return_dialog_result( int p_status, string p_result_string, int p_result_int )
    {
        if( m_dialog_result_callback != null )
        {
            Dialog_result_delegate local_copy = m_dialog_result_callback;
            m_dialog_result_callback = null;
            local_copy( p_status, p_result_string, p_result_int );
        }
    }

    /// <summary>
    /// Single-use: the slot is set to null before the call, so a second result for the same id
    /// finds nothing. get_result_callback_id can fill the slot again.
    /// </summary>
    public void return_dialog_result_to_id( int p_object_id, int p_status, string p_result_string, int p_result_int )
    {
        Dialog_result_delegate dialog_result_delegate
            = get_object_for_handle( p_object_id ) as Dialog_result_delegate;
        if( dialog_result_delegate != null )
        {
            set_object_for_handle( p_object_id, null );
            dialog_result_delegate( p_status, p_result_string, p_result_int );
        }
    }

    /// <summary>
    /// Shows a modal message box with flags 0, the same MB_OK value get_ok uses, owned by the
    /// window from find_good_owner_hwnd. The call blocks until the box is dismissed.
    /// </summary>
    public void out_message( string p_message )
    {
        IntPtr current_owner_handle = find_good_owner_hwnd();

        string message_box_title_string = m_app_name;
        if( m_debug_show_dialogname )
        {
            message_box_title_string = message_box_title_string + " [MessageBox]";
        }
        Win32.MessageBox( new System.Runtime.InteropServices.HandleRef( null, current_owner_handle ),
                          p_message, message_box_title_string, 0 );
    }

    /// <summary>
    /// Translates the caller's flags to MessageBox flags, and the pressed button back to
    /// k_ask_status values. Example: flags 0x34 mean yes/no (4) with the warning icon (0x30), which
    /// become 0x34 for MessageBox; pressing Yes returns 6, mapped to 3. Button code 0 and unknown
    /// codes give OK/Cancel. Cancel and any unlisted return value give 0.
    /// </summary>
    public bool get_ok( string p_message, int p_flags, out int p_result )
    {
        Get_ok_codes codes_from_language = (Get_ok_codes) (p_flags & 0x0F);

        int win32_msgbox_flags = 0x00001;     // MB_OKCANCEL
        switch ( codes_from_language )
        {
        case Get_ok_codes.k_ask_ok:                      win32_msgbox_flags = 0; break;  // MB_OK
        case Get_ok_codes.k_ask_abortretryignore:        win32_msgbox_flags = 2; break;
        case Get_ok_codes.k_ask_yesnocancel:             win32_msgbox_flags = 3; break;
        case Get_ok_codes.k_ask_yesno:                   win32_msgbox_flags = 4; break;
        case Get_ok_codes.k_ask_retrycancel:             win32_msgbox_flags = 5; break;
        // Keeps the OK/Cancel base and makes the second button the default.
        case Get_ok_codes.k_ask_okcancel_def_cancel:     win32_msgbox_flags |= 0x100; break; // MB_DEFBUTTON2
        }

        switch ( (Get_ok_codes) (p_flags & 0xF0 ) )
        {
        case Get_ok_codes.k_ask_icon_question:       win32_msgbox_flags |= 0x20; break;   // MB_ICONQUESTION
        case Get_ok_codes.k_ask_icon_information:    win32_msgbox_flags |= 0x40; break;   // MB_ICONINFORMATION
        case Get_ok_codes.k_ask_icon_warning:        win32_msgbox_flags |= 0x30; break;   // MB_ICONWARNING
        case Get_ok_codes.k_ask_icon_error:          win32_msgbox_flags |= 0x10; break;   // MB_ICONERROR
        }

        // Unlike out_message, the owner here is the active window itself, even when that window is
        // a popup.
        IntPtr current_owner_handle = Win32.GetActiveWindow();

        string message_box_title_string = m_app_name;
        if( m_debug_show_dialogname )
        {
            message_box_title_string = message_box_title_string + " [Win32.MessageBox]";
        }
        int status_returned = Win32.MessageBox( new System.Runtime.InteropServices.HandleRef( null, current_owner_handle ), p_message, message_box_title_string, win32_msgbox_flags );
        switch( status_returned )
        {
        case 1: status_returned = 1; break;     //  IDOK      = k_ask_status_ok
        case 3: status_returned = 4; break;     //  IDABORT   = k_ask_status_abort
        case 5: status_returned = 6; break;     //  IDIGNORE  = k_ask_status_ignore
        case 7: status_returned = 2; break;     //  IDNO      = k_ask_status_no
        case 6: status_returned = 3; break;     //  IDYES     = k_ask_status_yes
        case 4: status_returned = 5; break;     //  IDRETRY   = k_ask_status_retry
        default: status_returned = 0; break;    //  IDCANCEL  = k_ask_status_cancel
        }
        p_result = status_returned;
        return true;
    }

    /// <summary>
    /// Signature used to queue get_ok on a dispatcher.
    /// </summary>
    public delegate void Dispatch_get_ok( string p_message, int p_flags, On_get_ok_done p_net_callback,
                                          IntPtr p_done_callback, IntPtr p_context );

    /// <summary>
    /// Returns at once. The message box is shown later, when this thread's dispatcher processes the
    /// queued call, and the answer goes to p_net_callback together with the caller's pointers.
    /// </summary>
    public void get_ok_modeless( string p_message, int p_flags, On_get_ok_done p_net_callback,
                                 IntPtr p_done_callback, IntPtr p_context )
    {
        Dispatch_get_ok message_box_delegate = delayed_get_ok;
        Dispatcher.CurrentDispatcher.BeginInvoke(
            message_box_delegate,
            new object[] { p_message, p_flags, p_net_callback, p_done_callback, p_context } );
    }

    private void delayed_get_ok( string p_message, int p_flags, On_get_ok_done p_net_callback,
                                 IntPtr p_done_callback, IntPtr p_context )
    {
        int return_value;
        get_ok( p_message, p_flags, out return_value );
        if( p_net_callback != null )
        {
            p_net_callback( p_done_callback, p_context, return_value );
        }
    }

    /// <summary>
    /// Calls nest: each begin adds one, and only the end that brings the count back to 0 restores
    /// the cursor. Extra end calls clamp the count at 0.
    /// </summary>
    public void begin_wait_cursor()
    {
        m_wait_cursor_count++;
        Mouse.OverrideCursor = Cursors.Wait;
    }

    public void end_wait_cursor()
    {
        m_wait_cursor_count--;
        if( m_wait_cursor_count <= 0 )
        {
            m_wait_cursor_count = 0;
            Mouse.OverrideCursor = null;
        }
    }

    // Toggles the column's sort direction and installs a custom comparer on the grid's view.
    private void PerformCustomSort( DataGrid datagrid, DataGridColumn column, Datagrid_sort_cb p_sort_cb, IntPtr p_context )
    {
        // A column with no direction yet becomes Ascending, and each later call flips it. The
        // direction must be set before the comparer is built, because the comparer reads it once,
        // in its constructor.
        column.SortDirection =
            column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        ((ListCollectionView) CollectionViewSource.GetDefaultView(datagrid.ItemsSource)).CustomSort =
            new Datagrid_row_comparer( datagrid, column, p_sort_cb, p_context );
    }

    /// <summary>
    /// p_sort_cb may be null, in which case the comparer compares the row strings.
    /// </summary>
    public void sort_datagrid( int p_dlg_control_id, int p_column, Datagrid_sort_cb p_sort_cb, IntPtr p_context )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        if( datagrid != null )
        {
            //  The column number is taken as the display index.
            DataGridColumn column = datagrid.ColumnFromDisplayIndex( p_column );
            PerformCustomSort( datagrid, column, p_sort_cb, p_context );

        }
    }

    /// <summary>
    /// Empties the tab control from the front. Content is cleared first, so each page loses its
    /// parent and can be added again by add_tab, which refuses controls that still have one.
    /// </summary>
    public void reset_tabcontrol( int p_dlg_control_id )
    {
        TabControl tab_control = (TabControl) get_object_for_handle( p_dlg_control_id );
        if( tab_control != null )
        {
            ItemCollection items = tab_control.Items;
            while( items.Count > 0 )
            {
                TabItem tab_item = items.GetItemAt( 0 ) as TabItem;
                tab_item.Content = null;
                tab_control.Items.Remove( tab_item );
            }
        }
    }

    /// <summary>
    /// Selection events are muted while the items are cleared. The combo box must have tag data.
    /// </summary>
    private void reset_combobox( ComboBox p_combo_box )
    {
        if( p_combo_box != null )
        {
            Dlgmgr_tag_data extension = (Dlgmgr_tag_data) p_combo_box.Tag;
            extension.m_ignore_selection_changes = true;
            p_combo_box.Items.Clear();
            extension.m_ignore_selection_changes = false;
        }
    }

    /// <summary>
    /// Installs the ObservableCollection of strings that set_one_items_control_row casts
    /// ItemsSource to, so it must run before any rows are set.
    /// </summary>
    private void reset_items_control( ItemsControl p_items_control )
    {
        if( p_items_control != null )
        {
            p_items_control.ItemsSource = null;
            p_items_control.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<String>();
        }
    }

    /// <summary>
    /// The same reset call serves grids, combo boxes and plain items controls, chosen by the
    /// control's type.
    /// </summary>
    public void reset_datagrid( int p_dlg_control_id, string p_column_labels, int p_color_icon_flags )
    {
        object dlg_control = get_object_for_handle( p_dlg_control_id );
        DataGrid datagrid = dlg_control as DataGrid;
        if( datagrid != null )
        {
            reset_datagrid( datagrid, p_column_labels, p_color_icon_flags );
        }
        else
        {
            ComboBox combo_box = dlg_control as ComboBox;
            if( combo_box != null )
            {
                reset_combobox( combo_box );
            }
            else
            {
                ItemsControl items_control = dlg_control as ItemsControl;
                if( items_control != null )
                {
                    reset_items_control( items_control );
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the grid's columns and row settings from the labels and flag bits, keeping the same
    /// row list so bindings stay valid. Flags: 0x0002 left icon, 0x0004 right icon (only with the
    /// left), 0x0008 plus 0x0010 check box column, 0x0020 no selection, 0x0040 multiple selection,
    /// 0x0080/0x0100/0x0200 per-row foreground, background and font info. Grids without
    /// Datagrid_tag_data stay unchanged.
    /// </summary>
    public bool reset_datagrid( DataGrid p_datagrid, string p_column_labels, int p_color_icon_flags )
    {
        Datagrid_tag_data datagrid_data = p_datagrid.Tag as Datagrid_tag_data;
        if( datagrid_data != null )
        {
            p_datagrid.IsReadOnly = true;

            // Clearing rows would raise selection changes, so they are muted. The custom sort is
            // removed too, so new rows start in insertion order.
            datagrid_data.m_ignore_selection_changes = true;
            if( p_datagrid.ItemsSource != null )
            {
                ((Data_grid_row_list) p_datagrid.ItemsSource).Clear();

                ListCollectionView grid_view = (ListCollectionView) CollectionViewSource.GetDefaultView( p_datagrid.ItemsSource );
                if( grid_view != null )
                {
                    grid_view.CustomSort = null;
                }
            }
            datagrid_data.m_ignore_selection_changes = false;

            datagrid_data.m_no_selection = false;
            datagrid_data.m_select_by_checkbox = false;
            datagrid_data.m_row_dependent_foreground = false;
            datagrid_data.m_row_dependent_background = false;
            datagrid_data.m_row_dependent_font_info = false;
            if( ( p_color_icon_flags & 0x0080 ) != 0 )
            {
                datagrid_data.m_row_dependent_foreground = true;
            }
            if( ( p_color_icon_flags & 0x0100 ) != 0 )
            {
                datagrid_data.m_row_dependent_background = true;
            }
            if( (p_color_icon_flags & 0x0200) != 0 )
            {
                datagrid_data.m_row_dependent_font_info = true;
            }
            datagrid_data.m_default_row_colors = null;
            datagrid_data.m_default_row_colors_sel = null;
            datagrid_data.m_default_row_back_colors = null;
            datagrid_data.m_default_row_back_colors_sel = null;
            datagrid_data.m_default_row_font_weights = null;

            if( (p_color_icon_flags & 0x0040) != 0 )    //  allow multiple
            {
                p_datagrid.SelectionMode = DataGridSelectionMode.Extended;
            }
            else
            {
                p_datagrid.SelectionMode = DataGridSelectionMode.Single;
            }

            p_datagrid.Columns.Clear();
            string[] column_strings;
            if( p_column_labels.IndexOf('\u000C') < 0 &&
                p_column_labels.IndexOf( '\u00FE' ) < 0 )
            {
                //  Without separator characters, the labels are separated by double spaces
                column_strings = p_column_labels.Split( new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries );
            }
            else
            {
                column_strings = p_column_labels.Split( new char[] { '\f' } );
            }

            // The first column is a template: a Grid with fixed 16-unit columns for the optional
            // check box and icons, then a star-sized column for the text.
            FrameworkElementFactory root_grid = new FrameworkElementFactory( typeof( Grid ) );
            if( ( p_color_icon_flags & 0x0008 ) != 0 && ( p_color_icon_flags & 0x0010 ) != 0 )
            {
                //  The check box column is added only when check box selection is enabled.

                FrameworkElementFactory checkbox_column_def = new FrameworkElementFactory( typeof( ColumnDefinition ) );
                checkbox_column_def.SetValue( ColumnDefinition.WidthProperty, new GridLength( 16 ) );
                root_grid.AppendChild( checkbox_column_def );
            }
            if( ( p_color_icon_flags & 0x0002 ) != 0 )
            {
                FrameworkElementFactory left_icon_column_def = new FrameworkElementFactory( typeof( ColumnDefinition ) );
                left_icon_column_def.SetValue( ColumnDefinition.WidthProperty, new GridLength( 16 ) );
                root_grid.AppendChild( left_icon_column_def );
                if( ( p_color_icon_flags & 0x0004 ) != 0 )
                {
                    FrameworkElementFactory right_icon_column_def = new FrameworkElementFactory( typeof( ColumnDefinition ) );
                    right_icon_column_def.SetValue( ColumnDefinition.WidthProperty, new GridLength( 16 ) );
                    root_grid.AppendChild( right_icon_column_def );
                }
            }
            FrameworkElementFactory text_column_def = new FrameworkElementFactory( typeof( ColumnDefinition ) );
            text_column_def.SetValue( ColumnDefinition.WidthProperty, new GridLength( 1, GridUnitType.Star ) );
            root_grid.AppendChild( text_column_def );

            // Counts grid columns as cell parts are added, so each part lands in the column
            // defined for it. Example: check box and both icons put the check box in column 0, the
            // icons in 1 and 2, and the text in 3.
            int param_content_index = 0;

            //  Checkbox / Left icon / Right icon / text
            if( (p_color_icon_flags & 0x0008) != 0 && (p_color_icon_flags & 0x0010) != 0 )
            {
                FrameworkElementFactory select_checkbox = new FrameworkElementFactory( typeof( CheckBox ) );
                select_checkbox.SetBinding( ToggleButton.IsCheckedProperty, new Binding( "m_is_checked" ) );
                select_checkbox.SetValue( Grid.ColumnProperty, param_content_index++ );
                root_grid.AppendChild( select_checkbox );

                // The lambda captures the grid, because the click handler needs the grid's tag
                // data and selection.
                select_checkbox.AddHandler( ButtonBase.ClickEvent,
                    new RoutedEventHandler( ( object p_sender, RoutedEventArgs p_event ) =>
                    {
                        datagrid_checkbox_click( p_datagrid, p_sender, p_event );
                    } ) );

                datagrid_data.m_select_by_checkbox = true;
            }
            if( ( p_color_icon_flags & 0x0002 ) != 0 )
            {
                FrameworkElementFactory left_icon_rect = new FrameworkElementFactory( typeof( Rectangle ) );
                left_icon_rect.SetBinding( Shape.FillProperty, new Binding( "m_icon_1_color" ) );
                left_icon_rect.SetValue( Grid.ColumnProperty, param_content_index++ );
                root_grid.AppendChild( left_icon_rect );

                if( ( p_color_icon_flags & 0x0004 ) != 0 )
                {
                    FrameworkElementFactory right_icon_rect = new FrameworkElementFactory( typeof( Rectangle ) );
                    right_icon_rect.SetBinding( Shape.FillProperty, new Binding( "m_icon_2_color" ) );
                    right_icon_rect.SetValue( Grid.ColumnProperty, param_content_index++ );
                    root_grid.AppendChild( right_icon_rect );
                }
            }

            FrameworkElementFactory text_factory = new FrameworkElementFactory( typeof( TextBlock ) );
            text_factory.SetBinding( TextBlock.TextProperty, new Binding( "m_row_strings[0]" ) );
            text_factory.SetValue( Grid.ColumnProperty, param_content_index );
            root_grid.AppendChild( text_factory );

            DataTemplate column_template = new DataTemplate();
            column_template.VisualTree = root_grid;

            // Sorting by the first column uses its row string.
            DataGridTemplateColumn col_svr = new DataGridTemplateColumn();
            if( column_strings.Length > 0 )
            {
                col_svr.Header = column_strings[0];
            }
            col_svr.SortMemberPath = "m_row_strings[0]";
            col_svr.CellTemplate = column_template;
            if( (p_color_icon_flags & 0x0020) != 0 )
            {
                datagrid_data.m_no_selection = true;
            }
            p_datagrid.Columns.Add( col_svr );

            // Each further label becomes a text column bound to the row string at the same index;
            // for example, label 2 binds m_row_strings[2].
            for( int column_index = 1; column_index < column_strings.Length; column_index++ )
            {
                DataGridTextColumn col_ext = new DataGridTextColumn();
                col_ext.Header = column_strings[column_index];
                string binding_param = @"m_row_strings[" + column_index.ToString() + "]";
                col_ext.Binding = new Binding( binding_param );
                p_datagrid.Columns.Add( col_ext );
            }

            // The row list is created only once; later resets clear it and reuse it.
            if( p_datagrid.ItemsSource == null )
            {
                Data_grid_row_list row_data_list = new Data_grid_row_list();
                p_datagrid.ItemsSource = row_data_list;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the row's index as set by set_one_datagrid_row, not its position in the view, and -1
    /// for anything that is not a row.
    /// </summary>
    public int get_datagrid_selected_item_index( object p_selected_item )
    {
        Data_grid_row selected_item = p_selected_item as Data_grid_row;
        if( selected_item == null )
        {
            return -1;
        }
        return selected_item.m_dlgmgr_index;
    }

    //  The checkbox is not associated with a selectable item.
    private static void datagrid_checkbox_click( DataGrid p_datagrid, object p_sender, RoutedEventArgs p_event )
    {
        Datagrid_tag_data datagrid_data = p_datagrid.Tag as Datagrid_tag_data;
        CheckBox datagrid_checkbox = p_sender as CheckBox;
        if( datagrid_checkbox != null && datagrid_data != null && datagrid_data.m_wpf_dlg_resource != null )
        {
            Data_grid_row data_grid_row = datagrid_checkbox.DataContext as Data_grid_row;
            Wpf_dialog_resource dialog_resource = datagrid_data.m_wpf_dlg_resource;
            if( data_grid_row != null && dialog_resource.m_event_callback != null )
            {
                // Bit 0 of the event parameter is 0 when checked and 1 when unchecked; an
                // indeterminate box leaves it at 0. Bit 1 marks the last event of a series.
                int event_param_2 = 0;

                data_grid_row.m_is_checked = datagrid_checkbox.IsChecked;   //  Set value of this row

                if( data_grid_row.m_is_checked == true )
                {
                    event_param_2 = 0;
                }
                else if( data_grid_row.m_is_checked == false )
                {
                    event_param_2 = 1;
                }

                // Clicking one of several selected rows copies its state to all selected rows and
                // sends one WPF_SELECTION_DISCONNECT per row, with bit 1 set only on the last.
                // Example: checking with three rows selected gives parameters 0, 0 and 2.
                if(p_datagrid.SelectionMode == DataGridSelectionMode.Extended &&
                    p_datagrid.SelectedItems.Count > 1 &&
                    p_datagrid.SelectedItems.Contains( data_grid_row ) )
                {
                    //  If more than one row is selected, we apply
                    //  the state of this checkbox to all of the selected rows.

                    int num_selected = p_datagrid.SelectedItems.Count;
                    for( int item_index = 0; item_index < num_selected; item_index++ )
                    {
                        data_grid_row = (Data_grid_row) p_datagrid.SelectedItems[item_index];
                        data_grid_row.m_is_checked = datagrid_checkbox.IsChecked;
                        if( item_index == num_selected - 1 )
                        {
                            event_param_2 |= 0x0002;        //  last of the series
                        }
                        dialog_resource.m_event_callback( dialog_resource.m_event_callback_ctx, Wpf_events.WPF_SELECTION_DISCONNECT, datagrid_data.m_user_data, data_grid_row.m_dlgmgr_index, event_param_2 );
                    }
                }
                else
                {
                    event_param_2 |= 0x0002;        //  last of the series
                    dialog_resource.m_event_callback( dialog_resource.m_event_callback_ctx, Wpf_events.WPF_SELECTION_DISCONNECT, datagrid_data.m_user_data, data_grid_row.m_dlgmgr_index, event_param_2 );
                }
            }
        }
    }

    /// <summary>
    /// Builds a trigger on the cell's own IsSelected that sets p_property from a binding on the
    /// row, such as m_row_colors_sel[2] for column 2.
    /// </summary>
    private DataTrigger get_selected_trigger( string p_binding_string, DependencyProperty p_property )
    {
        Binding is_selected_binding = new Binding();
        is_selected_binding.Path = new PropertyPath( "IsSelected" );
        is_selected_binding.RelativeSource = new RelativeSource( RelativeSourceMode.Self );

        DataTrigger isSelectedTrigger = new DataTrigger();
        isSelectedTrigger.Binding = is_selected_binding;
        isSelectedTrigger.Value = true;

        Setter setNormalSetter =
            new Setter( p_property, new Binding( p_binding_string ) );

        isSelectedTrigger.Setters.Add( setNormalSetter );
        return isSelectedTrigger;
    }

    public void set_datagrid_column_colors( int p_dlg_control_id, string p_column_colors )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        if( datagrid != null )
        {
            set_datagrid_column_colors( datagrid, p_column_colors );
        }
    }

    //  p_column_colors holds form-feed separated rows: foreground, selected foreground,
    //  background, selected background, font info, alignments and column sizes.
    public bool set_datagrid_column_colors( DataGrid p_datagrid, string p_column_colors )
    {
        Datagrid_tag_data data_grid_data = p_datagrid.Tag as Datagrid_tag_data;
        if( data_grid_data == null )
        {
            return false;
        }

        ObservableCollection<DataGridColumn> grid_columns = p_datagrid.Columns;

        data_grid_data.m_default_row_colors = null;
        data_grid_data.m_default_row_colors_sel = null;
        data_grid_data.m_default_row_back_colors = null;
        data_grid_data.m_default_row_back_colors_sel = null;
        data_grid_data.m_default_row_font_weights = null;

        string[] param_rows = p_column_colors.Split( new char[] { '\f' } );

        string colors_fg = "";
        string colors_sel_fg = "";
        string colors_bg = "";
        string colors_sel_bg = "";
        string colors_font_info = "";

        // Missing rows stay empty. An empty row still produces brushes when the grid has per-row
        // values for that attribute.
        if( param_rows.Length > 0 ) { colors_fg = param_rows[ 0 ]; }
        if( param_rows.Length > 1 ) { colors_sel_fg = param_rows[ 1 ]; }
        if( param_rows.Length > 2 ) { colors_bg = param_rows[ 2 ]; }
        if( param_rows.Length > 3 ) { colors_sel_bg = param_rows[ 3 ]; }
        if( param_rows.Length > 4 ) { colors_font_info = param_rows[ 4 ]; }
        Brush default_cell_fg = SystemColors.ControlTextBrush;
        Brush default_cell_fg_sel = SystemColors.HighlightTextBrush;

        bool use_alternating_brush = false;

        // The selected-foreground array is built whenever a foreground array was built, so
        // selected cells always have a color to show. The background pair is handled the same way
        // after use_alternating_brush is reset.
        if( data_grid_data.m_row_dependent_foreground || colors_fg != "" )
        {
            Dlgmgr_common.gen_column_brushes( colors_fg,
                grid_columns.Count,
                data_grid_data.m_row_dependent_foreground,
                ref data_grid_data.m_default_row_colors, default_cell_fg );

            if( data_grid_data.m_default_row_colors != null )
            {
                data_grid_data.m_default_row_colors_string = colors_fg;
                use_alternating_brush = true;
            }
        }

        if( use_alternating_brush || colors_sel_fg != "" )
        {
            Dlgmgr_common.gen_column_brushes( colors_sel_fg,
                grid_columns.Count, use_alternating_brush,
                ref data_grid_data.m_default_row_colors_sel, default_cell_fg_sel );

            if( data_grid_data.m_default_row_colors_sel != null )
            {
                data_grid_data.m_default_row_colors_sel_string = colors_sel_fg;
            }
        }

        use_alternating_brush = false;

        if( data_grid_data.m_row_dependent_background || colors_bg != "" )
        {
            Dlgmgr_common.gen_column_brushes( colors_bg,
                grid_columns.Count, data_grid_data.m_row_dependent_background,
                ref data_grid_data.m_default_row_back_colors, null );

            if( data_grid_data.m_default_row_back_colors != null )
            {
                data_grid_data.m_default_row_back_colors_string = colors_bg;
                use_alternating_brush = true;
            }
        }

        if( use_alternating_brush || colors_sel_bg != "" )
        {
            Dlgmgr_common.gen_column_brushes( colors_sel_bg,
                grid_columns.Count, use_alternating_brush,
                ref data_grid_data.m_default_row_back_colors_sel, SystemColors.HighlightBrush );

            if( data_grid_data.m_default_row_back_colors_sel != null )
            {
                data_grid_data.m_default_row_back_colors_sel_string = colors_sel_bg;
            }
        }

        if( data_grid_data.m_row_dependent_font_info || colors_font_info != "" )
        {
            Dlgmgr_common.gen_data_grid_text_font_flags( colors_font_info,
                                                         grid_columns.Count,
                                                         data_grid_data.m_row_dependent_font_info,
                                                         ref data_grid_data.m_default_row_font_weights );

            if( data_grid_data.m_default_row_font_weights != null )
            {
                data_grid_data.m_default_row_font_flags_string = colors_font_info;
            }
        }

        TextAlignment[] data_grid_alignments = null;
        if( param_rows.Length > 5 && param_rows[ 5 ] != "" )
        {
            Dlgmgr_common.gen_data_grid_text_aligns( param_rows[ 5 ], grid_columns.Count, ref data_grid_alignments );
        }

        DataGridLength[] data_grid_sizes = null;
        if( param_rows.Length > 6 && param_rows[ 6 ] != "" )
        {
            Dlgmgr_common.gen_data_grid_column_sizes( param_rows[ 6 ], grid_columns.Count, ref data_grid_sizes );
        }

        bool want_cell_tooltips = true;
        // want_cell_tooltips is always true, so this block always runs and every column gets the
        // cell tooltip handler.
        if( want_cell_tooltips ||
            data_grid_data.m_default_row_colors != null || data_grid_data.m_default_row_colors_sel != null ||
            data_grid_data.m_default_row_back_colors != null || data_grid_data.m_default_row_back_colors_sel != null ||
            data_grid_data.m_default_row_font_weights != null ||
            data_grid_alignments != null || data_grid_sizes != null )
        {
            EventSetter tooltip_opening_setter = null;
            Setter tooltip_setter = null;
            if( want_cell_tooltips )
            {
                //  Each cell's text block gets the same dynamic tool tip handler
                tooltip_opening_setter = new EventSetter( FrameworkElement.ToolTipOpeningEvent,
                    new ToolTipEventHandler( ( object s, ToolTipEventArgs e ) =>
                    {
                        datagrid_tooltip_opening_handler( s, e, p_datagrid );
                    } ) );
                // An empty ToolTip value is needed because WPF raises ToolTipOpening only for
                // elements that have a ToolTip set; the handler replaces it with the real tip.
                tooltip_setter = new Setter( ToolTipService.ToolTipProperty, "" );
            }

            Style text_align_style = null;
            //  A retargeted dialog has no window: its target control holds the resources.
            ResourceDictionary merged_dictionary = data_grid_data.m_wpf_dlg_resource.m_wpf_window != null
                ? data_grid_data.m_wpf_dlg_resource.m_wpf_window.Resources
                : data_grid_data.m_wpf_dlg_resource.m_retarget_control.Resources;
            // Looks for a type-keyed DataGridColumnHeader style in the merged dictionaries, so
            // right-aligned or centered headers keep the shared header look. With several matches
            // the last one wins, and with none, headers are based on no style.
            if( merged_dictionary != null && merged_dictionary.MergedDictionaries != null )
            {
                foreach( ResourceDictionary dictionary in merged_dictionary.MergedDictionaries )
                {
                    foreach( DictionaryEntry entry in dictionary )
                    {
                        if( entry.Key is Type && entry.Value is Style )
                        {
                            Type style_type = entry.Key as Type;
                            Style style_from_common_dictionary = entry.Value as Style;
                            if( style_type == typeof( DataGridColumnHeader ) &&
                                style_from_common_dictionary.TargetType == typeof( DataGridColumnHeader ) )
                            {
                                text_align_style = entry.Value as Style;
                            }
                        }
                    }
                }
            }

            for( int column_index = 0; column_index < grid_columns.Count; column_index++ )
            {
                Setter param_alignment_setter = null;
                // Only non-left alignments get their own header style. Center maps to centered
                // content, and any other alignment maps to right.
                if( data_grid_alignments != null && data_grid_alignments[ column_index ] != TextAlignment.Left )
                {
                    Style new_column_style = text_align_style;
                    param_alignment_setter = new Setter( TextBlock.TextAlignmentProperty, data_grid_alignments[ column_index ] );

                    Style new_col_header_style = new Style( typeof( DataGridColumnHeader ), new_column_style );

                    Setter new_col_header_setter;
                    if( data_grid_alignments[ column_index ] == TextAlignment.Center )
                    {
                        new_col_header_setter = new Setter( Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center );
                    }
                    else
                    {
                        new_col_header_setter = new Setter( Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Right );
                    }
                    new_col_header_style.Setters.Add( new_col_header_setter );

                    grid_columns[ column_index ].HeaderStyle = new_col_header_style;
                }
                // Per-column index suffix for the row's arrays; for example, [2] binds
                // m_row_colors[2] for the third column.
                string param_row_prop_string = "[" + column_index.ToString() + "]";
                Style data_row_cell_style = new Style( typeof( DataGridCell ));

                if( data_grid_data.m_default_row_colors != null )
                {
                    //  Per-cell foreground from source path m_row_colors[N]
                    string src_path = "m_row_colors" + param_row_prop_string;
                    Binding row_foreground_binding = new Binding( src_path );

                    Setter set_per_column_fg_setter = new Setter( Control.ForegroundProperty, row_foreground_binding );

                    data_row_cell_style.Setters.Add( set_per_column_fg_setter );
                }

                if( data_grid_data.m_default_row_back_colors != null )
                {
                    //  Per-cell background from source path m_row_back_colors[N]
                    string src_path = "m_row_back_colors" + param_row_prop_string;
                    Binding row_background_binding = new Binding( src_path );

                    Setter set_per_column_back_setter = new Setter( Control.BackgroundProperty, row_background_binding );

                    data_row_cell_style.Setters.Add( set_per_column_back_setter );
                }

                if( data_grid_data.m_default_row_colors_sel != null )
                {
                    DataTrigger selected_fg_trigger = get_selected_trigger( "m_row_colors_sel" + param_row_prop_string,
                                                                            Control.ForegroundProperty );
                    data_row_cell_style.Triggers.Add( selected_fg_trigger );
                }

                if( data_grid_data.m_default_row_back_colors_sel != null )
                {
                    DataTrigger selected_bg_trigger = get_selected_trigger( "m_row_back_colors_sel" + param_row_prop_string,
                                                                            Control.BackgroundProperty );
                    data_row_cell_style.Triggers.Add( selected_bg_trigger );

                    // A custom selected background also removes the cell border.
                    Setter param_data_row_border = new Setter( Control.BorderThicknessProperty, new Thickness( 0 ) );
                    data_row_cell_style.Setters.Add( param_data_row_border );
                }

                if( data_grid_data.m_default_row_font_weights != null )
                {
                    //  Per-cell font weight from source path m_row_font_weights[N]
                    string src_path = "m_row_font_weights" + param_row_prop_string;
                    Binding row_font_weight_binding = new Binding( src_path );

                    Setter set_per_column_weight_setter = new Setter( Control.FontWeightProperty, row_font_weight_binding );

                    data_row_cell_style.Setters.Add( set_per_column_weight_setter );
                }

                // A cell style is assigned only when it has something to set, so plain columns
                // keep the default style.
                if( data_row_cell_style.Setters.Count > 0 || data_row_cell_style.Triggers.Count > 0 )
                {
                    grid_columns[ column_index ].CellStyle = data_row_cell_style;
                }

                if( data_grid_sizes != null )
                {
                    grid_columns[ column_index ].Width = data_grid_sizes[ column_index ];
                }

                //  TextBlock.TextAlignment is not inherited into the cell text blocks, so
                //  the alignment and tool tip setters are put into explicit text block styles.

                DataGridColumn data_grid_column = grid_columns[ column_index ];

                DataGridTemplateColumn data_grid_template_column = data_grid_column as DataGridTemplateColumn;
                if( data_grid_template_column != null )
                {
                    // Only direct children of the template's root Grid are visited, which is where
                    // reset_datagrid placed the cell TextBlock.
                    for( FrameworkElementFactory child = data_grid_template_column.CellTemplate.VisualTree.FirstChild;
                         child != null; child = child.NextSibling )
                    {
                        if( child.Type == typeof( TextBlock ) )
                        {
                            // Based on the text column's default element style, so cells keep
                            // their usual look while adding the alignment and the tooltip handler.
                            Style textblock_style_no_useresource = new Style( typeof( TextBlock ), DataGridTextColumn.DefaultElementStyle );
                            if( param_alignment_setter != null )
                            {
                                textblock_style_no_useresource.Setters.Add( param_alignment_setter );
                            }
                            if( tooltip_opening_setter != null )
                            {
                                textblock_style_no_useresource.Setters.Add( tooltip_opening_setter );
                                textblock_style_no_useresource.Setters.Add( tooltip_setter );
                            }
                            child.SetValue( FrameworkElement.StyleProperty, textblock_style_no_useresource );
                        }
                    }
                }
                else
                {
                    DataGridTextColumn text_column = data_grid_column as DataGridTextColumn;
                    if( text_column != null )
                    {
                        if( param_alignment_setter != null || tooltip_opening_setter != null )
                        {
                            Style x_base_template_style = new Style( typeof( TextBlock ), DataGridTextColumn.DefaultElementStyle );
                            if( param_alignment_setter != null )
                            {
                                x_base_template_style.Setters.Add( param_alignment_setter );
                            }
                            if( tooltip_opening_setter != null )
                            {
                                x_base_template_style.Setters.Add( tooltip_opening_setter );
                                x_base_template_style.Setters.Add( tooltip_setter );
                            }
                            text_column.ElementStyle = x_base_template_style;
                        }
                    }

                }
            }
        }
        return true;
    }

    /// <summary>
    /// Collects elements of type T depth-first, in visual order; the children of a matching element
    /// are not searched. A DataGrid or ScrollViewer that has no visual children gets its template
    /// applied here.
    /// </summary>
    private void get_visual_child_collection<T>( DependencyObject p_parent, List<T> p_visual_collection )
        where T : Visual
    {
        int child_count = VisualTreeHelper.GetChildrenCount( p_parent );

        if( child_count == 0 )
        {
            if( p_parent is DataGrid )
            {
                ((DataGrid) p_parent).ApplyTemplate();
            }
            else if( p_parent is ScrollViewer )
            {
                ((ScrollViewer) p_parent).ApplyTemplate();
            }
        }
        for( int child_index = 0; child_index < child_count; child_index++ )
        {
            DependencyObject child = VisualTreeHelper.GetChild( p_parent, child_index );

            if( child is T )
            {
                p_visual_collection.Add( child as T );
            }
            else if( child != null )
            {
                get_visual_child_collection( child, p_visual_collection );
            }
        }
    }

    /// <summary>
    /// The template is applied first, so a grid that has not been rendered yet has header elements
    /// to find.
    /// </summary>
    private List<DataGridColumnHeader> get_datagrid_column_headers( DataGrid p_datagrid )
    {
        List<DataGridColumnHeader> return_value = new List<DataGridColumnHeader>();

        if( VisualTreeHelper.GetChildrenCount( p_datagrid ) == 0 )
        {
            p_datagrid.ApplyTemplate();
        }

        get_visual_child_collection<DataGridColumnHeader>( p_datagrid, return_value );
        return return_value;
    }

    /// <summary>
    /// Linear search. Returns null when the header list is null or no header belongs to p_column.
    /// </summary>
    private DataGridColumnHeader find_column_header( List<DataGridColumnHeader> p_column_headers, DataGridColumn p_column )
    {
        if( p_column_headers == null )
        {
            return null;
        }
        foreach( DataGridColumnHeader column_header in p_column_headers )
        {
            if( column_header.Column == p_column )
            {
                return column_header;
            }
        }
        return null;
    }

    /// <summary>
    /// Delegates to Dlgmgr_common, with the system text and highlight brushes as defaults.
    /// </summary>
    public void set_datagrid_row_colors( int p_dlg_control_id, int p_row_num, string p_colors_info )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        if( datagrid == null )
        {
            return;
        }

        Dlgmgr_common.set_datagrid_row_colors( datagrid, p_row_num,
                                               p_colors_info,
                                               /* p_set_alternating_colors: */ true,
                                               /* p_text_color: */ SystemColors.ControlTextBrush,
                                               /* p_text_color_sel: */ SystemColors.HighlightTextBrush,
                                               /* p_back_color_sel: */ SystemColors.HighlightBrush );
    }


    /// <summary>
    /// Writes one line of an ItemsControl that was reset by reset_items_control. A row number at or
    /// past the end appends, so row 10 on a list of 3 becomes row 3.
    /// </summary>
    private void set_one_items_control_row( ItemsControl p_items_control, int p_row_num, string p_row_text )
    {
        System.Collections.ObjectModel.ObservableCollection<String> items_owner
                                            = (System.Collections.ObjectModel.ObservableCollection<String>) p_items_control.ItemsSource;

        //  Column separators are shown as spaces
        string row_string = p_row_text.Replace( '\u000C', ' ' );
        if( p_row_num >= items_owner.Count )
        {
            items_owner.Add( row_string );
        }
        else
        {
            items_owner[ p_row_num ] = row_string;
        }

        if( p_row_num == 15 )
        {
            items_control_scroll_into_view( p_items_control, p_row_num );
        }
    }


    public void set_one_datagrid_row( int p_dlg_control_id, int p_row_num, string p_row_text, int p_set_row_flags, int p_val_color_icon_1, int p_val_color_icon_2 )
    {
        object dlg_control = get_object_for_handle( p_dlg_control_id );
        DataGrid datagrid = dlg_control as DataGrid;
        if( datagrid != null )
        {
            set_one_datagrid_row( datagrid, p_row_num, p_row_text, p_set_row_flags, p_val_color_icon_1, p_val_color_icon_2 );
        }
        else
        {
            ItemsControl items_control = dlg_control as ItemsControl;
            if( items_control != null )
            {
                set_one_items_control_row( items_control, p_row_num, p_row_text );
            }
        }
    }

    /// <summary>
    /// Stores a row built by Dlgmgr_common at its position, appending when p_row_num is at or past
    /// the end. Bit 0 of p_set_row_flags checks the row in check box mode, and selects it
    /// otherwise. Selection happens only when appending, not when replacing, and never for a
    /// no-selection grid. Returns false when the row could not be built.
    /// </summary>
    public bool set_one_datagrid_row( DataGrid p_datagrid, int p_row_num, string p_row_text, int p_set_row_flags, int p_val_color_icon_1, int p_val_color_icon_2 )
    {
        Data_grid_row data_grid_row = Dlgmgr_common.set_one_datagrid_row( p_datagrid,
            p_row_num, p_row_text, p_set_row_flags, p_val_color_icon_1, p_val_color_icon_2 );

        if( data_grid_row == null )
        {
            return false;
        }

        Datagrid_tag_data tag_data = p_datagrid.Tag as Datagrid_tag_data;
        data_grid_row.m_is_checked = false;

        //  Bit 1 of p_set_row_flags selects the row
        if( tag_data.m_select_by_checkbox && (p_set_row_flags & 1) != 0 )
        {
            data_grid_row.m_is_checked = true;
        }

        Data_grid_row_list items_owner = (Data_grid_row_list) p_datagrid.ItemsSource;
        if( p_row_num >= items_owner.Count )
        {
            items_owner.Add( data_grid_row );

            if( !tag_data.m_no_selection && (p_set_row_flags & 1) != 0 &&
                ! tag_data.m_select_by_checkbox )
            {
                // Selection changes made here are muted, so the owner is not told about a
                // selection it made itself.
                tag_data.m_ignore_selection_changes = true;
                if( p_datagrid.SelectionMode == DataGridSelectionMode.Single )
                {
                    p_datagrid.SelectedItem = data_grid_row;
                    // The queued action runs after the selection change in progress finishes. It
                    // clears and resets the selection, so this row stays selected.
                    if( tag_data.m_in_selection_changed_handler )
                    {
                        //  Reapply the selection after the current selection change completes
                        Dispatcher.CurrentDispatcher.BeginInvoke( new Action( () =>
                        {
                            tag_data.m_ignore_selection_changes = true;
                            p_datagrid.SelectedItem = null;
                            p_datagrid.SelectedItem = data_grid_row;
                            tag_data.m_ignore_selection_changes = false;
                        } ), new object[] { } );
                    }
                }
                else
                {
                    p_datagrid.SelectedItems.Add( data_grid_row );
                    if( tag_data.m_in_selection_changed_handler )
                    {
                        //  Reapply the selection after the current selection change completes
                        Dispatcher.CurrentDispatcher.BeginInvoke( new Action( () =>
                        {
                            tag_data.m_ignore_selection_changes = true;
                            p_datagrid.SelectedItems.Remove( data_grid_row );
                            p_datagrid.SelectedItems.Add( data_grid_row );
                            Keyboard.Focus( p_datagrid );
                            tag_data.m_ignore_selection_changes = false;
                        } ), new object[] { } );
                    }
                }
                tag_data.m_ignore_selection_changes = false;
            }
        }
        else
        {
            items_owner[ p_row_num ] = data_grid_row;
        }
        return true;
    }

    /// <summary>
    /// Appends or replaces the ComboBoxItem at p_row_num, and bit 0 of p_is_disabled disables it.
    /// p_rgb packs red in the low byte, then green, then blue, so 0x0000FF is pure red. A value of
    /// 0 leaves the background as it is.
    /// </summary>
    public void set_one_combobox_row( int p_dlg_control_id, int p_row_num, string p_row_text,
                                      int p_is_disabled, int p_rgb )
    {
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;
        if( combo_box != null )
        {
            ComboBoxItem combo_box_item = null;
            if( combo_box.Items.Count <= p_row_num )
            {
                combo_box_item = new ComboBoxItem();
                combo_box_item.Content = p_row_text;
                combo_box.Items.Add( combo_box_item );
            }
            else
            {
                combo_box_item = (ComboBoxItem) combo_box.Items.GetItemAt( p_row_num );
                combo_box_item.Content = p_row_text;
            }

            if( ( p_is_disabled & 1 ) == 0 )
            {
                combo_box_item.IsEnabled = true;
            }
            else
            {
                combo_box_item.IsEnabled = false;
            }

            if( p_rgb != 0 )
            {
                byte red_param = (byte) ( p_rgb & 255 );
                byte green_param = (byte) ( ( p_rgb >> 8) & 255 );
                byte blue_param = (byte) ( ( p_rgb >> 16) & 255 );
                combo_box_item.Background = new SolidColorBrush( Color.FromArgb( 255, red_param, green_param, blue_param ) );
            }
        }
    }

    /// <summary>
    /// Position of the first item whose content equals the text exactly. Returns -1 when no item
    /// matches or the handle is not a combo box.
    /// </summary>
    public int get_combobox_desc_index( int p_dlg_control_id, string p_item_desc )
    {
        int return_value = -1;
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;
        if( combo_box != null )
        {
            int index = 0;
            foreach( var item in combo_box.Items )
            {
                if( (string) ((ComboBoxItem) item).Content == p_item_desc )
                {
                    return_value = index;
                    break;
                }
                index++;
            }
        }
        return return_value;
    }

    /// <summary>
    /// An editable combo box outside a selection change reports its typed text. Otherwise the
    /// selected item's string content is returned, or an empty string when nothing is selected.
    /// </summary>
    public bool get_combobox_sel( int p_dlg_control_id, out string p_contents )
    {
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;
        p_contents = "";
        if( combo_box != null )
        {
            Dlgmgr_tag_data extension = (Dlgmgr_tag_data) combo_box.Tag;
            if( combo_box.IsEditable && !extension.m_in_combobox_selection )
            {
                p_contents = combo_box.Text;
            }
            else
            {
                ComboBoxItem combo_box_item = combo_box.SelectedItem as ComboBoxItem;
                if( combo_box_item != null )
                {
                    p_contents = combo_box_item.Content as string;
                }
            }
        }
        return true;
    }

    public void get_combobox_sel_index( int p_dlg_control_id, out int index )
    {
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;
        index = -1;
        if( combo_box != null )
        {
            index = combo_box.SelectedIndex;
        }
    }

    /// <summary>
    /// Negative indexes are ignored. The change is muted, so it raises no selection event to the
    /// owner.
    /// </summary>
    public void set_combobox_sel_index(  int p_dlg_control_id, int index )
    {
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;
        if( combo_box != null && index > -1)
        {
            Dlgmgr_tag_data extension = (Dlgmgr_tag_data) combo_box.Tag;
            if( extension != null )
            {
                extension.m_ignore_selection_changes = true;
                combo_box.SelectedIndex = index;
                extension.m_ignore_selection_changes = false;
            }
        }
    }

    public void set_combobox_item( int p_dlg_control_id, string p_value )
    {
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;
        if( combo_box != null )
        {
            combo_box.Text = p_value;
        }
    }

    /// <summary>
    /// Bit i enables item i. Example: 6 (binary 110) disables item 0 and enables items 1 and 2.
    /// </summary>
    public void set_combobox_item_enables( int p_dlg_control_id, int p_list_enabled_state )
    {
        ComboBox combo_box = get_object_for_handle( p_dlg_control_id ) as ComboBox;

        if( combo_box != null && combo_box.Items != null )
        {
            for( int index = 0; index < combo_box.Items.Count; index++ )
            {
                ComboBoxItem item = (ComboBoxItem) combo_box.Items.GetItemAt( index );
                if( ( p_list_enabled_state >> index & 1 ) == 0 )
                {
                    item.IsEnabled = false;
                }
                else
                {
                    item.IsEnabled = true;
                }
            }
        }
    }

    /// <summary>
    /// A vertical ScrollBar has its minimum at the top, so the range is stored negated, and
    /// get_rangecontrol_value and set_rangecontrol_value negate again. Example: low 0 and high 100
    /// store -100 to 0, and the thumb at the top reads 100.
    /// </summary>
    public void set_slider_range( int p_dlg_control_id, int low, int high )
    {
        RangeBase range_control = get_object_for_handle( p_dlg_control_id ) as RangeBase;
        if( range_control != null )
        {
            ScrollBar scroll_bar_control = range_control as ScrollBar;
            if( scroll_bar_control != null && scroll_bar_control.Orientation == System.Windows.Controls.Orientation.Vertical )
            {
                scroll_bar_control.Minimum = -high;
                scroll_bar_control.Maximum = -low;
            }
            else
            {
                range_control.Minimum = low;
                range_control.Maximum = high;
            }
        }
    }

    /// <summary>
    /// Fills the slider background with a left-to-right gradient. Each int is cast to byte, keeping
    /// its low 8 bits.
    /// </summary>
    public void set_slider_gradient( int p_dlg_control_id, int p_red_st, int p_green_st, int p_blue_st,
                                     int p_red_sp, int p_green_sp, int p_blue_sp )
    {
        Slider slider_control = get_object_for_handle( p_dlg_control_id ) as Slider;
        if( slider_control != null )
        {
            Color startColor = new Color();
            Color endColor = new Color();
            startColor = System.Windows.Media.Color.FromArgb( 255, (byte) p_red_st, (byte) p_green_st, (byte) p_blue_st );
            endColor = System.Windows.Media.Color.FromArgb( 255, (byte) p_red_sp, (byte) p_green_sp, (byte) p_blue_sp );
            LinearGradientBrush myBrush = new LinearGradientBrush( startColor, endColor, 0.0 );
            myBrush.StartPoint = new Point( 0, 0.5 );
            myBrush.EndPoint = new Point( 1, 0.5 );
            slider_control.Background = myBrush;
        }
    }

    /// <summary>
    /// p_rgb holds R, G, B triples, and leftover values are ignored. With two or more colors, the
    /// stops spread over the thumb's travel, from half a thumb width inside the left edge to half a
    /// thumb width inside the right, with the end colors held out to the edges. One color fills
    /// solidly, and no color uses the system control color.
    /// </summary>
    public void set_slider_gradient( int p_dlg_control_id, List<int> p_rgb )
    {
        Slider slider_control = get_object_for_handle( p_dlg_control_id ) as Slider;
        if( slider_control == null )
        {
            return;
        }

        // half_thumb_width holds the full system thumb width, and the stop positions use half of
        // it.
        double control_width = slider_control.ActualWidth;
        double half_thumb_width = SystemParameters.HorizontalScrollBarThumbWidth;
        double range_length = control_width - half_thumb_width;
        if( range_length < 2 )
        {
            // A slider with under 2 units of travel, such as one not laid out yet, uses 256, so
            // the stop arithmetic still has a span.
            range_length = 256;
        }

        LinearGradientBrush slider_gradient = new LinearGradientBrush();
        if( slider_gradient == null )
        {
            return;
        }

        int num_colors = p_rgb.Count / 3;
        int get_ofst = 0;
        if( num_colors > 1 )
        {
            Color first_color = new Color();
            first_color.A = 255;
            first_color.R = (byte) p_rgb[ 0 ];
            first_color.G = (byte) p_rgb[ 1 ];
            first_color.B = (byte) p_rgb[ 2 ];

            Color last_color = new Color();
            last_color.A = 255;
            last_color.R = (byte) p_rgb[ 3 * ( num_colors - 1 ) ];
            last_color.G = (byte) p_rgb[ 3 * ( num_colors - 1 ) + 1 ];
            last_color.B = (byte) p_rgb[ 3 * ( num_colors - 1 ) + 2 ];

            slider_gradient.GradientStops.Add( new GradientStop( first_color, 0 ) );
            slider_gradient.GradientStops.Add( new GradientStop( first_color, ( half_thumb_width / 2 - 1 ) / control_width ) );
            for( int index = 0; index < num_colors; index++ )
            {
                Color this_color = new Color();
                this_color.A = 255;
                this_color.R = (byte) p_rgb[ get_ofst++ ];
                this_color.G = (byte) p_rgb[ get_ofst++ ];
                this_color.B = (byte) p_rgb[ get_ofst++ ];
                // Example: width 216, thumb 16 and three colors give a travel of 200, with stops
                // at (8 + 0)/216, (8 + 100)/216 and (8 + 200)/216, about 0.037, 0.5 and 0.963.
                slider_gradient.GradientStops.Add( new GradientStop( this_color, ( half_thumb_width / 2 + index * range_length / ( num_colors - 1 ) ) / control_width ) );
            }
            slider_gradient.GradientStops.Add( new GradientStop( last_color, ( control_width - half_thumb_width / 2 + 1 ) / control_width ) );
            slider_gradient.GradientStops.Add( new GradientStop( last_color, 1 ) );
        }
        else
        {
            Color this_color = new Color();
            if( num_colors == 1 )
            {
                this_color.A = 255;
                this_color.R = (byte) p_rgb[ 0 ];
                this_color.G = (byte) p_rgb[ 1 ];
                this_color.B = (byte) p_rgb[ 2 ];
            }
            else
            {
                this_color = SystemColors.ControlColor;
            }
            slider_gradient.GradientStops.Add( new GradientStop( this_color, 0 ) );
            slider_gradient.GradientStops.Add( new GradientStop( this_color, 1 ) );
        }
        slider_gradient.StartPoint = new Point( 0, 0 );
        slider_gradient.EndPoint = new Point( 1, 0 );

        slider_control.Background = slider_gradient;
    }

    /// <summary>
    /// The same travel length that set_slider_gradient uses; 0 for unknown handles.
    /// </summary>
    public double get_slider_client_width( int p_dlg_control_id )
    {
        Slider slider_control = get_object_for_handle( p_dlg_control_id ) as Slider;
        if( slider_control == null )
        {
            return 0;
        }
        return slider_control.ActualWidth - SystemParameters.HorizontalScrollBarThumbWidth;
    }

    public void set_slider_ticfreq( int p_dlg_control_id, int ticfreq )
    {
        Slider slider_control = get_object_for_handle( p_dlg_control_id ) as Slider;
        if( slider_control != null )
        {
            slider_control.TickFrequency = ticfreq;
        }
    }

    public int get_rangecontrol_value( int p_dlg_control_id )
    {
        return get_rangecontrol_value( get_object_for_handle( p_dlg_control_id ) );
    }

    /// <summary>
    /// Convert.ToInt32 rounds to the nearest integer, with halves going to even. Vertical scroll
    /// bars are negated back, matching set_slider_range.
    /// </summary>
    public static int get_rangecontrol_value( object p_dlg_control )
    {
        RangeBase range_control = p_dlg_control as RangeBase;
        int long_return = 0;
        if( range_control != null )
        {
            long_return = Convert.ToInt32( range_control.Value );
            ScrollBar scroll_bar_control = range_control as ScrollBar;
            if( scroll_bar_control != null && scroll_bar_control.Orientation == System.Windows.Controls.Orientation.Vertical )
            {
                long_return = -long_return;
            }
        }
        return long_return;
    }

    /// <summary>
    /// Same as set_rangecontrol_value.
    /// </summary>
    public void set_slider_value(  int p_dlg_control_id, int value )
    {
        set_rangecontrol_value( p_dlg_control_id, value );
    }

    /// <summary>
    /// Negated for vertical scroll bars. WPF coerces values outside the range to the nearest limit.
    /// </summary>
    public void set_rangecontrol_value( int p_dlg_control_id, int value )
    {
        RangeBase range_control = get_object_for_handle( p_dlg_control_id ) as RangeBase;
        if( range_control != null )
        {
            ScrollBar scroll_bar_control = range_control as ScrollBar;
            if( scroll_bar_control != null && scroll_bar_control.Orientation == System.Windows.Controls.Orientation.Vertical )
            {
                range_control.Value = -value;
            }
            else
            {
                range_control.Value = value;
            }
        }
    }

    public int get_datagrid_sel_index( int p_dlg_control_id )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        int return_value = -1;
        if( datagrid != null )
        {
            return_value = get_datagrid_selected_item_index( datagrid.SelectedItem );
        }
        return return_value;
    }

    /// <summary>
    /// In check box mode the answer is the checked state of the row at that list position.
    /// Otherwise the selected rows are searched for that dlgmgr index. Returns false for unknown
    /// grids and for positions past the end.
    /// </summary>
    public bool is_datagrid_row_selected( int p_dlg_control_id, int p_row_num )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        if( datagrid != null )
        {
            Datagrid_tag_data tag_data = datagrid.Tag as Datagrid_tag_data;
            if( tag_data == null )
            {
                return false;
            }

            Data_grid_row_list items_source = (Data_grid_row_list) datagrid.ItemsSource;
            if( p_row_num >= items_source.Count )
            {
                return false;
            }

            if( tag_data.m_select_by_checkbox )
            {
                return items_source[ p_row_num ].m_is_checked == true;
            }

            foreach( var item in datagrid.SelectedItems )
            {
                if( ( (Data_grid_row) item ).m_dlgmgr_index == p_row_num )
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Does nothing for a no-selection or check box grid, or for a row past the end. Single mode
    /// replaces the selection, extended mode adds to it, and deselecting removes only that row.
    /// </summary>
    public void select_datagrid_row( int p_dlg_control_id, int p_row_num, bool p_selected )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        if( datagrid != null )
        {
            Datagrid_tag_data tag_data = datagrid.Tag as Datagrid_tag_data;

            if( tag_data == null || tag_data.m_no_selection )
            {
                return;
            }

            if( tag_data.m_select_by_checkbox )
            {
                return;
            }

            Data_grid_row_list items_owner = (Data_grid_row_list) datagrid.ItemsSource;
            if( p_row_num >= items_owner.Count )
            {
                return;
            }

            Data_grid_row row = items_owner[ p_row_num ];

            if( p_selected )
            {
                if( datagrid.SelectionMode == DataGridSelectionMode.Single )
                {
                    datagrid.SelectedItem = row;
                }
                else
                {
                    datagrid.SelectedItems.Add( row );
                }
            }
            else
            {
                datagrid.SelectedItems.Remove( row );
            }
        }
    }

    /// <summary>
    /// Works only once the container for that row has been generated; otherwise nothing happens.
    /// </summary>
    private void items_control_scroll_into_view( ItemsControl p_items_control, int p_row_num )
    {
        ContentPresenter presenter = p_items_control.ItemContainerGenerator.ContainerFromIndex( p_row_num ) as ContentPresenter;

        if( presenter != null )
        {
            presenter.BringIntoView( );
        }
    }

    /// <summary>
    /// For a plain items control, scrolls to the row's container. For a grid: check box mode
    /// scrolls to the row, a grid with nothing selected does nothing, single mode scrolls to the
    /// selected row whatever p_row_num is, and extended mode scrolls to the given row.
    /// </summary>
    public void datagrid_scroll_into_view( int p_dlg_control_id, int p_row_num )
    {
        object dlg_control = get_object_for_handle( p_dlg_control_id );
        DataGrid datagrid = dlg_control as DataGrid;
        if( datagrid == null )
        {
            ItemsControl items_control = dlg_control as ItemsControl;
            if( items_control != null )
            {
                items_control_scroll_into_view( items_control, p_row_num );
            }
            return;
        }

        Datagrid_tag_data tag_data = datagrid.Tag as Datagrid_tag_data;
        if( tag_data == null || tag_data.m_no_selection )
        {
            return;
        }

        Data_grid_row_list view_source = datagrid.ItemsSource as Data_grid_row_list;
        if( tag_data.m_select_by_checkbox )
        {
            if( view_source != null && p_row_num < view_source.Count )
            {
                datagrid.ScrollIntoView( view_source[ p_row_num ] );
            }
            return;
        }

        if( datagrid.SelectedItem == null )
        {
            return;
        }

        if( datagrid.SelectionMode == DataGridSelectionMode.Single )
        {
            datagrid.ScrollIntoView( datagrid.SelectedItem );
        }
        else
        {
            if( view_source != null && p_row_num < view_source.Count )
            {
                datagrid.ScrollIntoView( view_source[ p_row_num ] );
            }
        }
    }

    /// <summary>
    /// Clears the selection without telling the owner. Check box grids keep their checks.
    /// </summary>
    public void clear_datagrid( int p_dlg_control_id )
    {
        DataGrid datagrid = get_object_for_handle( p_dlg_control_id ) as DataGrid;
        if( datagrid != null )
        {
            Datagrid_tag_data tag_data = datagrid.Tag as Datagrid_tag_data;
            if( tag_data != null && ! tag_data.m_select_by_checkbox )
            {
                tag_data.m_ignore_selection_changes = true;
                datagrid.UnselectAll();
                tag_data.m_ignore_selection_changes = false;
            }
        }
    }

    /// <summary>
    /// Matches the page by identity against each TabItem's content. Returns -1 when the page is not
    /// a tab of this control.
    /// </summary>
    public int get_tab_index( int p_dlg_control_id, int p_tab_object_id )
    {
        TabControl tab_control = get_object_for_handle( p_dlg_control_id ) as TabControl;
        if( tab_control != null )
        {
            UserControl tab_page = (UserControl) get_object_for_handle( p_tab_object_id );

            for( int index = 0; index < tab_control.Items.Count; index++ )
            {
                if( ( tab_control.Items[index] as TabItem ).Content == tab_page )
                {
                    return index;
                }
            }
        }
        return -1;
    }

    public int get_tab_selected_index( int p_dlg_control_id )
    {
        TabControl tab_control = get_object_for_handle( p_dlg_control_id ) as TabControl;
        if( tab_control != null )
        {
            return tab_control.SelectedIndex;
        }
        return -1;
    }

    /// <summary>
    /// Returns true whenever the page is found, with an empty title if its header is null.
    /// </summary>
    public bool get_tab_title_name( int p_dlg_control_id, int p_tab_object_id, out string p_tab_title )
    {
        p_tab_title = "";
        TabControl tab_control = get_object_for_handle( p_dlg_control_id ) as TabControl;
        if( tab_control != null )
        {
            UserControl tab_page = get_object_for_handle( p_tab_object_id ) as UserControl;

            for( int index = 0; index < tab_control.Items.Count; index++ )
            {
                TabItem tab_item = tab_control.Items[index] as TabItem;
                if( tab_item.Content == tab_page )
                {
                    if( tab_item.Header != null )
                    {
                        string tab_string = tab_item.Header.ToString();
                        p_tab_title = tab_string;
                    }
                    return true;
                }
            }
        }
        return false;
    }

    public bool set_tab_title_name( int p_dlg_control_id, int p_tab_object_id, string p_tab_title )
    {
        TabControl tab_control = get_object_for_handle( p_dlg_control_id ) as TabControl;
        if( tab_control != null )
        {
            UserControl tab_page = get_object_for_handle( p_tab_object_id ) as UserControl;

            for( int index = 0; index < tab_control.Items.Count; index++ )
            {
                TabItem tab_item = tab_control.Items[index] as TabItem;
                if( tab_item.Content == tab_page )
                {
                    tab_item.Header = p_tab_title;
                    return true;
                }
            }
        }
        return false;
    }

    public bool get_window_title( int p_dlg_control_id, out string p_window_title )
    {
        p_window_title = "";
        Wpf_dialog_resource dialog_resource = get_object_for_handle( p_dlg_control_id ) as Wpf_dialog_resource;
        if( dialog_resource != null )
        {
            Window window = dialog_resource.m_wpf_window;
            if( window != null )
            {
                p_window_title = window.Title;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false only for unknown handles and for indexes past the last tab.
    /// </summary>
    public bool set_tab_index( int p_dlg_control_id, int index )
    {
        TabControl tab_control = get_object_for_handle( p_dlg_control_id ) as TabControl;
        if( tab_control != null && index <= tab_control.Items.Count - 1)
        {
            tab_control.SelectedIndex = index;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Exact-key lookup. Unlike element localization, the name is not lowercased.
    /// </summary>
    public bool get_translation( string p_uid_name, out string p_translation )
    {
        return m_localization_dict.TryGetValue(p_uid_name, out p_translation);
    }

    /// <summary>
    /// Adds a user control as a tab page. On first use, the dialog's TabControl named TAB is looked
    /// up and cached, together with a wizard title from the header_title resource, which the
    /// translation of uid_header_title overrides. The page's title resource becomes the tab header,
    /// and the wizard title is written into an element named ID_HEADER_TITLE inside the new tab.
    /// </summary>
    public void add_tab( int p_dialog_resource_id, int p_control_id, int p_insert_index,
                         bool p_hide_tab_headers )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        TabControl tab_control = null;
        if( dialog_resource != null )
        {
            //  The tab control is the window element named "TAB"
            tab_control = dialog_resource.m_tab_control;
            if( tab_control == null )
            {
                Window window = dialog_resource.m_wpf_window;
                tab_control = window.FindName( "TAB" ) as TabControl;
                if( tab_control != null )
                {
                    string window_title = window.TryFindResource( "header_title" ) as string;

                    string uid_header_title = window.TryFindResource( "uid_header_title" ) as string;
                    string translation;
                    if( uid_header_title != null && m_localization_dict.TryGetValue( uid_header_title, out translation ) )
                    {
                        window_title = translation;
                    }
                    dialog_resource.m_tab_control = tab_control;
                    dialog_resource.m_wizard_title = window_title;
                }
            }
        }

        UserControl new_content = (UserControl) get_object_for_handle( p_control_id );
        if( new_content != null && tab_control != null )
        {
            if( new_content.Parent != null )
            {
                return;                 //  Avoid exception "This control already has a parent"
            }
            TabItem new_tab_item = new TabItem();
            new_tab_item.Content = new_content;
            object item_title = new_content.TryFindResource( "title" );
            if( item_title is string)
            {
                new_tab_item.Header = (string) item_title;
            }

            if( dialog_resource.m_wizard_title != null )
            {
                FrameworkElement title_element = Dlgmgr_common.FindChild( new_tab_item, "ID_HEADER_TITLE" );
                if( title_element != null )
                {
                    // The title string is non-null, so element_text writes rather than reads.
                    element_text( title_element, ref dialog_resource.m_wizard_title );
                }
            }

            if( p_hide_tab_headers )
            {
                new_tab_item.Visibility = Visibility.Collapsed;
            }

            // -1 appends; any other index inserts at that position.
            if( p_insert_index != -1 )
            {
                tab_control.Items.Insert( p_insert_index, new_tab_item );
            }
            else
            {
                tab_control.Items.Add( new_tab_item );
            }
        }
    }

    /// <summary>
    /// Detaches the page's content before removing its tab, so the control can be added again
    /// later.
    /// </summary>
    public void remove_tab( int p_dlg_resource_id, int p_tab_object_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dlg_resource_id );
        if( dialog_resource != null && dialog_resource.m_tab_control != null )
        {
            UserControl tab_page = (UserControl) get_object_for_handle( p_tab_object_id );

            for( int index = 0; index < dialog_resource.m_tab_control.Items.Count; index++ )
            {
                TabItem tab_item = dialog_resource.m_tab_control.Items[index] as TabItem;
                if( tab_item.Content == tab_page )
                {
                    tab_item.Content = null;

                    dialog_resource.m_tab_control.Items.Remove( tab_item );
                }
            }
        }
    }

    /// <summary>
    /// Only a solid brush on a TextBlock or TextBox is reported; everything else returns all zeros.
    /// </summary>
    public void get_foreground_color( int p_dlg_control_id,
                                      out byte p_transp, out byte p_red, out byte p_green, out byte p_blue )
    {
        p_transp = 0;
        p_red = 0;
        p_green = 0;
        p_blue = 0;
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null )
        {
            SolidColorBrush solid_color = null;
            if( element is TextBlock )
            {
                solid_color = ( (TextBlock) element ).Foreground as SolidColorBrush;
            }
            else if( element is TextBox )
            {
                solid_color = ( (TextBox) element ).Foreground as SolidColorBrush;
            }
            if( solid_color != null )
            {
                p_transp = solid_color.Color.A;
                p_red = solid_color.Color.R;
                p_green = solid_color.Color.G;
                p_blue = solid_color.Color.B;
            }
        }
    }

    // Saves the original foreground to the tag data the first time a color is set
    // on a TextBox or TextBlock, so set_text can restore it.
    public void set_foreground_color( int p_dlg_control_id, int p_red, int p_green, int p_blue )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null )
        {
            Dlgmgr_tag_data extension = element.Tag as Dlgmgr_tag_data;
            Color color = new Color();
            color.A = 255;
            color.R = (byte) p_red;
            color.G = (byte) p_green;
            color.B = (byte) p_blue;
            TextBlock tb = element as TextBlock;
            if( tb != null )
            {
                if( extension != null && extension.m_original_foreground == null )
                {
                    extension.m_original_foreground = tb.Foreground;
                }
                tb.Foreground = new SolidColorBrush( color );
            }
            else
            {
                TextBox tbox = element as TextBox;
                if( tbox != null )
                {
                    if( extension != null && extension.m_original_foreground == null )
                    {
                        extension.m_original_foreground = tbox.Foreground;
                    }
                    tbox.Foreground = new SolidColorBrush( color );
                }
            }
        }
    }

    /// <summary>
    /// Outer window bounds in device pixels from GetWindowRect, including the frame.
    /// </summary>
    public void get_window_pos( int p_dialog_resource_id, out int p_pos_x, out int p_pos_y, out int p_size_x, out int p_size_y )
    {
        IntPtr hwnd = ( new WindowInteropHelper( ( (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id ) ).m_wpf_window ) ).Handle;

        Win32.RECT dialog_rect;
        dialog_rect = new Win32.RECT();
        Win32.GetWindowRect(hwnd, out dialog_rect);

        p_pos_x = dialog_rect.Left;
        p_pos_y = dialog_rect.Top;
        p_size_x = dialog_rect.Width;
        p_size_y = dialog_rect.Height;
    }

    /// <summary>
    /// Before the window has a handle, the values are only stored in the resource's first-window
    /// fields. Otherwise the window moves without activation or a z-order change, and a zero or
    /// negative size keeps the current size.
    /// </summary>
    public void set_window_pos( int p_dialog_resource_id, int p_pos_x, int p_pos_y, int p_size_x, int p_size_y )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );

        IntPtr hwnd = ( new WindowInteropHelper( dialog_resource.m_wpf_window ) ).Handle;

        if( hwnd == IntPtr.Zero )
        {
            dialog_resource.m_first_window_pos_x = p_pos_x;
            dialog_resource.m_first_window_pos_y = p_pos_y;
            dialog_resource.m_first_window_size_x = p_size_x;
            dialog_resource.m_first_window_size_y = p_size_y;
            return;
        }

        uint flags = Win32.SWP_NOZORDER | Win32.SWP_NOACTIVATE | Win32.SWP_NOOWNERZORDER;

        if( p_size_x <= 0 || p_size_y <= 0 )
        {
            flags |= Win32.SWP_NOSIZE;
        }
        Win32.SetWindowPos( hwnd, IntPtr.Zero, p_pos_x, p_pos_y, p_size_x, p_size_y, flags );
    }

    /// <summary>
    /// Maximizes the dialog on the first monitor whose device name contains p_monitor_name, and
    /// returns 1. A monitor whose bounds already equal the window's restore bounds is skipped.
    /// Returns 0 when no monitor was changed.
    /// </summary>
    public int set_fullscreen( int p_dialog_resource_id, string p_monitor_name )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_wpf_window != null )
        {
            foreach( System.Windows.Forms.Screen monitor in System.Windows.Forms.Screen.AllScreens )
            {
                if( monitor.DeviceName.Contains( p_monitor_name ) )
                {
                    //  Set the dialog matching the monitor dimensions. But if
                    //  the window already matches, do nothing.
                    if( dialog_resource.m_wpf_window.RestoreBounds.Left == monitor.Bounds.Left &&
                        dialog_resource.m_wpf_window.RestoreBounds.Top == monitor.Bounds.Top &&
                        dialog_resource.m_wpf_window.RestoreBounds.Width == monitor.Bounds.Width &&
                        dialog_resource.m_wpf_window.RestoreBounds.Height == monitor.Bounds.Height )
                    {
                        continue;
                    }

                    // The window is hidden during the change so the move and resize are not seen.
                    // The state goes to Normal first, so the new bounds apply before the window is
                    // maximized.
                    dialog_resource.m_wpf_window.Visibility = Visibility.Hidden;
                    dialog_resource.m_wpf_window.WindowState = WindowState.Normal;
                    dialog_resource.m_wpf_window.Left = monitor.Bounds.Left;
                    dialog_resource.m_wpf_window.Top = monitor.Bounds.Top;
                    dialog_resource.m_wpf_window.Width = monitor.Bounds.Width;
                    dialog_resource.m_wpf_window.Height = monitor.Bounds.Height;
                    dialog_resource.m_wpf_window.WindowState = WindowState.Maximized;
                    dialog_resource.m_wpf_window.Visibility = Visibility.Visible;
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Each dialog keeps one DispatcherTimer per id, created with its Tick handler on the first
    /// start. Later starts only stop the timer, set the interval and restart it, so 250 gives a 250
    /// ms period counted from now. Ticks go to dialog_timer_tick with the id.
    /// </summary>
    public void start_timer( int p_dialog_resource_id, int p_milli_seconds, int p_timer_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            DispatcherTimer dispatcher_timer;
            if( !dialog_resource.m_timer_map.TryGetValue( p_timer_id, out dispatcher_timer ) )
            {
                dispatcher_timer = new DispatcherTimer();
                dialog_resource.m_timer_map[ p_timer_id ] = dispatcher_timer;
                dispatcher_timer.Tick += ( object p_sender, EventArgs p_event ) =>
                {
                    dialog_resource.dialog_timer_tick( p_sender, p_event, p_timer_id );
                };
            }
            dispatcher_timer.Stop();
            dispatcher_timer.Interval = new TimeSpan( 0, 0, 0, 0, p_milli_seconds );
            dispatcher_timer.Start();
        }
    }

    /// <summary>
    /// A timer id that was never started is ignored.
    /// </summary>
    public void stop_timer( int p_dialog_resource_id, int p_timer_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        DispatcherTimer dispatcher_timer;
        if( dialog_resource != null && dialog_resource.m_timer_map.TryGetValue( p_timer_id, out dispatcher_timer ) )
        {
            dispatcher_timer.Stop();
        }
    }

    /// <summary>
    /// Stops every timer but keeps them all in the map for later restarts.
    /// </summary>
    public void stop_all_timers( int p_dialog_resource_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            foreach( var pair in dialog_resource.m_timer_map )
            {
                pair.Value.Stop();
            }
        }
    }

    /// <summary>
    /// Returns whether focus actually moved to the control.
    /// </summary>
    public bool set_focus_and_select( int p_dlg_control_id )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        return element != null && element.Focus();
    }

    /// <summary>
    /// Returns zeros unless the control is a Shape with a solid fill.
    /// </summary>
    public void get_shape_fill( int p_dlg_control_id, out byte p_red, out byte p_green, out byte p_blue )
    {
        p_red = 0;
        p_green = 0;
        p_blue = 0;
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null && element is Shape )
        {
            SolidColorBrush solid_color = ((Shape) element).Fill as SolidColorBrush;
            if( solid_color == null )
            {
                return;
            }
            p_red = solid_color.Color.R;
            p_green = solid_color.Color.G;
            p_blue = solid_color.Color.B;
        }
    }

    public void set_shape_fill( int p_dlg_control_id, byte red, byte green, byte blue )
    {
        FrameworkElement element = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( element != null && element is Shape )
        {
            SolidColorBrush solid_color = new SolidColorBrush();
            solid_color.Color = Color.FromRgb( red, green, blue );
            ((Shape) element).Fill = solid_color;
        }
    }

    /// <summary>
    /// A WebBrowser navigates at once. A WebView2 that is still initializing stores the address in
    /// the resource, to be used once initialization completes. The string must be an absolute URI,
    /// because new Uri throws UriFormatException for a relative one.
    /// </summary>
    public void set_webbrowser_source( int p_dlg_control_id, string p_uri )
    {
        FrameworkElement dlg_control = (FrameworkElement) get_object_for_handle( p_dlg_control_id );
        if( dlg_control != null )
        {
            Dlgmgr_tag_data extension = dlg_control.Tag as Dlgmgr_tag_data;

            if( dlg_control is WebBrowser )
            {
                // Setting this property when the window is visible is sufficient
                // to cause the navigation.
                ((WebBrowser) dlg_control).Source = new Uri( p_uri );
            }
            else if( extension != null && ( dlg_control is Microsoft.Web.WebView2.Wpf.WebView2 ) )
            {
                Microsoft.Web.WebView2.Wpf.WebView2 webview2_control
                                        = (Microsoft.Web.WebView2.Wpf.WebView2) dlg_control;

                Wpf_dialog_resource dialog_resource = extension.m_wpf_dlg_resource;
                if( ! dialog_resource.m_webview2_init_complete )
                {
                    //  Navigated once initialization completes
                    dialog_resource.m_webview2_navigate_to = p_uri;
                }
                else
                {
                    webview2_control.Source = new Uri( p_uri );
                }
            }
        }
    }

    public void set_window_top_most( int p_dialog_resource_id, bool p_top_most )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_wpf_window != null )
        {
            dialog_resource.m_wpf_window.Topmost = p_top_most;
        }
    }

    /// <summary>
    /// Restores a minimized window before activating it.
    /// </summary>
    public void bring_window_to_foreground( int p_dialog_resource_id )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null && dialog_resource.m_wpf_window != null )
        {
            dialog_resource.m_wpf_window.WindowState = WindowState.Normal;
            dialog_resource.m_wpf_window.Activate();
        }
    }

    public void set_debug_show_dialog_name( bool p_show_dialog_name )
    {
        m_debug_show_dialogname = p_show_dialog_name;
    }

    /// <summary>
    /// Sets the title used in message boxes and the namespace searched for dialogs. The override
    /// assembly loads only once, and later paths are ignored. A load failure is returned in
    /// p_error_msg instead of being thrown.
    /// </summary>
    public void set_app_name( string p_app_name, string p_dialog_namespace, string p_wpf_override_assembly,
                              string p_dialog_icon_override, out string p_error_msg )
    {
        p_error_msg = "";
        m_app_name = p_app_name;
        m_dialog_namespace = p_dialog_namespace;
        m_dialog_icon_override = p_dialog_icon_override;
        if( m_wpf_override_assembly == null && !string.IsNullOrEmpty( p_wpf_override_assembly ) )
        {
            try
            {
                m_wpf_override_assembly = Assembly.LoadFrom( p_wpf_override_assembly );
            }
            catch( Exception ex )
            {
                string ex_msg;
                if( ex.InnerException != null )
                {
                    ex_msg = ex.InnerException.Message;
                }
                else
                {
                    ex_msg = ex.Message;
                }
                ex_msg = "Failure to load assembly " + p_wpf_override_assembly + " : " + ex_msg;
                p_error_msg = ex_msg;
            }
        }
    }

    /// <summary>
    /// Sends the event an OK or Cancel press would send, as if the user had clicked; other codes do
    /// nothing.
    /// </summary>
    public void simulate_button( int p_dialog_resource_id, int p_button )
    {
        Wpf_dialog_resource dialog_resource = (Wpf_dialog_resource) get_object_for_handle( p_dialog_resource_id );
        if( dialog_resource != null )
        {
            switch( (t_auto_confirm) p_button )
            {
            case t_auto_confirm.k_auto_confirm_ok:
                dialog_resource.m_event_callback( dialog_resource.m_event_callback_ctx, Wpf_events.WPF_CONFIRM, IntPtr.Zero, 0, 0 );
                break;
            case t_auto_confirm.k_auto_confirm_cancel:
                dialog_resource.m_event_callback( dialog_resource.m_event_callback_ctx, Wpf_events.WPF_POPDOWN_PROCESS, IntPtr.Zero, 0, 0 );
                break;
            }
        }
    }

    /// <summary>
    /// Redirects a dialog name onto a host UserControl. p_control_map holds pairs of a dialog
    /// control name followed by an element name in the host's content: ID_OK, BTN_APPLY maps ID_OK
    /// to BTN_APPLY. Names that are not found map to null. Without a map, all host controls are
    /// used. Redefining a name updates the entry in place and, if that dialog already exists,
    /// retargets it again.
    /// </summary>
    public bool define_dialog_target( UserControl p_target_page, string p_dialog_name, string[] p_control_map )
    {
        Retarget_info retarget = new Retarget_info();
        retarget.m_target_control = p_target_page;
        retarget.m_dialog_to_retarget = p_dialog_name;
        if( p_control_map != null )
        {
            //  The control map holds pairs of dialog control name and target control name.
            //  The target control content must be a FrameworkElement.
            FrameworkElement mapped_from = p_target_page.Content as FrameworkElement;

            retarget.m_control_name_map = new Dictionary<string, object>();
            for( int map_index = 0; map_index < p_control_map.Length; map_index = map_index + 2 )
            {
                string map_from = p_control_map[ map_index + 1 ];
                FrameworkElement map_to = Dlgmgr_common.FindChild( mapped_from, map_from );
                retarget.m_control_name_map[ p_control_map[ map_index ] ] = map_to;
            }
        }
        else
        {
            retarget.m_retarget_flags |= Retarget_flags.k_all_target_controls;
        }

        int retarget_index = find_retargeted_dialog( p_dialog_name );
        if( retarget_index >= 0 )
        {
            m_retarget_list[ retarget_index ].m_target_control = retarget.m_target_control;
            m_retarget_list[ retarget_index ].m_control_name_map = retarget.m_control_name_map;
            m_retarget_list[ retarget_index ].m_retarget_flags = retarget.m_retarget_flags;

            Wpf_dialog_resource dialog_resource = m_retarget_list[ retarget_index ].m_dialog_resource;
            if( dialog_resource != null )
            {
                dialog_resource.retarget_dialog( m_retarget_list[ retarget_index ],
                                                 dialog_resource.m_event_callback,
                                                 dialog_resource.m_notify_callback,
                                                 dialog_resource.m_event_callback_ctx );
            }
        }
        else
        {
            m_retarget_list.Add( retarget );
        }
        return true;
    }

    /// <summary>
    /// Finds the retarget entry for the page and sends the event through the dialog's notify
    /// callback, but only while the dialog is shown. Returns true whenever the page is a target,
    /// even if nothing was sent, and false otherwise.
    /// </summary>
    private bool send_msg_to_plugin( UserControl p_target_page, Wpf_events p_event, string p_string_param, int p_int_1_param, int p_int_2_param, out string p_result )
    {
        p_result = "";
        for( int index = 0; index < m_retarget_list.Count; index++ )
        {
            Retarget_info retarget = m_retarget_list[ index ];
            if( p_target_page == retarget.m_target_control )
            {
                //  Only visible dialogs are notified.

                Wpf_dialog_resource dialog_resource = retarget.m_dialog_resource;
                if( dialog_resource != null && dialog_resource.m_keep_visible )
                {
                    dialog_resource.m_notify_callback( dialog_resource.m_event_callback_ctx,
                                                       p_event, p_string_param, 0, out p_result );
                }
                return true;
            }
        }
        return false;
    }

    public bool cancel_dialog_on_target( UserControl p_target_page )
    {
        string result;
        return send_msg_to_plugin( p_target_page, Wpf_events.WPF_POPDOWN_PROCESS, null, 0, 0, out result );
    }

    public bool notify_dialog_on_target( UserControl p_target_page, String p_string_param, int p_int_1_param,
                                         int p_int_2_param, out string p_result )
    {
        return send_msg_to_plugin( p_target_page, Wpf_events.WPF_NOTIFY_TARGET, p_string_param, p_int_1_param, p_int_2_param, out p_result );
    }

    public void set_other_window_loaded_callback( Other_window_loaded_delegate p_other_window_loaded )
    {
    }

    /// <summary>
    /// get_persistent_data and set_persistent_data return false while their callbacks are unset.
    /// </summary>
    public void set_set_persistent_data_callback( Set_persistent_data p_set_persistent_data )
    {
        m_set_persistent_data_callback = p_set_persistent_data;
    }

    public void set_get_persistent_data_callback( Get_persistent_data p_get_persistent_data )
    {
        m_get_persistent_data_callback = p_get_persistent_data;
    }

    public void setup_result_callback( Dialog_result_delegate p_dialog_result_callback )
    {
        m_dialog_result_callback = p_dialog_result_callback;
    }

    /// <summary>
    /// An id of 0 gets a new slot. A nonzero id reuses its slot, so one id can be refilled after
    /// return_dialog_result_to_id has cleared it.
    /// </summary>
    public void get_result_callback_id( Dialog_result_delegate p_result_callback, ref int p_callback_id )
    {
        if( p_callback_id == 0 )
        {
            p_callback_id = new_handle_for_object( p_result_callback );
        }
        else
        {
            set_object_for_handle( p_callback_id, p_result_callback );
        }
    }

    /// <summary>
    /// With no callback, returns false with an empty value and error code 0.
    /// </summary>
    public bool get_persistent_data( string p_data_key, out string p_data_value, out int p_error_code  )
    {
        if( m_get_persistent_data_callback == null )
        {
            p_data_value = "";
            p_error_code = 0;
            return false;
        }
        p_error_code = m_get_persistent_data_callback( p_data_key, out p_data_value );
        return true;
    }

    //  p_data_key_value is the key, a space, and the value.
    public bool set_persistent_data( string p_data_key_value, int p_flush_later, out int p_error_code )
    {
        p_error_code = 0;
        if( m_set_persistent_data_callback == null )
        {
            return false;
        }
        string param_key = null;
        string param_value = null;
        // The text is split at the first space, so the value may itself contain spaces: color blue
        // sky gives key color and value blue sky. Text without a space fails without calling back.
        // Null or empty text passes a null key and a null value.
        if( ! string.IsNullOrEmpty( p_data_key_value ) )
        {
            int space_idx = p_data_key_value.IndexOf(' ');
            if( space_idx < 0 )
            {
                return false;
            }
            param_key = p_data_key_value.Substring( 0, space_idx );
            param_value = p_data_key_value.Substring( space_idx + 1 );
        }

        bool flush_later = p_flush_later != 0;
        p_error_code = m_set_persistent_data_callback( param_key, param_value, flush_later );
        return true;
    }

    /// <summary>
    /// A FrameworkElement that renders the DrawingVisuals in m_children; WPF finds them only
    /// through the two overrides below. It also holds the current fill brush, text brush and pen
    /// that the drawing commands change, starting with black and a black pen 1 unit wide.
    /// </summary>
    public class Draw_area_visual_host : FrameworkElement
    {
        public VisualCollection m_children;
        private Brush m_brush;
        private Brush m_text_brush;
        private Pen m_pen;
        public List<Cursor_area> m_cursor_area_list;

        public Draw_area_visual_host( List<Cursor_area> p_cursor_area_list )
        {
            // The VisualCollection gets this element as its parent, so added visuals become its
            // visual children.
            m_children = new VisualCollection( this );
            m_brush = Brushes.Black;
            m_pen = new Pen( m_brush, 1 );
            m_cursor_area_list = p_cursor_area_list;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return m_children.Count;
            }
        }

        protected override Visual GetVisualChild( int index )
        {
            // WPF asks only for indexes below VisualChildrenCount; any other index is rejected
            // with ArgumentOutOfRangeException.
            if( index < 0 || index >= m_children.Count )
            {
                throw new ArgumentOutOfRangeException();
            }
            return m_children[ index ];
        }

        private void draw_area_start_path( int p_red, int p_green, int p_blue )
        {
            m_brush = new SolidColorBrush( Color.FromArgb( 255, (byte) p_red, (byte) p_green, (byte) p_blue ) );
            // Frozen brushes and pens cannot change, which lets WPF use them without tracking
            // changes.
            m_brush.Freeze();
        }

        private void draw_area_start_vector( int p_red, int p_green, int p_blue, double p_pen_width, int p_pattern )
        {
            m_pen = new Pen( new SolidColorBrush( Color.FromArgb( 255, (byte) p_red, (byte) p_green, (byte) p_blue ) ), p_pen_width );
            // Pattern 1 is dotted, 2 is dashed, and any other value is solid.
            if( p_pattern == 1 )
            {
                m_pen.DashStyle = DashStyles.Dot;
            }
            else if( p_pattern == 2 )
            {
                m_pen.DashStyle = DashStyles.Dash;
            }
            m_pen.Freeze();
        }

        private void draw_area_start_text( int p_red, int p_green, int p_blue )
        {
            m_text_brush = new SolidColorBrush( Color.FromArgb( 255, (byte) p_red, (byte) p_green, (byte) p_blue ) );
            m_text_brush.Freeze();
        }

        /// <summary>
        /// Negative sizes grow left or up: x 10 with width -5 gives a rectangle starting at 5 with
        /// width 5. Filled with the current brush, with no outline.
        /// </summary>
        private void draw_area_add_rect( DrawingContext p_drawing_context, double p_low_x, double p_top_y, double p_size_x, double p_size_y )
        {
            Rect rect = new Rect();
            if( p_size_x >= 0 )
            {
                rect.X = p_low_x;
                rect.Width = p_size_x;
            }
            else
            {
                rect.X = p_low_x + p_size_x;
                rect.Width = -p_size_x;
            }
            if( p_size_y >= 0 )
            {
                rect.Y = p_top_y;
                rect.Height = p_size_y;
            }
            else
            {
                rect.Y = p_top_y + p_size_y;
                rect.Height = -p_size_y;
            }
            p_drawing_context.DrawRectangle( m_brush, null, rect );
        }

        /// <summary>
        /// A closed, filled triangle with no outline.
        /// </summary>
        private void draw_area_add_triangle( DrawingContext p_drawing_context, double p_x1, double p_y1,
                                             double p_x2, double p_y2, double p_x3, double p_y3 )
        {
            Point start_point = new Point( p_x1, p_y1 );
            LineSegment[] segments = new LineSegment[]
            {
                new LineSegment( new Point( p_x2, p_y2 ), true ),
                new LineSegment( new Point( p_x3, p_y3 ), true )
            };
            PathFigure figure = new PathFigure( start_point, segments, true );
            PathGeometry geometry = new PathGeometry( new PathFigure[] { figure } );
            p_drawing_context.DrawGeometry( m_brush, null, geometry );
        }

        /// <summary>
        /// A regular hexagon with circumradius p_radius and corners straight above and below the
        /// center; 0.866025 is the cosine of 30 degrees.
        /// </summary>
        private void draw_area_add_hexagon( DrawingContext p_drawing_context, double p_x, double p_y, double p_radius )
        {
            Point point_1 = new Point( p_x, p_y + p_radius );
            Point point_2 = new Point( p_x + p_radius * 0.866025, p_y + p_radius * 0.5 );
            Point point_3 = new Point( p_x + p_radius * 0.866025, p_y - p_radius * 0.5 );
            Point point_4 = new Point( p_x, p_y - p_radius );
            Point point_5 = new Point( p_x - p_radius * 0.866025, p_y - p_radius * 0.5 );
            Point point_6 = new Point( p_x - p_radius * 0.866025, p_y + p_radius * 0.5 );
            LineSegment[] segments = new LineSegment[]
            {
                new LineSegment( point_2, true ),
                new LineSegment( point_3, true ),
                new LineSegment( point_4, true ),
                new LineSegment( point_5, true ),
                new LineSegment( point_6, true )
            };
            PathFigure figure = new PathFigure( point_1, segments, true );
            PathGeometry geometry = new PathGeometry( new PathFigure[] { figure } );
            p_drawing_context.DrawGeometry( m_brush, null, geometry );
        }

        /// <summary>
        /// The center and both radii are half the given numbers: 100, 60, 40, 20 draw at (50, 30)
        /// with radii 20 and 10. Outlined with the current pen.
        /// </summary>
        private void draw_area_add_unfilled_ellipse( DrawingContext p_drawing_context, double p_center_x, double p_center_y, double p_a, double p_b )
        {
            Point center = new Point( p_center_x / 2, p_center_y / 2 );
            p_drawing_context.DrawEllipse( null, m_pen, center, p_a / 2, p_b / 2 );
        }

        /// <summary>
        /// Same halving as the unfilled ellipse, filled with the current brush and no outline.
        /// </summary>
        private void draw_area_add_ellipse( DrawingContext p_drawing_context, double p_center_x, double p_center_y, double p_a, double p_b )
        {
            Point center = new Point( p_center_x / 2, p_center_y / 2 );
            p_drawing_context.DrawEllipse( m_brush, null, center, p_a / 2, p_b / 2 );
        }

        private void draw_area_add_vector( DrawingContext p_drawing_context, double p_from_x, double p_from_y, double p_to_x, double p_to_y )
        {
            p_drawing_context.DrawLine( m_pen, new Point( p_from_x, p_from_y ), new Point( p_to_x, p_to_y ) );
        }

        //  p_alignment: negative is left, zero is centered, positive is right aligned
        private void draw_area_add_text( DrawingContext p_drawing_context, double p_text_x, double p_text_y,
                                         double p_font_height, string p_text, int p_alignment )
        {
            // The text is drawn with its top at p_text_y minus the font size, so p_text_y acts as
            // the bottom line. Example: right alignment with a width of 40.4 moves x left by 40.
            // Non-positive sizes draw nothing.
            double desired_point_size = p_font_height * Constants.FONT_HEIGHT_FACTOR;
            if( desired_point_size <= 0 )
            {
                return;
            }
            FormattedText formatted_text = new FormattedText( p_text, CultureInfo.GetCultureInfo( "en-us" ),
                                                FlowDirection.LeftToRight, new Typeface( "Verdana" ), desired_point_size,
                                                m_text_brush );
            double text_x = p_text_x;
            if( p_alignment > 0 )
            {
                text_x -= Math.Round( formatted_text.WidthIncludingTrailingWhitespace );
            }
            else if( p_alignment == 0 )
            {
                text_x -= Math.Round( formatted_text.WidthIncludingTrailingWhitespace / 2 );
            }
            p_drawing_context.DrawText( formatted_text, new Point( text_x, p_text_y - desired_point_size ) );
        }

        /// <summary>
        /// Records a hit rectangle for the canvas, normalized for negative sizes and widened by
        /// hit_area. 7 / 2 is 3 in integer math, so 3 is taken off the low sides and 2 is added to
        /// the high sides. Example: x 10 with width 10 gives 7 to 22.
        /// </summary>
        private void draw_area_add_cursor_area( double p_low_x, double p_top_y, double p_size_x, double p_size_y,
                                                int p_id, int p_behavior )
        {
            Cursor_area cursor_area = new Cursor_area();
            int hit_area = 7;
            if( p_size_x >= 0 )
            {
                cursor_area.m_low_x = p_low_x;
                cursor_area.m_high_x = p_low_x + p_size_x;
            }
            else
            {
                cursor_area.m_low_x = p_low_x + p_size_x;
                cursor_area.m_high_x = p_low_x;
            }
            if( p_size_y >= 0 )
            {
                cursor_area.m_low_y = p_top_y;
                cursor_area.m_high_y = p_top_y + p_size_y;
            }
            else
            {
                cursor_area.m_low_y = p_top_y + p_size_y;
                cursor_area.m_high_y = p_top_y;
            }
            cursor_area.m_low_x -= hit_area / 2;
            cursor_area.m_low_y -= hit_area / 2;
            cursor_area.m_high_x += hit_area / 2 - 1;
            cursor_area.m_high_y += hit_area / 2 - 1;
            cursor_area.m_hit_area = hit_area;
            cursor_area.m_id = p_id;
            cursor_area.m_behavior = p_behavior;
            m_cursor_area_list.Add( cursor_area );
        }

        /// <summary>
        /// Dispatches one parsed command. C sets the fill color, E the pen color, width and
        /// pattern, and D the text color. R, O, U, G and H draw a rectangle, ellipses, a triangle
        /// and a hexagon. T, A and B draw left, right and centered text, V draws a line, and F
        /// records a cursor area. Unknown letters are ignored. The number stack must hold as many
        /// values as the command reads.
        /// </summary>
        public void do_draw_command( DrawingContext p_drawing_context, char p_command, double[] p_number_stack, string p_text )
        {
            switch( p_command )
            {
            case 'C':
                draw_area_start_path( (int) p_number_stack[ 0 ], (int) p_number_stack[ 1 ], (int) p_number_stack[ 2 ] );
                break;
            case 'R':
                draw_area_add_rect( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_number_stack[ 3 ] );
                break;
            case 'O':
                draw_area_add_ellipse( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_number_stack[ 3 ] );
                break;
            case 'U':
                draw_area_add_unfilled_ellipse( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_number_stack[ 3 ] );
                break;
            case 'D':
                draw_area_start_text( (int) p_number_stack[ 0 ], (int) p_number_stack[ 1 ], (int) p_number_stack[ 2 ] );
                break;
            case 'T':
                draw_area_add_text( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_text, -1 );
                break;
            case 'A':
                draw_area_add_text( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_text, 1 );
                break;
            case 'B':
                draw_area_add_text( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_text, 0 );
                break;
            case 'E':
                draw_area_start_vector( (int) p_number_stack[ 0 ], (int) p_number_stack[ 1 ], (int) p_number_stack[ 2 ],
                                        p_number_stack[ 3 ], (int) p_number_stack[ 4 ] );
                break;
            case 'V':
                draw_area_add_vector( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_number_stack[ 3 ] );
                break;
            case 'G':
                draw_area_add_triangle( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ],
                                        p_number_stack[ 3 ], p_number_stack[ 4 ], p_number_stack[ 5 ] );
                break;
            case 'H':
                draw_area_add_hexagon( p_drawing_context, p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ] );
                break;
            case 'F':
                draw_area_add_cursor_area( p_number_stack[ 0 ], p_number_stack[ 1 ], p_number_stack[ 2 ], p_number_stack[ 3 ],
                                           (int) p_number_stack[ 4 ], (int) p_number_stack[ 5 ] );
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// Orders rows for ListCollectionView.CustomSort. With a callback, the owner compares two rows
    /// by their dlgmgr indexes and the column's display index. Without one, the row strings at the
    /// display index are compared, with null treated as empty. Descending order negates the result.
    /// </summary>
    private class Datagrid_row_comparer : System.Collections.IComparer
    {
        DataGrid m_datagrid;
        Datagrid_sort_cb m_sort_cb;
        IntPtr m_context;
        public Datagrid_row_comparer( DataGrid p_datagrid, DataGridColumn p_column, Datagrid_sort_cb p_sort_cb, IntPtr p_context )
        {
            m_datagrid = p_datagrid;
            m_sort_cb = p_sort_cb;
            m_context = p_context;
            Column = p_column;
            // SortDirection must already be set, as PerformCustomSort ensures, because Value fails
            // on null.
            Direction = Column.SortDirection.Value;
        }
        public ListSortDirection Direction
        {
            get;
            private set;
        }
        public DataGridColumn Column
        {
            get;
            private set;
        }

        int System.Collections.IComparer.Compare(Object X, Object Y)
        {
            Data_grid_row data_x = X as Data_grid_row;
            Data_grid_row data_y = Y as Data_grid_row;
            int result = 0;
            if( m_sort_cb != null )
            {
                result = m_sort_cb( data_x.m_dlgmgr_index, data_y.m_dlgmgr_index, m_context, Column.DisplayIndex );
            }
            else
            {
                string sorted_row_x = data_x.m_row_strings[ Column.DisplayIndex ];
                string sorted_row_y = data_y.m_row_strings[ Column.DisplayIndex ];
                if( sorted_row_x == null )
                {
                    sorted_row_x = "";
                }
                if( sorted_row_y == null )
                {
                    sorted_row_y = "";
                }

                result = sorted_row_x.CompareTo( sorted_row_y );
            }

            if( Direction == ListSortDirection.Descending )
            {
                return -result;
            }

            return result;
        }
    }
  }      //  class Wpf_dtbmgr
}
