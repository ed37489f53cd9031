/*
 * Resolves a control's help context, checks whether one is defined, and holds a reference type.
 */
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
    internal interface ICitaviHelpProvider
    {
        ReferenceType ReferenceType { get; set; }
        HelpContext GetHelpContextForControl( Control control );
        bool IsDefined( Control control );
    }
}
