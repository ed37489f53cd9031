/*
 * Hooks into an existing window and swallows a fixed set of window messages before the control can
 * handle them.
 */
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls.Custom
{
    class LicenseRichTextBoxProc: NativeWindow
    {
        #region Internal Methods

        internal void ApplyWndProc(System.IntPtr handle)
        {
            this.AssignHandle(handle);
        }

        #endregion

        #region Protected Overridden Methods

        protected override void WndProc(ref Message m)
        {
            // Codes 0x201 through 0x209 get Result 1 and return without calling base.WndProc; all
            // other messages pass through unchanged.
            if (m.Msg == 0x204 || m.Msg == 0x205 || m.Msg == 0x206
               || m.Msg == 0x201 || m.Msg == 0x202 || m.Msg == 0x203
               || m.Msg == 0x207 || m.Msg == 0x208 || m.Msg == 0x209)
            {
                m.Result = new System.IntPtr(1);
                return;
            }
            base.WndProc(ref m);
        }

        #endregion
    }
}
