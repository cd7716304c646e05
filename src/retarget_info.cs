using System.Collections.Generic;
using System.Windows.Controls;
namespace wpfdialogs
{
    /// <summary>
    /// Passes info to recover back from dialog_found
    /// exception and ultimately to tell Wian_host about
    /// the control to switch to
    /// </summary>
    public class Retarget_info
    {
        public UserControl m_target_control;
        public string m_dialog_to_retarget;
    	/// <summary>
    	/// Holds control names mapped to their objects for use once the dialog is switched over.
    	/// </summary>
    	public Dictionary<string, object> m_control_name_map;
        public Retarget_flags m_retarget_flags;
        public Wpf_dialog_resource m_dialog_resource;
    }
}
