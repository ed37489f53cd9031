/*
 * Declares the Win32 functions the installer calls through P/Invoke, covering disk space, window
 * lookup and display, the admin check and the user name. CloseWindow sends WM_CLOSE through
 * SendMessage, which waits until the target window has handled it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenlaNia.Installer.Library
{
	internal static class Native
	{
		#region OS
		/// <summary>
		/// Gives free and total sizes in bytes for the volume holding the given directory;
		/// GetFreeDiskSpace reads the third out value.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);
		#endregion

		[DllImport("User32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("shell32.dll")]
		internal static extern bool IsUserAnAdmin();

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern bool GetUserName(StringBuilder sb, ref int length);

		[DllImport("user32.dll", SetLastError = false)]
		internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		
		const UInt32 WM_CLOSE = 0x0010;
		[DllImport("user32")]
		private static extern int SendMessage(IntPtr hWnd, uint wMsg, int wParam, int lParam);

		internal static void CloseWindow(IntPtr handle)
		{
			SendMessage(handle, WM_CLOSE, 0, 0);
		}
	}
}
