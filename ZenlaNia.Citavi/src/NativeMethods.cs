/*
 * Declares P/Invoke bindings for Win32 file, clipboard, memory and window-message calls, Csp2.dll,
 * Simple MAPI, the shell32 known-folder lookup, and the YAZ ZOOM library, plus two small managed
 * helpers. The YAZ functions come as two parallel sets bound to x86\yaz.dll and x64\yaz.dll under
 * identical entry points, and their handles chain: an options handle feeds connection creation, a
 * connection plus a query feed a search, and the result set feeds the size and record calls.
 * SendTextMessage is the only method here that combines imports: it fills a CopyDataStruct with
 * LocalAlloc memory, hands it to SendMessage, and releases it with LocalFree.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Static holder for the native imports; every member is static, so callers share no instance
    /// state, only the loaded native libraries.
    /// </summary>
    internal static class NativeMethods
    {
        #region Constants
        /// <summary>
        /// Windows message value that ends a message loop when it is retrieved.
        /// </summary>
        internal const int WM_QUIT = 0x12;
        private const string MAPIDLL = "mapi32.dll";
        #endregion

        #region External methods

        /// <summary>
        /// Returns a SafeFileHandle, which closes the handle when disposed; a failure shows as an
        /// invalid handle, and because SetLastError is set the Win32 reason can be read right after
        /// the call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeFileHandle CreateFile(String pipeName,
             UInt32 dwDesiredAccess, UInt32 dwShareMode,
             IntPtr lpSecurityAttributes, UInt32 dwCreationDisposition,
             UInt32 dwFlagsAndAttributes, IntPtr hTemplate);

        /// <summary>
        /// Returns nonzero when the clipboard holds data in the given format, and zero otherwise.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int IsClipboardFormatAvailable(int wFormat);

        /// <summary>
        /// Reports whether the byte starts a two-byte character in the given code page.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool IsDBCSLeadByteEx(int CodePage, byte TestChar);

        /// <summary>
        /// Paired with LocalFree below; SendTextMessage uses both to own the buffer it sends.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LocalAlloc(int flag, int size);

        /// <summary>
        /// Returns zero on success; SendTextMessage ignores the result.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr LocalFree(IntPtr p);

        /// <summary>
        /// Overload for plain integer parameters; it returns only after the target window has
        /// processed the message.
        /// </summary>
        [DllImport("user32")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Because lParam is passed by ref, the marshaller sends a pointer to the struct; the
        /// buffer that lpData points to must stay allocated until this call returns, which
        /// SendTextMessage ensures by freeing it afterwards in finally.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, ref CopyDataStruct lParam);

        /// <summary>
        /// Copies data into a caller-supplied array; nMaxLength should not exceed the array length,
        /// because the native side sees only the raw buffer.
        /// </summary>
        [DllImport("Csp2.dll")]
        internal static extern int csp2GetPacket(Byte[] aBuffer, int index, int nMaxLength);

        /// <summary>
        /// The Csp2.dll imports return int results and take no handles, so any state between calls
        /// is held inside the native library.
        /// </summary>
        [DllImport("Csp2.dll")]
        internal static extern int csp2Init(int nComPort);

        [DllImport("Csp2.dll")]
        internal static extern int csp2ReadData();

        [DllImport("Csp2.dll")]
        internal static extern int csp2DataAvailable();

        [DllImport("Csp2.dll")]
        internal static extern int csp2ClearData();

        /// <summary>
        /// Same buffer and length pairing as csp2GetPacket: the array must be at least nMaxLength
        /// bytes.
        /// </summary>
        [DllImport("Csp2.dll")]
        internal static extern int csp2ReadRawData(byte[] aBuffer, int nMaxLength);

        [DllImport("Csp2.dll")]
        internal static extern int csp2PowerDown();

        [DllImport("Csp2.dll")]
        internal static extern int csp2Restore();

        /// <summary>
        /// Returns nonzero if the window was brought to the foreground.
        /// </summary>
        [DllImport("user32")]
        internal static extern int SetForegroundWindow(IntPtr hWnd);
        #endregion

        #region MAPI

        /// <summary>
        /// Ansi marshalling with BestFitMapping off and ThrowOnUnmappableChar on means a profile
        /// name or password holding characters outside the ANSI code page throws instead of being
        /// silently replaced. The session handle comes back through the out parameter.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPILogon", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPILogon(IntPtr UIParam,
                                                string ProfileName,
                                                string Password, int Flags,
                                                int Reserved,
                                                out IntPtr Session);
        //Ends an e-mail session initiated by MAPILogon
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPILogoff", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPILogoff(int Session, int UIParam,
                                                 int Flags, int Reserved);

        /// <summary>
        /// The message arrives as a native pointer through the out parameter; by Simple MAPI rules
        /// that memory belongs to MAPI and is released with MAPIFreeBuffer.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIReadMail", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIReadMail(int Session, int UIParam,
                                                 string MessageID, int Flags,
                                                 int Reserved, out IntPtr Message);

        /// <summary>
        /// The StringBuilder receives the next message ID, so the caller must give it enough
        /// capacity before the call; the marshaller passes only that capacity.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIFindNext", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIFindNext(int Session, int UIParam,
                                                 string MsgType, string SeedMsgID,
                                                 int Flag, int Reserved,
                                                 System.Text.StringBuilder MsgID);


        /// <summary>
        /// FilePaths and FileNames are single strings split on DelimStr, so several attachments
        /// travel in one argument.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPISendDocuments", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPISendDocuments(int UIParam, string DelimStr,
                                                      string FilePaths, string FileNames,
                                                      int Reserved);

        //Deletes a message from the Mail message store
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIDeleteMail", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIDeleteMail(int Session, int UIParam,
                                                   string MsgID, int Flags,
                                                   int Reserved);

        /// <summary>
        /// Session, window and message are raw pointers here, so the caller builds and frees the
        /// native message structure itself.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPISendMail", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPISendMail(IntPtr Session, IntPtr UIParam,
                                                 IntPtr Message, int Flags,
                                                 int Reserved);

        /// <summary>
        /// As with MAPIFindNext, the StringBuilder must be presized to take the ID of the saved
        /// message.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPISaveMail", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPISaveMail(int Session, int UIParam,
                                                 IntPtr Message, int Flags,
                                                 int Reserved,
                                                 System.Text.StringBuilder MsgID);

        /// <summary>
        /// The recipients the user picks come back as a count and a MAPI-owned array pointer, which
        /// is later released with MAPIFreeBuffer.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIAddress", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIAddress(int Session, int UIParam,
                                                string Caption, int nEditFields,
                                                string Label, int nRecipients,
                                                IntPtr Recips, int Flags,
                                                int Reserved, out int ulNewRecips,
                                                out IntPtr NewRecips);

        //Displays a dialog box that presents additional information 
        //about the entry
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIDetails", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIDetails(int Session, int UIParam,
                                                IntPtr Recipient, int Flags,
                                                int Reserved);

        /// <summary>
        /// The resolved recipient is MAPI-owned memory returned through the out pointer and must be
        /// released with MAPIFreeBuffer.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIResolveName", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIResolveName(int Session, int UIParam,
                                                    string UserName, int Flags,
                                                    int Reserved,
                                                    out IntPtr Recipient);

        /// <summary>
        /// Releases memory that the MAPI calls above return through out pointers; memory allocated
        /// by the caller must not be passed here.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi, EntryPoint = "MAPIFreeBuffer", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int MAPIFreeBuffer(IntPtr pv);

        #endregion

        #region Shell32

        /// <summary>
        /// The Guid is marshalled as a pointer to the folder ID, as the native API expects. The
        /// return value is an HRESULT (zero on success), and the string in pszPath is allocated by
        /// COM, so it has to be read with Marshal.PtrToStringUni and freed with
        /// Marshal.FreeCoTaskMem.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHGetKnownFolderPath(
            [MarshalAs(UnmanagedType.LPStruct)] Guid rfid,
            uint dwFlags,
            IntPtr hToken,
            out IntPtr pszPath
        );

        #endregion

        #region Yaz.dll
        /// <summary>
        /// Binds to the x86 library folder; a process can load only the yaz.dll that matches its
        /// own bitness, so callers must pick the X86 or X64 set to match. Connecting uses the
        /// options the connection was created with.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_connect", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConnectX86(IntPtr c, string host, int port);

        /// <summary>
        /// Creates the options handle that CreateConnectionX86 consumes; it is released with
        /// DestroyOptionsX86.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_create", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr CreateX86();

        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_create", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr CreateConnectionX86(IntPtr options);

        /// <summary>
        /// Parses a prefix-notation query string into a query handle made by GetQueryIntPtrX86; the
        /// int result reports whether parsing succeeded.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_query_prefix", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CreateQueryPrefixX86(IntPtr s, string query);

        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyConnectionX86(IntPtr c);

        /// <summary>
        /// This and DestroyResultSetX86 below bind the same native entry point and differ only in
        /// the spelling of the managed name.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr DestroyResultsetX86(IntPtr r);

        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyOptionsX86(IntPtr options);

        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_query_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyQueryX86(IntPtr s);

        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr DestroyResultSetX86(IntPtr r);

        /// <summary>
        /// Reports the number of hits in a result set as an unsigned value, so it needs a
        /// conversion before int-based record indexing.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_size", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern uint GetCountX86(IntPtr r);

        /// <summary>
        /// Reads the error state of a connection; connect and search return nothing themselves, so
        /// this is how their failures are seen.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_errcode", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int GetErrorCodeX86(IntPtr c);

        /// <summary>
        /// Private so that callers go through GetOptionsX86, which turns the returned pointer into
        /// a string.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_get", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        private static extern IntPtr GetOptionsPtrX86(IntPtr options, string key);

        /// <summary>
        /// Copies the native ANSI string into a managed string; Marshal.PtrToStringAnsi returns
        /// null for a zero pointer, so an option that is not set comes back as null rather than
        /// throwing.
        /// </summary>
        internal static string GetOptionsX86(IntPtr options, string key)
        {
            return Marshal.PtrToStringAnsi(GetOptionsPtrX86(options, key));
        }

        /// <summary>
        /// Fetches one record from a result set by position; this overload shares its managed name
        /// with the record-content call below.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_record", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetRecordX86(IntPtr r, int position);

        /// <summary>
        /// The native side writes the content length back through the ref parameter, so the caller
        /// should read the returned pointer only up to that many bytes and not rely on termination.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_record_get", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetRecordX86(IntPtr record, string type, ref int length);

        /// <summary>
        /// Runs the query on the connection and returns a new result set handle, which is released
        /// with the resultset destroy call.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_search", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetResultSetX86(IntPtr c, IntPtr q);

        /// <summary>
        /// Options are key and value strings; the Ansi settings make characters that cannot be
        /// mapped throw.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_set", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void SetOptionsX86(IntPtr options, string key, string value);

        /// <summary>
        /// Creates an empty query handle, to be filled by CreateQueryPrefixX86 and released with
        /// DestroyQueryX86.
        /// </summary>
        [DllImport(@"x86\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_query_create", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetQueryIntPtrX86();

        /// <summary>
        /// The x64 set mirrors the x86 set entry for entry; only the library path differs, so any
        /// change to one signature has to be made in both.
        /// </summary>
        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_connect", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConnectX64(IntPtr c, string host, int port);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_create", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr CreateX64();

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_create", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr CreateConnectionX64(IntPtr options);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_query_prefix", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int CreateQueryPrefixX64(IntPtr s, string query);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyConnectionX64(IntPtr c);

        /// <summary>
        /// Like the x86 pair, this and DestroyResultSetX64 bind the same native function.
        /// </summary>
        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr DestroyResultsetX64(IntPtr r);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyOptionsX64(IntPtr options);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_query_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void DestroyQueryX64(IntPtr s);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_destroy", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr DestroyResultSetX64(IntPtr r);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_size", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern uint GetCountX64(IntPtr r);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_errcode", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern int GetErrorCodeX64(IntPtr c);

        /// <summary>
        /// Private for the same reason as GetOptionsPtrX86; GetOptionsX64 wraps it.
        /// </summary>
        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_get", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        private static extern IntPtr GetOptionsPtrX64(IntPtr options, string key);

        /// <summary>
        /// Same conversion as GetOptionsX86: a zero pointer becomes null.
        /// </summary>
        internal static string GetOptionsX64(IntPtr options, string key)
        {
            return Marshal.PtrToStringAnsi(GetOptionsPtrX64(options, key));
        }

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_resultset_record", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetRecordX64(IntPtr r, int position);

        /// <summary>
        /// The length comes back through the ref parameter, as in the x86 overload.
        /// </summary>
        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_record_get", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetRecordX64(IntPtr record, string type, ref int length);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_connection_search", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetResultSetX64(IntPtr c, IntPtr q);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_options_set", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void SetOptionsX64(IntPtr options, string key, string value);

        [DllImport(@"x64\yaz.dll", CharSet = CharSet.Ansi, EntryPoint = "ZOOM_query_create", SetLastError = true, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern IntPtr GetQueryIntPtrX64();
        #endregion

        /// <summary>
        /// Sends text to a window as UTF-16 in a local-memory buffer. The call is synchronous, so
        /// the receiver must copy the data before returning, because the buffer is freed right
        /// after. Any exception is reported to telemetry and not rethrown.
        /// </summary>
        internal static void SendTextMessage(System.IntPtr hwnd, string text, int msg)
        {
            // Declared outside try so that finally can see lpData; a new struct starts with lpData
            // zero, so an early failure skips the free.
            NativeMethods.CopyDataStruct cds = new NativeMethods.CopyDataStruct();
            try
            {
                // Two bytes per UTF-16 char plus one extra char for a terminator; for "abc" this
                // gives (3 + 1) * 2 = 8 bytes.
                cds.cbData = (text.Length + 1) * 2;
                // Flag 0x0040 asks LocalAlloc to zero the memory, so the terminator char is
                // already zero; only text.Length chars are copied next, and for "abc" bytes 6 and
                // 7 stay zero.
                cds.lpData = LocalAlloc(0x0040, cds.cbData);
                // A null text throws at text.Length before anything is allocated; that exception
                // goes to telemetry and finally has nothing to free.
                System.Runtime.InteropServices.Marshal.Copy(text.ToCharArray(), 0, cds.lpData, text.Length);
                cds.dwData = (IntPtr)1;
                // The struct travels by ref, so the receiving window reads cbData and lpData from
                // this instance while the call is in progress.
                SendMessage(hwnd, msg, 0, ref cds);
            }
            catch (Exception ex)
            {
                // Failures are only recorded, so the caller cannot tell whether the text was
                // delivered.
                Telemetry.TrackException(exception: ex);
            }
            finally
            {
                // Freed only after SendMessage has returned, which keeps the buffer valid for the
                // whole synchronous send.
                if (cds.lpData != IntPtr.Zero) LocalFree(cds.lpData);
            }
        }

        /// <summary>
        /// The first three fields, in this order, form the layout that is passed to SendMessage: a
        /// tag value, the byte count, then the data pointer. Disposing only clears fields and never
        /// frees lpData; SendTextMessage frees that memory itself.
        /// </summary>
        internal struct CopyDataStruct : IDisposable
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;

            /// <summary>
            /// Set after the first Dispose so that later calls do nothing.
            /// </summary>
            private bool _disposed;

            /// <summary>
            /// Being a struct, Dispose clears only the instance it is called on, not copies made
            /// earlier by assignment or boxing.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                // Guard that makes a repeated Dispose a no-op.
                if (!_disposed)
                {
                    this.dwData = IntPtr.Zero;
                    this.lpData = IntPtr.Zero;
                    _disposed = true;
                }
            }
        }
    }
}
