/*
 * Attached bool property that closes the window hosting its target when the value becomes true.
 * OnClose takes the target itself if it is a Window, or else the window containing it. If no
 * window is found, nothing happens. The callback runs only on a value change, so setting true
 * again while it is already true does not close anything.
 */
using System.Windows;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public static class WindowCloseBehaviour
    {
        #region DependencyProperties

        public static readonly DependencyProperty CloseProperty =
        DependencyProperty.RegisterAttached("Close",
        typeof(bool),
        typeof(WindowCloseBehaviour),
        new UIPropertyMetadata(false, OnClose));

        #endregion

        #region Public Methods

        public static void SetClose(DependencyObject target, bool value)
        {
            target.SetValue(CloseProperty, value);
        }

        #endregion

        #region Private Methods

        private static Window GetWindow(DependencyObject sender)
        {
            var window = sender as Window;
            // For an element inside a window, Window.GetWindow returns that window; for an element
            // in no window, it returns null.
            if (window == null)
                window = Window.GetWindow(sender);
            return window;
        }

        private static void OnClose(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool close && close)
            {
                var window = GetWindow(sender);
                window?.Close();
            }
        }

        #endregion
    }
}
