/*
 * Wraps user32, kernel32, advapi32 and wininet calls in one static class whose window methods test
 * IsWindows first and otherwise fall back to Windows Forms objects of the current process or to
 * neutral results such as zero, false or null. The window helpers find, activate, enable and
 * repaint windows, and SuspendDrawing and ResumeDrawing are meant to be called in pairs on the
 * same control. The pipe and shared-memory wrappers, together with the fixed-size picker structs
 * and CreateLowIntegrityAccess, carry the picker exchange, and GetLogonId gives a per-user string.
 * RegisterWindowMessage yields the same number in every process for the same text, even without
 * Windows, by hashing the text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The Windows functions the program's windows use: messages between program instances, named pipes and
	/// shared memory of the pickers, redraw and enable switches of windows. Where there is no Windows (Mono on
	/// other systems), the window functions work on the program's own forms and the rest report failure.
	/// </summary>
	internal static class NativeMethods
	{
		#region Constants
		/// <summary>
		/// Standard Win32 access right, passed as desiredAccess to CreateFile to open a pipe or
		/// file for writing.
		/// </summary>
		internal const uint GENERIC_WRITE = 0x40000000;
		/// <summary>
		/// HWND_MESSAGE, the parent handle that makes a window message-only, so it receives
		/// messages but is never shown.
		/// </summary>
		internal const int HwndMessage = -3;
		/// <summary>
		/// LPTR asks LocalAlloc for fixed, zero-filled memory; the non-Windows branch of LocalAlloc
		/// ignores the flag, and Marshal.AllocHGlobal does not zero the block.
		/// </summary>
		internal const int LPTR = 0x0040;
		/// <summary>
		/// With ChangeWindowMessageFilter, adds the message to the filter so processes of lower
		/// integrity may send it to this process.
		/// </summary>
		internal const int MSGFLT_ADD = 1;
		/// <summary>
		/// WM_COPYDATA carries a CopyDataStruct to another process's window; the second SendMessage
		/// overload sends it.
		/// </summary>
		internal const int WM_COPYDATA = 0x004A;
		/// <summary>
		/// Handled on both paths: on Windows it goes to the window, and elsewhere SendMessage turns
		/// it into layout suspension.
		/// </summary>
		const int WM_SETREDRAW = 0x000B;
		const int SC_CLOSE = 0xF060;
		const int MF_BYCOMMAND = 0x0000;
		const int MF_GRAYED = 0x0001;
		const int MF_ENABLED = 0x0000;
		/// <summary>
		/// SDDL text giving a mandatory label ACE with no-write-up at low integrity, so
		/// low-integrity processes may open the object.
		/// </summary>
		const string LowIntegritySddl = "S:(ML;;NW;;;LW)";

		/// <summary>
		/// Mono on Linux or macOS reports Unix or MacOSX here, which selects the managed fallbacks.
		/// </summary>
		static bool IsWindows => System.Environment.OSVersion.Platform == PlatformID.Win32NT;
		#endregion

		#region Types
		/// <summary>
		/// Values follow the Win32 FILE_MAP rights; FileMapAllAccess contains the copy, write and
		/// read bits.
		/// </summary>
		[Flags]
		internal enum FileMapAccess : uint
		{
			FileMapCopy = 0x0001,
			FileMapWrite = 0x0002,
			FileMapRead = 0x0004,
			FileMapAllAccess = 0x001f
		}

		/// <summary>
		/// Sequential layout matches COPYDATASTRUCT: an application-defined value, the byte count
		/// of the data, and a pointer to the data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct CopyDataStruct
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// nLength must hold the struct's size; CreateLowIntegrityAccess sets it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct SECURITY_ATTRIBUTES
		{
			public int nLength;
			public IntPtr lpSecurityDescriptor;
			public int bInheritHandle;
		}

		/// <summary>A request of the browser picker through the picker pipe, and the answer to it.</summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct CitaviPickerPipeData
		{
			/// <summary>
			/// Each ByValTStr field is an inline char buffer, so the struct has a fixed size: 64 +
			/// 256 + 3840 + 256 = 4416 UTF-16 chars, or 8832 bytes; longer strings are cut to fit.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string ClientId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Message;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3840)]
			public string Content;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string ReferenceProperty;
		}

		/// <summary>A request of the PDF reader picker through the same pipe.</summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct AbobePickerPipeData
		{
			/// <summary>
			/// Same field sizes and order as CitaviPickerPipeData, so both structs marshal to the
			/// same 8832-byte layout.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string ClientId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Message;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3840)]
			public string Content;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string ReferenceProperty;
		}

		/// <summary>A connected client of a pipe server.</summary>
		internal class PipeClient
		{
			public SafeFileHandle handle;
			public FileStream stream;
		}
		#endregion

		#region Win32
		/// <summary>
		/// Raw P/Invoke declarations; those with SetLastError let callers read the error through
		/// Marshal.GetLastWin32Error.
		/// </summary>
		static class Win32
		{
			[DllImport("user32.dll", CharSet = CharSet.Unicode)]
			internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

			[DllImport("user32.dll", CharSet = CharSet.Unicode)]
			internal static extern int RegisterWindowMessage(string lpString);

			[DllImport("user32.dll")]
			internal static extern bool ChangeWindowMessageFilter(int message, int dwFlag);

			[DllImport("user32.dll")]
			internal static extern bool ReplyMessage(IntPtr lResult);

			[DllImport("user32.dll")]
			internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

			[DllImport("user32.dll")]
			internal static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

			[DllImport("user32.dll")]
			internal static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, int wParam, ref CopyDataStruct lParam);

			[DllImport("user32.dll")]
			internal static extern int SetForegroundWindow(IntPtr hWnd);

			[DllImport("user32.dll")]
			internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

			[DllImport("user32.dll")]
			internal static extern bool IsIconic(IntPtr hWnd);

			[DllImport("user32.dll")]
			internal static extern int IsWindowVisible(IntPtr hWnd);

			[DllImport("user32.dll")]
			internal static extern IntPtr GetParent(IntPtr hWnd);

			[DllImport("user32.dll")]
			internal static extern int EnumWindows(CallBack callback, IntPtr lParam);

			[DllImport("user32.dll")]
			internal static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

			[DllImport("user32.dll")]
			internal static extern int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

			[DllImport("user32.dll")]
			internal static extern bool GetCursorPos(out System.Drawing.Point lpPoint);

			[DllImport("user32.dll")]
			internal static extern IntPtr WindowFromPoint(System.Drawing.Point point);

			[DllImport("user32.dll")]
			internal static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

			[DllImport("kernel32.dll")]
			internal static extern IntPtr LocalAlloc(int flag, int size);

			[DllImport("kernel32.dll", SetLastError = true)]
			internal static extern bool CloseHandle(IntPtr hObject);

			[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
			internal static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr template);

			[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
			internal static extern SafeFileHandle CreateNamedPipe(string pipeName, uint openMode, uint pipeMode, uint maxInstances, uint outBufferSize, uint inBufferSize, uint defaultTimeout, IntPtr securityAttributes);

			[DllImport("kernel32.dll", SetLastError = true)]
			internal static extern int ConnectNamedPipe(SafeFileHandle hNamedPipe, IntPtr lpOverlapped);

			[DllImport("kernel32.dll", SetLastError = true)]
			internal static extern bool DisconnectNamedPipe(SafeFileHandle hNamedPipe);

			[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
			internal static extern IntPtr OpenFileMapping(uint dwDesiredAccess, bool bInheritHandle, string lpName);

			[DllImport("kernel32.dll", SetLastError = true)]
			internal static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, FileMapAccess dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, int dwNumberOfBytesToMap);

			[DllImport("kernel32.dll", SetLastError = true)]
			internal static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

			[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
			internal static extern bool ConvertStringSecurityDescriptorToSecurityDescriptor(string stringSecurityDescriptor, uint stringSdRevision, out IntPtr securityDescriptor, IntPtr securityDescriptorSize);

			[DllImport("wininet.dll", SetLastError = true)]
			internal static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);
		}
		#endregion

		#region Windows and messages
		/// <summary>Brings the process's window to the front, restoring it when it is minimized.</summary>
		internal static void ActivateProcessByHandle(IntPtr hWnd)
		{
			if (!IsWindows || hWnd == IntPtr.Zero) return;
			// Only a minimized window is restored, so a maximized one keeps its state when brought
			// forward.
			if (Win32.IsIconic(hWnd)) Win32.ShowWindow(hWnd, 9);
			Win32.SetForegroundWindow(hWnd);
		}

		/// <summary>Brings the main window of the first running process of that name to the front.</summary>
		internal static void ActivateProcessByName(string processName)
		{
			// Processes of that name without a main window, such as hidden instances, are skipped;
			// if none has one, nothing happens.
			var process = Process.GetProcessesByName(processName).FirstOrDefault(item => item.MainWindowHandle != IntPtr.Zero);
			if (process != null) ActivateProcessByHandle(process.MainWindowHandle);
		}

		/// <summary>
		/// Elsewhere there is no message filter, so the method returns false.
		/// </summary>
		internal static bool ChangeWindowMessageFilter(int message, int flag) => IsWindows && Win32.ChangeWindowMessageFilter(message, flag);

		/// <summary>Greys out (or enables again) the close button of the window.</summary>
		internal static void DisableCloseButton(IntPtr hWnd, bool disable)
		{
			if (!IsWindows) return;
			// With bRevert false this is the window's own menu copy, and SC_CLOSE is found by
			// command rather than position.
			var menu = Win32.GetSystemMenu(hWnd, false);
			if (menu != IntPtr.Zero) Win32.EnableMenuItem(menu, SC_CLOSE, MF_BYCOMMAND | (disable ? MF_GRAYED : MF_ENABLED));
		}

		/// <summary>Enables or disables input to the window (the control with that handle).</summary>
		internal static bool EnableWindow(IntPtr hWnd, bool enable)
		{
			// On Windows the result is the Win32 return value, which tells whether the window had
			// been disabled before; the fallback returns whether the control was found.
			if (IsWindows) return Win32.EnableWindow(hWnd, enable);

			// Control.FromHandle finds only controls of this process, so foreign handles give
			// false.
			var control = Control.FromHandle(hWnd);
			if (control == null) return false;
			control.Enabled = enable;
			return true;
		}

		/// <summary>
		/// Elsewhere no windows are enumerated and the callback is never called.
		/// </summary>
		internal static int EnumWindows(CallBack callback, IntPtr lParam) => IsWindows ? Win32.EnumWindows(callback, lParam) : 0;

		/// <summary>A top-level window with that caption; elsewhere than on Windows only the program's own forms are found.</summary>
		internal static IntPtr FindWindow(string className, string windowName)
		{
			if (IsWindows) return Win32.FindWindow(className, windowName);
			// Here className is ignored and the caption must match exactly; IsHandleCreated is
			// checked because reading Handle would otherwise create one. If nothing matches, the
			// result is IntPtr.Zero.
			return Application.OpenForms.Cast<Form>().Where(form => form.Text == windowName && form.IsHandleCreated).Select(form => form.Handle).FirstOrDefault();
		}

		/// <summary>
		/// The fallback uses the Windows Forms parent, or zero when the handle or the parent is
		/// unknown.
		/// </summary>
		internal static IntPtr GetParent(IntPtr hWnd) => IsWindows ? Win32.GetParent(hWnd) : (Control.FromHandle(hWnd)?.Parent?.Handle ?? IntPtr.Zero);

		/// <summary>The process that owns the window under the mouse pointer, or null.</summary>
		internal static Process GetProcessUnderMousePointer()
		{
			if (!IsWindows || !Win32.GetCursorPos(out var point)) return null;
			var hWnd = Win32.WindowFromPoint(point);
			if (hWnd == IntPtr.Zero) return null;
			// The process can exit between this lookup and GetProcessById, which then throws
			// ArgumentException and yields null.
			Win32.GetWindowThreadProcessId(hWnd, out var processId);
			try
			{
				return Process.GetProcessById(processId);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns nonzero for visible windows, as the Win32 function does; the fallback uses 1 or
		/// 0.
		/// </summary>
		internal static int IsWindowVisible(IntPtr hWnd) => IsWindows ? Win32.IsWindowVisible(hWnd) : (Control.FromHandle(hWnd)?.Visible == true ? 1 : 0);

		/// <summary>A message number shared by all processes that register the same text.</summary>
		internal static int RegisterWindowMessage(string message)
		{
			// Windows returns the same number to every process that registers the same text during
			// the session.
			if (IsWindows) return Win32.RegisterWindowMessage(message);
			// Registered messages lie between 0xC000 and 0xFFFF; the text decides the number.
			return 0xC000 + (int)((uint)StableHash(message) % 0x4000);
		}

		/// <summary>
		/// On Windows this lets a sender blocked in SendMessage go on before the handler finishes;
		/// elsewhere it returns false.
		/// </summary>
		internal static bool ReplyMessage(IntPtr result) => IsWindows && Win32.ReplyMessage(result);

		internal static int SendMessage(IntPtr hWnd, int message, int wParam, int lParam)
		{
			if (IsWindows) return Win32.SendMessage(hWnd, message, wParam, lParam);
			// Only WM_SETREDRAW is emulated, with wParam zero meaning stop drawing; every other
			// message is dropped and gives 0.
			if (message == WM_SETREDRAW) SetRedraw(Control.FromHandle(hWnd), wParam != 0);
			return 0;
		}

		/// <summary>
		/// Elsewhere no data is sent and zero is returned.
		/// </summary>
		internal static IntPtr SendMessage(IntPtr hWnd, int message, int wParam, ref CopyDataStruct lParam) =>
			IsWindows ? Win32.SendMessage(hWnd, message, wParam, ref lParam) : IntPtr.Zero;

		internal static int SetForegroundWindow(IntPtr hWnd)
		{
			if (IsWindows) return Win32.SetForegroundWindow(hWnd);
			// The fallback can only activate this process's own forms and returns 1 when one was
			// found.
			var form = Control.FromHandle(hWnd) as Form;
			form?.Activate();
			return form == null ? 0 : 1;
		}

		/// <summary>Stops the control from painting until <see cref="ResumeDrawing"/>.</summary>
		internal static void SuspendDrawing(Control control) => SendMessage(control.Handle, WM_SETREDRAW, 0, 0);

		/// <summary>Lets the control paint again and repaints it with its children.</summary>
		internal static void ResumeDrawing(Control control)
		{
			// Refresh is needed because re-enabling redraw does not repaint by itself, so changes
			// made while drawing was off would stay unseen.
			SendMessage(control.Handle, WM_SETREDRAW, 1, 0);
			control.Refresh();
		}

		static void SetRedraw(Control control, bool redraw)
		{
			if (control == null) return;
			// ResumeLayout(true) also runs the layout that was deferred while suspended.
			if (redraw) control.ResumeLayout(true);
			else control.SuspendLayout();
		}

		static int StableHash(string text)
		{
			unchecked
			{
				var hash = 23;
				// Built from the characters alone, so different processes get the same value for
				// the same text; overflow wraps inside unchecked.
				foreach (var c in text ?? string.Empty) hash = hash * 31 + c;
				return hash;
			}
		}
		#endregion

		#region Memory, pipes and shared memory
		internal static IntPtr LocalAlloc(int flag, int size) => IsWindows ? Win32.LocalAlloc(flag, size) : Marshal.AllocHGlobal(size);

		/// <summary>
		/// Elsewhere nothing is closed and false is returned.
		/// </summary>
		internal static bool CloseHandle(IntPtr handle) => IsWindows && Win32.CloseHandle(handle);

		/// <summary>
		/// These pipe and mapping wrappers call kernel32 directly, without the IsWindows test the
		/// window methods use.
		/// </summary>
		internal static SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr template) =>
			Win32.CreateFile(fileName, desiredAccess, shareMode, securityAttributes, creationDisposition, flagsAndAttributes, template);

		internal static SafeFileHandle CreateNamedPipe(string pipeName, uint openMode, uint pipeMode, uint maxInstances, uint outBufferSize, uint inBufferSize, uint defaultTimeout, IntPtr securityAttributes) =>
			Win32.CreateNamedPipe(pipeName, openMode, pipeMode, maxInstances, outBufferSize, inBufferSize, defaultTimeout, securityAttributes);

		internal static int ConnectNamedPipe(SafeFileHandle pipe, IntPtr overlapped) => Win32.ConnectNamedPipe(pipe, overlapped);

		internal static bool DisconnectNamedPipe(SafeFileHandle pipe) => Win32.DisconnectNamedPipe(pipe);

		/// <summary>Security attributes that let processes of low integrity (a sandboxed browser) open the object.</summary>
		internal static SECURITY_ATTRIBUTES CreateLowIntegrityAccess()
		{
			var attributes = new SECURITY_ATTRIBUTES { nLength = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES)) };
			// If conversion fails or this is not Windows, lpSecurityDescriptor stays zero and the
			// object gets default security.
			if (IsWindows && Win32.ConvertStringSecurityDescriptorToSecurityDescriptor(LowIntegritySddl, 1, out var descriptor, IntPtr.Zero))
				attributes.lpSecurityDescriptor = descriptor;
			return attributes;
		}

		/// <summary>
		/// Pipes use the same low-integrity attributes as other objects.
		/// </summary>
		internal static SECURITY_ATTRIBUTES CreateLowIntegrityNamedPipe() => CreateLowIntegrityAccess();

		internal static IntPtr OpenFileMapping(uint desiredAccess, bool inheritHandle, string name) => Win32.OpenFileMapping(desiredAccess, inheritHandle, name);

		internal static IntPtr MapViewOfFile(IntPtr fileMapping, FileMapAccess desiredAccess, uint offsetHigh, uint offsetLow, int numberOfBytesToMap) =>
			Win32.MapViewOfFile(fileMapping, desiredAccess, offsetHigh, offsetLow, numberOfBytesToMap);

		internal static bool UnmapViewOfFile(IntPtr baseAddress) => Win32.UnmapViewOfFile(baseAddress);

		/// <summary>Identifies the logon session of the user, so pipes of different users do not meet.</summary>
		internal static string GetLogonId()
		{
			using (var identity = WindowsIdentity.GetCurrent())
			{
				// The user's SID without dashes names per-user objects; the user name is used when
				// the identity has no SID.
				return identity.User?.Value.Replace("-", string.Empty) ?? System.Environment.UserName;
			}
		}
		#endregion

		#region Browser
		/// <summary>Removes the cached pages of the address from the browser control's cache, so they load again.</summary>
		internal static void ClearWebBrowserCache(string address)
		{
			var cacheFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache);
			if (string.IsNullOrEmpty(cacheFolder) || !Directory.Exists(cacheFolder)) return;

			// The first segment before a slash serves as the host; cache files match when their
			// name contains it, ignoring case.
			var host = address.Split('/')[0];
			foreach (var file in Directory.EnumerateFiles(cacheFolder, "*", SearchOption.AllDirectories).Where(file => Path.GetFileName(file).IndexOf(host, StringComparison.OrdinalIgnoreCase) >= 0))
			{
				// Files that are in use or denied are skipped, so one locked file does not stop
				// the rest.
				try { File.Delete(file); }
				catch (IOException) { }
				catch (UnauthorizedAccessException) { }
			}
		}

		/// <summary>Ends the browser control's session, so its cookies are gone.</summary>
		internal static void DeleteBrowserCookies()
		{
			const int INTERNET_OPTION_END_BROWSER_SESSION = 42;
			// A null handle applies the option to the whole process's WinINet session.
			if (IsWindows) Win32.InternetSetOption(IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);
		}
		#endregion
	}
}
