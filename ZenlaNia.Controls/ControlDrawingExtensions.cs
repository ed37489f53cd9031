using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Stops a control from painting while many of its children change, and paints it once afterwards. Without
	/// Windows the layout is suspended instead.
	/// </summary>
	public static class ControlDrawingExtensions
	{
		const int WM_SETREDRAW = 0x000B;

		[DllImport("user32.dll")]
		static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		static bool IsWindows => System.Environment.OSVersion.Platform == PlatformID.Win32NT;

		public static void SuspendDrawing(this Control control)
		{
			if (control == null || control.IsDisposed) return;
			if (IsWindows) SendMessage(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
			else control.SuspendLayout();
		}

		public static void ResumeDrawing(this Control control)
		{
			if (control == null || control.IsDisposed) return;
			if (IsWindows) SendMessage(control.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
			else control.ResumeLayout(true);
			control.Refresh();
		}
	}
}
