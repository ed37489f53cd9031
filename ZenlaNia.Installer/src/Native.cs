/*
 * Collects the Win32 window-message and flag constants, P/Invoke imports, interop structs and
 * shell COM interfaces the installer uses, all in one static partial class, plus a few managed
 * helpers built on them. C# overload resolution picks among the several SendMessage imports by
 * argument types. CloseWindow and the scroll helpers send WM_CLOSE or WM_VSCROLL and wait for the
 * target window to handle it. The string SendMessage helper packs text into a CopyDataStruct: its
 * buffer comes from LocalAlloc and is released by the struct's Dispose. CanWriteIntoHklm and
 * IsUserAnAdminEx test rights by trying a write and reporting whether it threw.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;
using System.IO;
using System.Security;

namespace ZenlaNia.Installer {
    internal static partial class Native {

        #region Fields
        /// <summary>
        /// Declared static rather than const, so it cannot be used as a switch case label; callers
        /// compare the flags IsNetworkAlive writes back against it.
        /// </summary>
        internal static int NETWORK_ALIVE_LAN = 0x00000001;
        internal const int WM_NOTIFY = 0x004E;
        /// <summary>
        /// A dwMask bit for CHARFORMAT2 that tells the rich edit control bUnderlineType is to be
        /// read or filled.
        /// </summary>
        internal const int CFM_UNDERLINETYPE = 0x00800000;
        /// <summary>
        /// EM_GETCHARFORMAT and EM_SETCHARFORMAT go through the SendMessage overload taking ref
        /// CHARFORMAT2; SCF_SELECTION as wParam applies them to the current selection.
        /// </summary>
        internal const int EM_GETCHARFORMAT = 0x43A;
        internal const int EM_GETLINECOUNT = 0xBA;
        internal const int EM_LINEINDEX = 0xBB;
        internal const int EM_LINELENGTH = 0xC1;
        internal const int EM_SETCHARFORMAT = 0x444;
        internal const int EM_SETEVENTMASK = 0x431;
        internal const int EM_SETPASSWORDCHAR = 0xCC;
        internal const int HTBORDER = 18;
        internal const int MOUSE_LEAVE = 674;
        /// <summary>
        /// RedrawWindow bit flags, combined with |, e.g. RDW_FRAME | RDW_INVALIDATE = 1024 | 1 =
        /// 1025, then cast to uint because RedrawWindow's flags parameter is uint.
        /// </summary>
        internal const int RDW_ERASENOW = 512;
        internal const int RDW_FRAME = 1024;
        internal const int RDW_INVALIDATE = 1;
        internal const int RDW_NOCHILDREN = 64;
        internal const int RDW_VALIDATE = 8;
        internal const int RDW_NOINTERNALPAINT = 0x10;
        internal const int RDW_NOERASE = 0x20;
        internal const int RDW_NOFRAME = 0x800;
        /// <summary>
        /// Scroll-bar selectors for an nBar argument; they are uint while GetScrollPos takes int,
        /// so callers cast.
        /// </summary>
        internal const uint SB_HORZ = 0x0;
        internal const uint SB_VERT = 0x1;
        internal const uint SB_CTL = 0x2;
        internal const uint SB_BOTH = 0x3;
        /// <summary>
        /// Request codes sent as wParam of WM_VSCROLL or WM_HSCROLL; Scroll, ScrollPageDown and
        /// ScrollPageUP use SB_LINEDOWN, SB_PAGEDOWN and SB_PAGEUP.
        /// </summary>
        internal const int SB_LINEUP = 0;
        internal const int SB_LINEDOWN = 1;
        internal const int SB_PAGEUP = 2;
        internal const int SB_PAGEDOWN = 3;
        internal const int SB_THUMBPOSITION = 4;
        internal const int SB_THUMBTRACK = 5;
        internal const int SB_TOP = 6;
        internal const int SB_BOTTOM = 7;
        internal const int SB_ENDSCROLL = 8;
        internal const int SCF_SELECTION = 0x1;
        /// <summary>
        /// SetWindowPos flags; SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED = 0x2 |
        /// 0x1 | 0x4 | 0x20 = 0x27 makes the window recompute its frame without moving, resizing or
        /// reordering it.
        /// </summary>
        internal const int SWP_FRAMECHANGED = 0x20;
        internal const int SWP_NOACTIVATE = 0x10;
        internal const int SWP_NOMOVE = 0x2;
        internal const int SWP_NOSIZE = 0x1;
        internal const int SWP_NOZORDER = 0x4;
        /// <summary>
        /// Virtual-key codes for GetKeyState, where a negative result (high bit set) means the key
        /// is down.
        /// </summary>
        internal const int VK_CONTROL = 0x11;
        internal const int VK_MENU = 0x12;
        internal const int VK_SHIFT = 0x10;
        internal const int WM_ACTIVATE = 6;
        internal const int WM_ACTIVATEAPP = 28;
        internal const int WM_CHILDACTIVATE = 34;
        internal const int WM_COPYDATA = 74;
        internal const int WM_ENABLE = 10;
        internal const int WM_LBUTTONDOWN = 513;
        internal const int WM_LBUTTONDBLCLK = 515;
        internal const int WM_LBUTTONUP = 514;
        internal const int WM_HSCROLL = 276;
        internal const int WM_KEYDOWN = 256;
        internal const int WM_KEYUP = 257;
        internal const int WM_KILLFOCUS = 8;
        internal const int WM_MBUTTONDOWN = 519;
        internal const int WM_MOUSEHOVER = 673;
        /// <summary>
        /// Same value as MOUSE_LEAVE above, so either name matches the same message.
        /// </summary>
        internal const int WM_MOUSELEAVE = 674;
        internal const int WM_MOUSEMOVE = 512;
        internal const int WM_MOUSEWHEEL = 522;
        internal const int WM_NCCALCSIZE = 131;
        internal const int WM_NCACTIVATE = 134;
        internal const int WM_NCMOUSEMOVE = 160;
        internal const int WM_NCMOUSEHOVER = 672;
        internal const int WM_NCHITTEST = 132;
        internal const int WM_NCLBUTTONDBLCLK = 163;
        internal const int WM_NCLBUTTONDOWN = 161;
        internal const int WM_NCLBUTTONUP = 162;
        internal const int WM_NCMBUTTONDBLCLK = 169;
        internal const int WM_NCMBUTTONDOWN = 167;
        internal const int WM_NCMBUTTONUP = 168;
        internal const int WM_NCRBUTTONDBLCLK = 166;
        internal const int WM_NCRBUTTONDOWN = 164;
        internal const int WM_NCRBUTTONUP = 165;
        internal const int WM_NCPAINT = 133;
        internal const int WM_PAINT = 15;
        internal const int WM_RBUTTONDOWN = 516;
        internal const int WM_RBUTTONUP = 517;
        internal const int WM_QUERYENDSESSION = 17;
        internal const int WM_SETCURSOR = 32;
        internal const int WM_SETFOCUS = 7;
        internal const int WM_SETREDRAW = 11;
        internal const int WM_SIZE = 5;
        /// <summary>
        /// Private and uint, so code outside this class reaches them only through CloseWindow and
        /// the scroll helpers; the scroll helpers cast to int to pick the int-typed SendMessage
        /// overload.
        /// </summary>
        private const uint WM_VSCROLL = 0x115;
        private const uint WM_CLOSE = 0x0010;
        internal const int WVR_HREDRAW = 256;
        internal const int WVR_VREDRAW = 512;
        /// <summary>
        /// Equals WVR_HREDRAW | WVR_VREDRAW: 256 | 512 = 768.
        /// </summary>
        internal const int WVR_REDRAW = 768;
        #endregion

        /// <summary>
        /// Returns whether the window was already disabled before the call, not whether the call
        /// succeeded.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

		/// <summary>
		/// Sequential layout matching the Win32 COPYDATASTRUCT: a tag value, a byte count and a
		/// pointer to the payload. Once lpData is set, the struct owns that buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct CopyDataStruct : IDisposable {
			internal IntPtr dwData;
			internal int cbData;
			internal IntPtr lpData;

			/// <summary>
			/// Frees with LocalFree, so lpData must come from LocalAlloc. Zeroing it makes a second
			/// Dispose on the same variable do nothing. Being a struct, a copy keeps its own
			/// lpData, so dispose the variable that actually holds the allocation.
			/// </summary>
			public void Dispose() {
				if (this.lpData != IntPtr.Zero) {
					Native.LocalFree(this.lpData);
					this.lpData = IntPtr.Zero;
				}
			}
		}

		/// <summary>
		/// A null argument matches any class or title; IntPtr.Zero means no match, with the error
		/// available from Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("User32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		/// <summary>
		/// Callers set cbSize to Marshal.SizeOf of this struct and set dwMask bits for the fields
		/// the control should read or fill before sending it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct CHARFORMAT2 {
			internal Int32 cbSize;
			internal UInt32 dwMask;
			internal UInt32 dwEffects;
			internal Int32 yHeight;
			internal Int32 yOffset;
			internal Int32 crTextColor;
			internal Byte bCharSet;
			internal Byte bPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			internal Char[] szFaceName;
			internal Int16 wWeight;
			internal Int16 sSpacing;
			internal Int32 crBackColor;
			internal Int32 LCID;
			internal UInt32 dwReserved;
			internal Int16 sStyle;
			internal Int16 wKerning;
			internal Byte bUnderlineType;
			internal Byte bAnimation;
			internal Byte bRevAuthor;
		}

		[DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true)]
		internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		[StructLayout(LayoutKind.Sequential)]
		internal struct DLLVERSIONINFO {
			internal int cbSize;
			internal int dwMajorVersion;
			internal int dwMinorVersion;
			internal int dwBuildNumber;
			internal int dwPlatformID;
		}

		/// <summary>
		/// Returns false on failure. lpFreeBytesAvailable is the space open to the calling user,
		/// which can be less than lpTotalNumberOfFreeBytes when quotas apply.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpaceEx", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

		/// <summary>
		/// Private: reached only through IsUserAnAdminEx, which catches exceptions from the call
		/// itself.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "IsUserAnAdmin")]
		private static extern bool IsUserAnAdmin();
		[DllImport("gdi32", EntryPoint = "DeleteEnhMetaFile")]
		internal static extern int DeleteEnhMetaFile(IntPtr hemf);
		/// <summary>
		/// Returns an HRESULT (0 on success) and writes a nonzero value into enabled when desktop
		/// composition is on; dwmapi.dll exists only from Vista on, so earlier systems throw
		/// DllNotFoundException here.
		/// </summary>
		[DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
		internal static extern int DwmIsCompositionEnabled(ref int enabled);

		internal enum EmfToWmfBitsFlags : int {
			EmfToWmfBitsFlagsDefault = 0,
			EmfToWmfBitsFlagsEmbedEmf = 1,
			EmfToWmfBitsFlagsIncludePlaceable = 2,
			EmfToWmfBitsFlagsNoXORClip = 4,
		}

		/// <summary>
		/// With a null buffer it returns the number of bytes needed, so callers call it once to
		/// size the array and again to fill it.
		/// </summary>
		[DllImport("gdiplus.dll", EntryPoint = "GdipEmfToWmfBits")]
		internal static extern UInt32 GdipEmfToWmfBits(IntPtr hEmf, UInt32 bufferSize, Byte[] buffer, Int32 mappingMode, EmfToWmfBitsFlags flags);
		/// <summary>
		/// Each DC from GetDC or GetWindowDC must be returned with ReleaseDC using the same window
		/// handle; GetWindowDC also covers the non-client frame.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetDC")]
		internal static extern IntPtr GetDC(IntPtr hWnd);
		[DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
		internal static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
		[DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
		internal static extern IntPtr GetForegroundWindow();
		[DllImport("user32.dll", EntryPoint = "GetKeyNameText", CharSet = CharSet.Auto)]
		internal static extern int GetKeyNameText(int lParam, StringBuilder str, int size);
		/// <summary>
		/// High bit set (negative short) means the key is down; the low bit is the toggle state, as
		/// for Caps Lock.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetKeyState", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern short GetKeyState(int keyCode);
		/// <summary>
		/// For imports declared with SetLastError = true, read the error with
		/// Marshal.GetLastWin32Error instead; the runtime may make calls in between that overwrite
		/// the value this returns.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetLastError")]
		internal static extern int GetLastError();
		[DllImport("user32.dll", EntryPoint = "GetScrollPos")]
		internal static extern int GetScrollPos(IntPtr hWnd, int nBar);
		[DllImport("user32.dll", EntryPoint = "GetWindowDC")]
		internal static extern IntPtr GetWindowDC(IntPtr hWnd);
		/// <summary>
		/// Returns the thread id; the process id comes back through the out parameter.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
		internal static extern int GetWindowThreadProcessId(IntPtr hWnd, out IntPtr ProcessId);

        /// <summary>
        /// flag is the LocalAlloc uFlags value; the memory must be released with LocalFree, as
        /// CopyDataStruct.Dispose does.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LocalAlloc", SetLastError = true)]
        internal static extern IntPtr LocalAlloc(int flag, int size);

		#region WindowsInternetConnection
        /// <summary>
        /// Nonzero means a connection is reported; lpdwFlags receives connection-type bits and the
        /// name goes into lpszConnectionName, whose capacity must be at least dwNameLen.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedStateEx")]
        internal static extern Int32 InternetGetConnectedStateEx(out Int32 lpdwFlags, StringBuilder lpszConnectionName, Int32 dwNameLen, Int32 dwReserved);
        #endregion

		[DllImport("kernel32.dll", EntryPoint = "IsDBCSLeadByteEx")]
		internal static extern bool IsDBCSLeadByteEx(int CodePage, byte TestChar);
		[DllImport("uxtheme.dll", EntryPoint = "IsThemeActive")]
		internal static extern bool IsThemeActive();

        /// <summary>
        /// True when a network is reported; flags receives the connection type, to test against
        /// NETWORK_ALIVE_LAN.
        /// </summary>
        [DllImport("sensapi.dll", EntryPoint = "IsNetworkAlive")]
        internal static extern bool IsNetworkAlive(ref Int32 flags);

        [DllImport("user32.dll", EntryPoint = "LoadCursorFromFileW", CharSet = CharSet.Unicode)]
		internal static extern IntPtr LoadCursorFromFile(string str);
		[DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
		internal static extern IntPtr LocalFree(IntPtr p);
		[DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
		internal static extern int MapVirtualKey(uint uCode, uint uMapType);
		/// <summary>
		/// Queues the message and returns at once, unlike SendMessage, which waits until the target
		/// window procedure has handled it.
		/// </summary>
		[DllImport("user32", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
		internal static extern int PostMessage(IntPtr handle, int msg, int wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("user32.dll", EntryPoint = "RedrawWindow")]
		internal static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);
		/// <summary>
		/// All SendMessage imports call the same user32 export and differ only in how wParam and
		/// lParam are marshalled; a uint message id selects the (IntPtr, uint, int, int) form
		/// further down.
		/// </summary>
		[DllImport("user32", EntryPoint = "SendMessage")]
		internal static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
		[DllImport("user32", EntryPoint = "SendMessage")]
		internal static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
		[DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		internal static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref CHARFORMAT2 lp);

		/// <summary>
		/// CopyDataStruct goes by reference, so lParam is a pointer to it; the receiver can use
		/// lpData only while this call is blocking.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		internal static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref CopyDataStruct lParam);
		/// <summary>
		/// Binds the ANSI export explicitly, so HD_ITEM.pszText is marshalled as a single-byte
		/// string.
		/// </summary>
		[DllImport("user32", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		internal static extern int SendMessageHD(IntPtr hwnd, int wMsg, int wParam, ref HD_ITEM lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int SendMessageU4(IntPtr hwnd, [MarshalAs(UnmanagedType.U4)] int Msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
		[DllImport("user32", EntryPoint = "SetForegroundWindow", CharSet = CharSet.Auto)]
		internal static extern int SetForegroundWindow(IntPtr hWnd);
		#region Shell Objects
		/// <summary>
		/// Returns an HRESULT; ppidlLast points into pidl rather than being a separate allocation.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHBindToParent", CharSet = CharSet.Auto)]
		internal static extern int SHBindToParent(IntPtr pidl, ref Guid riid, ref IShellFolder ppv, ref IntPtr ppidlLast);

		[DllImport("shell32.dll", EntryPoint = "SHBindToParent", CharSet = CharSet.Auto)]
		internal static extern int SHBindToParent(IntPtr pidl, ref Guid riid, ref IShellFolder2 ppv, ref IntPtr ppidlLast);

		/// <summary>
		/// The desktop folder is the root of the shell namespace, from which other folders are
		/// bound; the result is an HRESULT.
		/// </summary>
		[DllImport("shell32", EntryPoint = "SHGetDesktopFolder", CharSet = CharSet.Auto)]
		internal static extern int SHGetDesktopFolder(out IShellFolder ppshf);

		/// <summary>
		/// cbFileInfo must be Marshal.SizeOf(SHFILEINFO); with SHGFI.PIDL in uFlags this IntPtr
		/// form takes an item ID list instead of a path string.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
		internal static extern int SHGetFileInfo(IntPtr pszPath, int dwFileAttributes, ref SHFILEINFO spi, int cbFileInfo, int uFlags);

		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
		internal static extern int SHGetFileInfo(StringBuilder pszPath, int dwFileAttributes, ref SHFILEINFO spi, int cbFileInfo, int uFlags);

		/// <summary>
		/// Same export returning IntPtr; with SHGFI.SYSICONINDEX that value is the system image
		/// list handle.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
		internal static extern IntPtr SHGetFileInfoH(string pszPath, int dwFileAttributes, ref SHFILEINFO spi, int cbFileInfo, int uFlags);

		/// <summary>
		/// Imported by ordinal 727 rather than by name; iiList selects the image-list size and riid
		/// the requested interface.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "#727")]
		internal static extern IntPtr SHGetImageList(int iiList, ref Guid riid, ref IImageList ppv);

		[DllImport("shell32.dll", EntryPoint = "#727")]
		internal static extern IntPtr SHGetImageList(int iiList, ref Guid riid, ref IntPtr ppv);

		/// <summary>
		/// pszPath needs room for 260 characters; the result is zero when the item has no
		/// file-system path.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "SHGetPathFromIDList", CharSet = CharSet.Auto)]
		internal static extern int SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

		/// <summary>
		/// On success pidl receives an item ID list that the caller must free with the COM task
		/// allocator.
		/// </summary>
		[DllImport("shell32", EntryPoint = "SHGetSpecialFolderLocation")]
		internal static extern int SHGetSpecialFolderLocation(int hwndOwner, int nFolder, ref IntPtr pidl);

		/// <summary>
		/// Turns a STRRET filled by GetDisplayNameOf into text in pszBuf; pidl is needed when the
		/// STRRET holds an offset into that ID list.
		/// </summary>
		[DllImport("shlwapi.dll", EntryPoint = "StrRetToBuf", CharSet = CharSet.Auto)]
		internal static extern int StrRetToBuf(ref STRRET_CSTR pstr, IntPtr pidl, StringBuilder pszBuf, int cchBuf);

		[DllImport("shlwapi.dll", EntryPoint = "StrRetToBuf", CharSet = CharSet.Auto)]
		internal static extern int StrRetToBuf(IntPtr pstr, IntPtr pidl, StringBuilder pszBuf, int cchBuf);

		/// <summary>
		/// The header control reads or fills only the fields named by bits in mask.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct HD_ITEM {
			internal int mask;
			internal int cxy;
			internal string pszText;
			internal int hbm;
			internal int cchTextMax;
			internal int fmt;
			internal int lParam;
			internal int iImage;
			internal int iOrder;
		}

		[DllImport("user32.dll", EntryPoint = "ToAscii")]
		internal static extern int ToAscii(uint uVirtKey, uint uScanCode, Byte[] lpKeyState, StringBuilder lpChar, uint flags);

		/// <summary>
		/// Only Next keeps the raw HRESULT; Skip, Reset and Clone are marshalled so that a failing
		/// HRESULT throws a COMException.
		/// </summary>
		[ComImportAttribute, Guid("000214F2-0000-0000-C000-000000000046"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
		internal interface IEnumIDList {
			/// <summary>
			/// Returns 0 when celt items were fetched and 1 (S_FALSE) when the enumeration ran out;
			/// pceltFetched gives the actual count.
			/// </summary>
			[PreserveSig]
			int Next(int celt, ref IntPtr rgelt, out int pceltFetched);

			void Skip(int celt);

			void Reset();

			void Clone(ref IEnumIDList ppenum);
		}

		[ComImportAttribute, InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown), Guid("000214EC-0000-0000-C000-000000000046")]
		internal interface IShellDetails {
			[PreserveSig]
			int GetDetailsOf(IntPtr pidl, int colId, ref SHELLDETAILS pDetails);

			[PreserveSig]
			int ColumnClick();
		}

		/// <summary>
		/// Every method is PreserveSig, so failures come back as HRESULT ints to check, not as
		/// exceptions; the order must not change because COM calls by vtable slot.
		/// </summary>
		[ComImportAttribute, InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown), Guid("000214E6-0000-0000-C000-000000000046")]
		internal interface IShellFolder {
			[PreserveSig]
			int ParseDisplayName(IntPtr hwndOwner, IntPtr pbcReserved, StringBuilder lpszDisplayName, out int pchEaten, out IntPtr ppidl, [Out] int pdwAttributes);

			[PreserveSig]
			int EnumObjects(IntPtr hwndOwner, [MarshalAs(UnmanagedType.U4)] SHCONTF grfFlags, ref IEnumIDList ppenumIDList);

			[PreserveSig]
			int BindToObject(IntPtr pidl, IntPtr pbcReserved, ref Guid riid, ref IShellFolder ppvOut);

			[PreserveSig]
			int BindToStorage(IntPtr pidl, IntPtr pbcReserved, ref Guid riid, IntPtr ppvObj);

			[PreserveSig]
			int CompareIDs(int lParam, IntPtr pidl1, IntPtr pidl2);

			[PreserveSig]
			int CreateViewObject(IntPtr hwndOwner, ref Guid riid, ref IShellDetails ppvOut);

			[PreserveSig]
			int GetAttributesOf(int cidl, ref IntPtr apidl, [MarshalAs(UnmanagedType.U4)] ref SFGAO rgfInOut);

			[PreserveSig]
			int GetUIObjectOf(IntPtr hwndOwner, int cidl, ref IntPtr apidl, ref Guid riid, [Out] int prgfInOut, ref IShellDetails ppvOut);

			/// <summary>
			/// lpName points to a caller-supplied STRRET, whose text is then read with StrRetToBuf.
			/// </summary>
			[PreserveSig]
			int GetDisplayNameOf(IntPtr pidl, [MarshalAs(UnmanagedType.U4)] SHGDN uFlags, IntPtr lpName);

			[PreserveSig]
			int SetNameOf(IntPtr hwndOwner, IntPtr pidl, StringBuilder lpszName, [MarshalAs(UnmanagedType.U4)] SHCONTF uFlags, ref IntPtr ppidlOut);
		}

		[ComImportAttribute, Guid("93F2F68C-1D1B-11D3-A30E-00C04F79ABD1"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
		internal interface IShellFolder2 : IShellFolder {
			new void GetDefaultSearchGuid();
			new void EnumSearches();
			new void GetDefaultColumn();
			new void GetDefaultColumnState();

			int GetDetailsEx(IntPtr pidl, ref SHCOLUMNID colId, [Out, MarshalAs(UnmanagedType.BStr)] VarEnum val);

			new int GetDetailsOf(IntPtr pidl, [In] int iColumn, ref SHELLDETAILS val);

			int MapColumnToSCID(int iColumn, ref SHCOLUMNID colID);
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct PARAFORMAT {
			internal int cbSize;
			internal uint dwMask;
			internal short wNumbering;
			internal short wReserved;
			internal int dxStartIndent;
			internal int dxRightIndent;
			internal int dxOffset;
			internal short wAlignment;
			internal short cTabCount;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			internal int[] rgxTabs;
			internal int dySpaceBefore;
			internal int dySpaceAfter;
			internal int dyLineSpacing;
			internal short sStyle;
			internal byte bLineSpacingRule;
			internal byte bOutlineLevel;
			internal short wShadingWeight;
			internal short wShadingStyle;
			internal short wNumberingStart;
			internal short wNumberingStyle;
			internal short wNumberingTab;
			internal short wBorderSpace;
			internal short wBorderWidth;
			internal short wBorders;
		}

		/// <summary>
		/// Several names share a value (CanMoniker, HasStorage and Stream are 0x00400000;
		/// ContentsMask and HasSubFolder are 0x80000000), so Enum.ToString may show any of them.
		/// The 0x80000000 values need unchecked because they exceed int.MaxValue.
		/// </summary>
		internal enum SFGAO : int {
			Browsable = 0x8000000,
			CanCopy = 0x00000001,
			CanDelete = 0x00000020,
			CanLink = 0x00000004,
			CanMoniker = 0x00400000,
			CanMove = 0x00000002,
			CanRename = 0x00000010,
			CapabilityMask = 0x00000177,
			Compressed = 0x04000000,
			ContentsMask = unchecked((int)0x80000000),
			DisplayAttrmask = 0x000F0000,
			DropTarget = 0x00000100,
			Encrypted = 0x00002000,
			FileSysAncestor = 0x10000000,
			FileSystem = 0x40000000,
			Folder = 0x20000000,
			Ghosted = 0x00008000,
			HasPropSheet = 0x00000040,
			HasStorage = 0x00400000,
			HasSubFolder = unchecked((int)0x80000000),
			Hidden = 0x00080000,
			IsSlow = 0x00004000,
			Link = 0x00010000,
			NewContent = 0x00200000,
			NonEnumerated = 0x00100000,
			ReadOnly = 0x00040000,
			Removable = 0x02000000,
			Share = 0x00020000,
			Storage = 0x00000008,
			StorageAncestor = 0x00800000,
			StorageCapMask = 0x70C50008,
			Stream = 0x00400000,
			Validate = 0x01000000,
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct SHCOLUMNID {
			internal Guid fmtid;
			internal int propid;
		}

		/// <summary>
		/// OR flags together: FOLDERS | NONFOLDERS = 0x20 | 0x40 = 0x60 enumerates both kinds, and
		/// INCLUDEHIDDEN adds hidden items.
		/// </summary>
		internal enum SHCONTF : int {
			FOLDERS = 0x0020,
			INCLUDEHIDDEN = 0x0080,
			NONFOLDERS = 0x0040,
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct SHELLDETAILS {
			internal int fmt;
			internal int cxChar;
			internal STRRET_CSTR str;
		}

		/// <summary>
		/// CharSet.Auto makes both fixed strings Unicode on NT-based Windows, so Marshal.SizeOf
		/// counts 260 and 80 two-byte characters; pass that size as cbFileInfo.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct SHFILEINFO {
			internal IntPtr hIcon;
			internal int iIcon;
			internal int dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			internal string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			internal string szTypeName;
		}

		internal enum SHGDN : int {
			FORADDRESSBAR = 0x4000,
			FORPARSING = 0x8000,
			INFOLDER = 0x0001,
			NORMAL = 0x0000,
		}

		/// <summary>
		/// Bits for SHGetFileInfo's uFlags; LARGEICON is 0, so large icons are what you get
		/// whenever SMALLICON (1) is not set.
		/// </summary>
		internal enum SHGFI : int {
			ADDOVERLAYS = 0x000000020,
			ATTR_SPECIFIED = 0x000020000,
			ATTRIBUTES = 0x000000800,
			DISPLAYNAME = 0x000000200,
			EXETYPE = 0x000002000,
			ICON = 0x000000100,
			ICONLOCATION = 0x000001000,
			LARGEICON = 0x000000000,
			LINKOVERLAY = 0x000008000,
			OPENICON = 0x000000002,
			PIDL = 0x000000008,
			SELECTED = 0x000010000,
			SHELLICONSIZE = 0x000000004,
			SMALLICON = 0x000000001,
			SYSICONINDEX = 0x000004000,
			TYPENAME = 0x000000400,
			USEFILEATTRIBUTES = 0x000000010,
		}

		/// <summary>
		/// Explicit layout models the STRRET union: uType at offset 0 tells which of the members
		/// overlaid at offset 4 is valid, so only one of cStr, pOleStr, pStr and uOffset is
		/// meaningful at a time.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		internal struct STRRET_CSTR {
			[FieldOffset(4)]
			internal IntPtr cStr;
			[FieldOffset(4)]
			internal IntPtr pOleStr;
			[FieldOffset(4)]
			internal IntPtr pStr;
			[FieldOffset(4)]
			internal uint uOffset;
			[FieldOffset(0)]
			internal uint uType;
		}

		#endregion

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		/// <summary>
		/// Overload with a uint message id, which CloseWindow reaches because WM_CLOSE is uint.
		/// </summary>
		[DllImport("user32", EntryPoint = "SendMessage")]
		internal static extern int SendMessage(IntPtr hWnd, uint wMsg, int wParam, int lParam);
		[DllImport("user32.dll", EntryPoint = "SetWindowText")]
		internal static extern bool SetWindowText(IntPtr hWnd, string lpString);
		/// <summary>
		/// Reports whether the process can write under HKEY_LOCAL_MACHINE by creating and then
		/// removing a test subkey.
		/// </summary>
		internal static bool CanWriteIntoHklm() {
            try {
                // Fails with an exception when the process lacks write access to HKLM\SOFTWARE.
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\CitaviTest\");
                // With false, a key that is already gone does not throw, so only the create step
                // decides the result.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\CitaviTest\", false);
                return true;
            }
            catch (Exception) {
                return false;
            }
        }
		/// <summary>
		/// Returns the keyboard layout's display name for a virtual key by building the lParam
		/// layout GetKeyNameText expects.
		/// </summary>
		internal static string GetLocalizedKeyStringUnsafe(int keyCode) {
			// Keeps only the low 16 bits, e.g. 0x0002002E becomes 0x2E = 46.
			long val = keyCode & 0xffff;
			StringBuilder str = new StringBuilder(256);
			// Map type 0 turns the virtual-key code into a scan code.
			long scanCode = MapVirtualKey(Convert.ToUInt32(val), 0);
			// GetKeyNameText reads the scan code from bits 16 to 23 of its lParam.
			scanCode = (scanCode << 16);
			// For the listed codes bit 24 (0x1000000), the extended-key flag, is set so the
			// extended key's name is returned; 46 from the example above is in the list.
			if (val == 45 || val == 46 || val == 144 || (val >= 33 && val <= 40)) {
				scanCode |= 0x1000000;
			}
			// The result is whatever fits in the 256-character buffer; an unknown key gives an
			// empty string.
			GetKeyNameText(Convert.ToInt32(scanCode), str, 256);
			return str.ToString();
		}
		/// <summary>
		/// Reports administrator rights, trying up to three ways in order and stopping at the first
		/// that answers.
		/// </summary>
		internal static bool IsUserAnAdminEx() {
			// Environment here is not System.Environment, which has no IsVistaOrWindows7 member;
			// when it is true the method returns true without any check.
			if (Environment.IsVistaOrWindows7) {
				return true;
			}
			try {
				// A false result is returned as is; only an exception from the call moves on to
				// the file test.
				return IsUserAnAdmin();
			}
            catch {
				try {
                    // Fallback: creating a file in Program Files succeeds only with write rights
                    // to that folder.
                    var tempFilePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), "AdminCheck.temp");

					File.Create(tempFilePath).Dispose();
					File.Delete(tempFilePath);
					return true;
				}
                catch { }
			}
			// Reached only when both the shell call and the file test threw.
			return false;
		}
		/// <summary>
		/// Sends text to another window as a UTF-16 buffer inside a CopyDataStruct, and frees the
		/// buffer after the receiver has returned.
		/// </summary>
		internal static void SendMessage(string text, IntPtr targetHandle, int msg, int wParam) {
            Native.CopyDataStruct copyData = new Native.CopyDataStruct();
            try {
                try {
                    // One extra char for the terminating null, two bytes per char: "abc" gives (3
                    // + 1) * 2 = 8 bytes.
                    copyData.cbData = (text.Length + 1) * 2;
                    // RDW_NOCHILDREN's value 64 is passed as the LocalAlloc flags, which
                    // LocalAlloc reads as zero-initialised fixed memory; that zeroing supplies the
                    // terminator, since only text.Length chars (6 bytes for "abc") are copied
                    // next.
                    copyData.lpData = Native.LocalAlloc(RDW_NOCHILDREN, copyData.cbData);
                    Marshal.Copy(text.ToCharArray(), 0, copyData.lpData, text.Length);
                    // The receiver sees 1 in dwData as the payload tag.
                    copyData.dwData = (IntPtr) 1;

                    // Blocks until the target has handled msg. A null text throws at text.Length
                    // before any allocation and is swallowed by the inner catch, as is any other
                    // exception here.
                    Native.SendMessage(targetHandle, msg, wParam, ref copyData);
                }
                catch (Exception) { }
            }
            finally {
                // SendMessage has returned by now, so the receiver is done with the buffer and it
                // can be freed.
                copyData.Dispose();
            }
        }
		/// <summary>
		/// Waits until the target window has handled WM_CLOSE; what closing means is up to that
		/// window.
		/// </summary>
		internal static void CloseWindow(IntPtr handle) {
			Native.SendMessage(handle, Native.WM_CLOSE, 0, 0);
		}
		/// <summary>
		/// Moves the target's vertical scroll by one line, like one click on the scroll bar's down
		/// arrow.
		/// </summary>
		internal static void Scroll(IntPtr handle) {
			Native.SendMessage(handle, (int)Native.WM_VSCROLL, Native.SB_LINEDOWN, 0);
		}
		internal static void ScrollPageDown(IntPtr handle) {
			Native.SendMessage(handle, (int)Native.WM_VSCROLL, Native.SB_PAGEDOWN, 0);
		}
		internal static void ScrollPageUP(IntPtr handle) {
			Native.SendMessage(handle, (int)Native.WM_VSCROLL, Native.SB_PAGEUP, 0);
		}
	}
}
