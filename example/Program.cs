using System;
using System.Windows.Threading;

using Dorvotro;
using wpfdialogs;

//  Does the native host's part: opens one dialog of the library by name, prints every event
//  it sends back, and ends when the user cancels the dialog.
//  Usage: wpfdialogs_example [dialog name]
static class Program
{
    private static IWpf_dtbmgr m_dtbmgr;
    private static int m_dialog_id;

    private static bool on_event( IntPtr p_ctx, Wpf_events p_event, IntPtr p_user_data, int p_param_1, int p_param_2 )
    {
        Console.WriteLine( p_event + " user data " + p_user_data + ", " + p_param_1 + ", " + p_param_2 );
        if( p_event == Wpf_events.k_cancel_dialog )
        {
            m_dtbmgr.hide_dialog( m_dialog_id );
            Dispatcher.CurrentDispatcher.InvokeShutdown();
            return true;
        }
        return false;
    }

    [STAThread]
    static int Main( string[] p_args )
    {
        string dialog_name = p_args.Length > 0 ? p_args[0] : "CMA_CP_ABOUT";

        m_dtbmgr = new Wpf_dtbmgr();
        string error_msg;
        m_dtbmgr.set_app_name( "wpfdialogs_example", "wpfdialogs", null, null, out error_msg );

        if( ! m_dtbmgr.create_dialog( dialog_name, on_event, null, IntPtr.Zero, IntPtr.Zero, out m_dialog_id ) )
        {
            Console.Error.WriteLine( "create_dialog failed: no dialog \"" + dialog_name + "\" in wpfdialogs" );
            return 1;
        }
        m_dtbmgr.show_dialog( m_dialog_id, 0 );
        Dispatcher.Run();
        return 0;
    }
}
