/*
 * Wraps a WPF window's native handle so it can serve as the owner of a Windows Forms dialog.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;


namespace ZenlaNia.Citavi.DbServer.Management.Shell;

static class FormsInteropHelper
{
    public static FormsParent ToFormsParent(this Window window)
    {
        WindowInteropHelper helper = new WindowInteropHelper(window);
        return new FormsParent(helper.Handle);
    }
}
