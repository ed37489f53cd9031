/*
 * Per-row control context: the control, its property, and edit-link or row-icon flags.
 */
using ZenlaNia.Collections;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public interface ISmartRepeaterRowControlContext<T>
    {
        Control Control { get; }
        bool IsEditLinkLabel { get; }
        bool IsRowIcon { get; }
        PropertyDescriptor<T> Property { get; }
    }
}
