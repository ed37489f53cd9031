
namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// Handler signature for help context events.
    /// </summary>
    public delegate void HelpContextEventHandler( object sender, HelpContextEventArgs e );
}

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    /// <summary>
    /// The control whose help is about to be shown and its help context; handlers may replace
    /// the context.
    /// </summary>
    public class HelpContextEventArgs : System.EventArgs
    {
        public HelpContextEventArgs(System.Windows.Forms.Control control, HelpContext helpContext)
        {
            Control = control;
            HelpContext = helpContext;
        }

        public System.Windows.Forms.Control Control { get; }

        public HelpContext HelpContext { get; set; }
    }
}
