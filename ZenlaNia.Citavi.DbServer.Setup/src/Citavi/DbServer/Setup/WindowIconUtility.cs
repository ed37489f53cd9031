/*
 * Removes the icon from a WPF window's title bar by calling user32. RemoveIconFrom adds the
 * dialog-modal-frame extended style to the window's native handle and forces a frame recalculation
 * so the change shows.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	public static class WindowIconUtility
	{
		#region User32
		private const int GWL_EXSTYLE = -20;
		private const int WS_EX_DLGMODALFRAME = 0x0001;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOZORDER = 0x0004;
		private const int SWP_FRAMECHANGED = 0x0020;
		private const uint WM_SETICON = 0x0080;

		[DllImport("user32.dll", EntryPoint = "GetWindowLong")]
		private static extern int GetWindowLong(IntPtr hwnd, int index);

		[DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);
		#endregion
		public static void RemoveIconFrom(Window window)
		{
			// Handle is IntPtr.Zero until the native window exists, so the call only has effect
			// once the window has been created.
			IntPtr hwnd = new WindowInteropHelper(window).Handle;
			int extendedStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
			// ORing keeps every existing extended style and adds only the modal-frame bit.
			SetWindowLong(hwnd, GWL_EXSTYLE, extendedStyle | WS_EX_DLGMODALFRAME);
			// SWP_FRAMECHANGED makes Windows recompute the non-client frame so the new style takes
			// effect; NOMOVE, NOSIZE and NOZORDER make the zero position, size and insert-after
			// arguments ignored.
			SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
		}
	}

}
