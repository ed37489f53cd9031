using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
	/// <summary>
	/// Helpers for controls: the focused control inside nested containers, and suspended painting.
	/// </summary>
	public static class ControlUtility
	{
		const int WM_SETREDRAW = 0x000B;

		/// <summary>
		/// The innermost active control, following the active control of nested containers.
		/// </summary>
		public static Control GetActiveControlResolved(this Control control)
		{
			var active = (control as ContainerControl)?.ActiveControl ?? control;
			while (active is ContainerControl container && container.ActiveControl != null && container.ActiveControl != active)
			{
				active = container.ActiveControl;
			}
			return active;
		}

		/// <summary>
		/// Stops painting and layout of the control until <see cref="EndUpdate"/>.
		/// </summary>
		public static void BeginUpdate(this Control control)
		{
			if (control == null || control.IsDisposed) return;
			control.SuspendLayout();
			if (control.IsHandleCreated && IsWindows) SendMessage(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Resumes painting and layout of the control and repaints it.
		/// </summary>
		public static void EndUpdate(this Control control)
		{
			if (control == null || control.IsDisposed) return;
			if (control.IsHandleCreated && IsWindows) SendMessage(control.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
			control.ResumeLayout();
			control.Invalidate(true);
		}

		static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

		[DllImport("user32.dll")]
		static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	}
}
