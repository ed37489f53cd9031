/*
 * Runs a browser-based OAuth authorize request and passes the resulting response to a listener
 * over a named pipe whose name is the state value. Start opens the authorize URL and, unless a
 * listener is already marked running, starts a background thread that creates the pipe and waits
 * for one client. ProcessResponse takes the raw callback text, parses it, opens the pipe named by
 * its state and writes the text as one fixed-size marshalled block. The listener reads that block
 * and raises OnAuthorizeResponse through Environment.SendEvent. State and IsRunning are static, so
 * every instance shares one pipe name and one running flag.
 */
using IdentityModel.Client;
using Microsoft.Win32.SafeHandles;
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace ZenlaNia.Citavi.Shell
{
    class OAuthLogin
    {
        #region Fields

        // Duplex: Pipes have bidirectional communication
        private const UInt32 DUPLEX = 0x00000003;

        /* File Attribute Constants*/
        private const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;

        private const UInt32 OPEN_EXISTING = 0x0000003;

        /// <summary>
        /// Custom URI scheme passed as the redirect target in the authorize URL.
        /// </summary>
        internal const string RedirectUri = "citavi://oauthlogincallback";
        #endregion

        #region Internal Properties

        /// <summary>
        /// Set by the listener thread only after the pipe exists, and cleared when it ends or fails
        /// to connect; Start reads it to decide whether to start another listener.
        /// </summary>
        internal static bool IsRunning;
        #endregion

        #region Private Properties

        /// <summary>
        /// Generated once and reused by later Start calls, so the pipe name stays the same across
        /// retries and matches the state the response carries back.
        /// </summary>
        private static string State;
        #endregion

        #region Events

        public event EventHandler<AuthorizeResponse> OnAuthorizeResponse;
        #endregion

        #region Private Methods

        /// <summary>
        /// Connects as a client to the pipe named after the given state; after logging the Win32
        /// error it returns null when no such pipe can be opened, for example when no listener is
        /// waiting.
        /// </summary>
        static SafeFileHandle CreateFile(string state)
        {
            var safeFileHandle = NativeMethods.CreateFile(
                                    @"\\.\pipe\" + state,
                                    // Read and Write access
                                    DUPLEX | NativeMethods.GENERIC_WRITE,
                                    0,                              // no sharing
                                    IntPtr.Zero,                    // default security attributes
                                    OPEN_EXISTING,                  // opens existing pipe
                                    FILE_FLAG_OVERLAPPED,           // overlapped I/O
                                    IntPtr.Zero);                   // no template file
            if (safeFileHandle.IsInvalid)
            {
                safeFileHandle.Close();
                safeFileHandle.Dispose();
                //We could not connect to the server
                Telemetry.TrackTrace("CreateFile failed", severityLevel: ApplicationInsights.SeverityLevel.Warning, new ValueTuple<string, object>("LastWin32Error", Marshal.GetLastWin32Error()));
                return null;
            }
            return safeFileHandle;
        }
        #endregion

        #region Internal Methods

        internal void Start()
        {
            // Builds the authorize endpoint under UrlConstants.Authority from the identity,
            // connect and authorize segments.
            var loginUrl = UrlBuilder.Combine(new string[] { UrlConstants.Authority, "identity", "connect", "authorize" });

            var oauth = new RequestUrl(loginUrl);
            var opt = new Dictionary<string, string>();
            // The UI culture's two-letter language code is sent as an extra Language parameter.
            opt.Add("Language", System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            if (string.IsNullOrEmpty(State))
            {
                State = Guid.NewGuid().ToString();
            }
            // Requests both an id token and an access token; the second new GUID is the nonce,
            // while State is also used as the pipe name.
            var url = oauth.CreateAuthorizeUrl("YOUR_CLIENT_ID", "id_token token", "openid webapi profile", RedirectUri, State, Guid.NewGuid().ToString(), extra: new Parameters(opt));

            // Opens the URL with the shell's default handler.
            Process.Start(url);

            if (!IsRunning)
            {
                // As a background thread, the listener does not keep the process alive if the
                // login never completes.
                var thread = new Thread(StartPipeServer) { Name = "OAuthLoginThread", IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        internal void ProcessResponse(string raw)
        {
            try
            {
                // Entities are decoded before parsing, and the decoded text is also what goes
                // through the pipe.
                raw = WebUtility.HtmlDecode(raw);
                var autrBec = new AuthorizeResponse(raw);
                // Errors are only logged and no pipe is opened, so a waiting listener keeps
                // waiting.
                if (autrBec.IsError)
                {
                    Telemetry.TrackTrace(autrBec.Error, SeverityLevel.Error);
                    Telemetry.TrackTrace(autrBec.ErrorDescription, SeverityLevel.Error);
                }
                else
                {
                    // The state returned in the response selects the pipe, so only a listener
                    // created with the same State receives the message.
                    var safeFileHandle = CreateFile(autrBec.State);
                    if (safeFileHandle == null || true.Equals(safeFileHandle.IsInvalid))
                    {
                        //We could not connect to the server
                        Telemetry.TrackTrace("ProcessResponse: CreateFile failed", severityLevel: ApplicationInsights.SeverityLevel.Error);
                        return;
                    }

                    using (var fileStream = new FileStream(safeFileHandle, FileAccess.Write, Marshal.SizeOf(typeof(OAuthPipeData)), isAsync: true))
                    {
                        var response = new OAuthPipeData();
                        response.Argument = raw;

                        // The string is marshalled into a fixed-size Unicode buffer, so every
                        // message has the same byte length whatever the response length; this
                        // length is what the listener reads back.
                        int objsize = Marshal.SizeOf<OAuthPipeData>(response);
                        IntPtr ptr = Marshal.AllocHGlobal(objsize);
                        GCHandle ptrHandle = GCHandle.Alloc(ptr);
                        Marshal.StructureToPtr(response, ptr, false);
                        byte[] bytes = new byte[objsize];
                        Marshal.Copy(ptr, bytes, 0, bytes.Length);
                        ptrHandle.Free();
                        Marshal.FreeHGlobal(ptr);
                        using (var writer = new BinaryWriter(fileStream))
                        {
                            writer.Write(bytes, 0, objsize);
                            writer.Flush();
                            writer.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, severityLevel: ApplicationInsights.SeverityLevel.Error);
            }
        }

        /// <summary>
        /// Creates the pipe named after State, waits for one client, reads one block and raises
        /// OnAuthorizeResponse. The thread then ends, so each listener started by Start serves a
        /// single response.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        void StartPipeServer()
        {
            try
            {
                var ptrSecurityAttributes = IntPtr.Zero;
                var sAttrib = NativeMethods.CreateLowIntegrityAccess();
                // The security attributes are copied to unmanaged memory because CreateNamedPipe
                // takes them as a pointer.
                ptrSecurityAttributes = Marshal.AllocHGlobal(sAttrib.nLength);
                Marshal.StructureToPtr(sAttrib, ptrSecurityAttributes, false);

                var outBufferSize = Convert.ToUInt32(Marshal.SizeOf(typeof(OAuthPipeData)));
                var safeFileHandle = NativeMethods.CreateNamedPipe(@"\\.\pipe\" + State,
                                                                   // Read and Write access, FILE_FLAG_OVERLAPPED for duplex
                                                                   DUPLEX | FILE_FLAG_OVERLAPPED,
                                                                   0,                              // byte mode
                                                                   10,                             // max. instances
                                                                   outBufferSize,                  // output buffer size
                                                                   outBufferSize,                  // input buffer size
                                                                   0,                              // client time-out
                                                                   ptrSecurityAttributes);         // low integrity security

                // On failure the thread exits before setting IsRunning, so a later Start tries
                // again.
                if (safeFileHandle == null || true.Equals(safeFileHandle.IsInvalid))
                {
                    return;
                }

                IsRunning = true;

                // Blocks until a client connects; a client that already connected between pipe
                // creation and this call is still accepted.
                if (0 == NativeMethods.ConnectNamedPipe(safeFileHandle, IntPtr.Zero) && Marshal.GetLastWin32Error() != 535) // ERROR_PIPE_CONNECTED
                {
                    IsRunning = false;
                    return;
                }

                var inBufferSize = Marshal.SizeOf(typeof(OAuthPipeData));

                using (var fileStream = new FileStream(safeFileHandle, FileAccess.ReadWrite, inBufferSize, true))
                {
                    var bufferArray = new byte[outBufferSize];
                    int length = 0;
                    // A single read of the fixed-size block, which is then unmarshalled back into
                    // OAuthPipeData.
                    length = fileStream.Read(bufferArray, 0, inBufferSize);
                    var ptr = Marshal.AllocHGlobal(bufferArray.Length);
                    Marshal.Copy(bufferArray, 0, ptr, bufferArray.Length);
                    OAuthPipeData pipeData = (OAuthPipeData)Marshal.PtrToStructure(ptr, typeof(OAuthPipeData));
                    // Subscribers receive a new AuthorizeResponse parsed from the received text,
                    // with dispatch handed to Environment.SendEvent.
                    Environment.SendEvent(state => OnAuthorizeResponse?.Invoke(this, new AuthorizeResponse(pipeData.Argument)));
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, severityLevel: ApplicationInsights.SeverityLevel.Error);
            }
            // Reached after success and after a caught exception, so the flag is cleared for the
            // next Start.
            IsRunning = false;
        }
        #endregion

        /// <summary>
        /// Sequential Unicode layout with a by-value string gives a fixed marshalled size. Both
        /// sides use it as the pipe buffer size and as the message length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        [Serializable]
        class OAuthPipeData
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x10000)]
            public string Argument;
        }

    }
}
