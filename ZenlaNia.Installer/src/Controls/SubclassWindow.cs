/*
 * Attaches to a window handle and, once unpaused, keeps its title bar drawn as active and raises
 * ApplicationDeactived when the application loses activation. WndProc lets default handling run
 * first, then acts on WM_NCACTIVATE and WM_ACTIVATEAPP.
 */
using System;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
    internal class SubclassWindow : NativeWindow
    {
        private const int WM_ACTIVATEAPP = 0x001C;
        private const int WM_NCACTIVATE = 0x0086;

        internal SubclassWindow()
        {

        }

        #region Events
        internal event EventHandler ApplicationDeactived;
        private void OnApplicationDeactivated()
        {
            if(ApplicationDeactived != null)
            {
                ApplicationDeactived(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Overrides
        [System.Diagnostics.DebuggerStepThrough]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            // Paused starts true, so only default handling happens until a caller sets it false.
            if(Paused == false)
            {
                switch(m.Msg)
                {
                    case WM_NCACTIVATE:
                        // A zero WParam asks for the frame to be drawn inactive, so a
                        // WM_NCACTIVATE with 1 is sent straight back.
                        if(m.WParam == IntPtr.Zero)
                        {
                            Native.SendMessage(Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                        }
                        break;
                    case WM_ACTIVATEAPP:
                        if(m.WParam == IntPtr.Zero)
                        {
                            OnApplicationDeactivated();
                            // This is posted, so it is handled after the current message, and the
                            // WM_NCACTIVATE case above then sees its zero WParam.
                            Native.PostMessage(Handle, WM_NCACTIVATE, 0, IntPtr.Zero);
                        }
                        break;
                }
            }
        }
        #endregion

        #region Properties
        private bool _paused = true;
        internal bool Paused
        {
            get { return this._paused; }
            set { this._paused = value; }
        }
        #endregion
    }
}
