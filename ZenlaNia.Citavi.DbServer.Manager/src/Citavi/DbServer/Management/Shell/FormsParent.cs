/*
 * Minimal IWin32Window that returns, unchanged, the native window handle it was created with.
 */
using System;
using System.Windows.Forms;
using System.Windows.Interop;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

internal class FormsParent : System.Windows.Forms.IWin32Window
{
    private IntPtr _handle;
    internal FormsParent(IntPtr handle)
    {
        _handle = handle;
    }

        public IntPtr Handle
    {
        get { return _handle; }
    }
}
