/*
 * Declares the code-behind halves of seven WPF windows and five user controls, and each
 * constructor does one thing: it calls InitializeComponent. That method lives in the other partial
 * half of each class. It loads the matching XAML and, through IComponentConnector, connects named
 * elements and event handlers to that half.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace wpfdialogs
{
    public partial class SPOCO_WIZ_PROP_SHEET : Window, IComponentConnector
    {
        public SPOCO_WIZ_PROP_SHEET()
        {
            // Any code that reads named elements has to run after InitializeComponent returns,
            // because until then those fields are still null.
            InitializeComponent();
        }
    }

    public partial class SPOCO_WIZ_SELECT : UserControl, IComponentConnector
    {
        /// <summary>
        /// This class and the four after it derive from UserControl, not Window, so none of them
        /// can be shown by itself and each must be placed inside another element.
        /// </summary>
        public SPOCO_WIZ_SELECT()
        {
            InitializeComponent();
        }
    }

    public partial class SPOCO_WIZ_SETTINGS_MEASDEV : UserControl, IComponentConnector
    {
        public SPOCO_WIZ_SETTINGS_MEASDEV()
        {
            InitializeComponent();
        }
    }

    public partial class SPOCO_WIZ_WHITE_MODE : UserControl, IComponentConnector
    {
        public SPOCO_WIZ_WHITE_MODE()
        {
            InitializeComponent();
        }
    }

    public partial class SPOCO_WIZ_EMBEDDED_MD_M0 : UserControl, IComponentConnector
    {
        public SPOCO_WIZ_EMBEDDED_MD_M0()
        {
            InitializeComponent();
        }
    }

    public partial class SPOCO_WIZ_COMPL : UserControl, IComponentConnector
    {
        public SPOCO_WIZ_COMPL()
        {
            InitializeComponent();
        }
    }

    public partial class SPOT_DUPLICATE : Window, IComponentConnector
    {
        /// <summary>
        /// Every Window here, including this one, follows the same pattern, so its behaviour comes
        /// from its XAML and the other partial half.
        /// </summary>
        public SPOT_DUPLICATE()
        {
            InitializeComponent();
        }
    }

    public partial class SPOT_IMPORT : Window, IComponentConnector
    {
        public SPOT_IMPORT()
        {
            InitializeComponent();
        }
    }

    public partial class SPOT_IMPORT_SNGL : Window, IComponentConnector
    {
        public SPOT_IMPORT_SNGL()
        {
            InitializeComponent();
        }
    }

    public partial class SPOT_RENAME : Window, IComponentConnector
    {
        public SPOT_RENAME()
        {
            InitializeComponent();
        }
    }

    public partial class STATUS_DIALOG : Window, IComponentConnector
    {
        public STATUS_DIALOG()
        {
            InitializeComponent();
        }
    }

    public partial class TELL_DEMO : Window, IComponentConnector
    {
        public TELL_DEMO()
        {
            InitializeComponent();
        }
    }
}
