/*
 * Registers three named window messages, whose ids match in every process that registers the same
 * name, and adds them plus WM_COPYDATA to the window message filter.
 */
using System.Windows.Forms;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public struct CitaviWindowMessages
    {
        //*****************************************
        // This ID must be unique over all versions
        //*****************************************
        public static readonly int WM_CITAVI_OPEN_PROJECT = NativeMethods.RegisterWindowMessage("CitaviOpenProject");
        public static readonly int WM_CITAVI_OPEN_BACKUP = NativeMethods.RegisterWindowMessage("CitaviOpenBackup");
        public static readonly int WM_CITAVI_DIRECTIMPORT = NativeMethods.RegisterWindowMessage("CitaviDirectImport");

        /// <summary>
        /// Each call adds one message to the process-wide filter so it is accepted from
        /// lower-integrity senders; without it, UIPI blocks these messages from reaching an
        /// elevated instance.
        /// </summary>
        public static void ChangeUIPI()
        {
            NativeMethods.ChangeWindowMessageFilter(WM_CITAVI_OPEN_PROJECT, NativeMethods.MSGFLT_ADD);
            NativeMethods.ChangeWindowMessageFilter(WM_CITAVI_DIRECTIMPORT, NativeMethods.MSGFLT_ADD);
            NativeMethods.ChangeWindowMessageFilter(WM_CITAVI_OPEN_BACKUP, NativeMethods.MSGFLT_ADD);
            NativeMethods.ChangeWindowMessageFilter(NativeMethods.WM_COPYDATA, NativeMethods.MSGFLT_ADD);
        }
    }
}
