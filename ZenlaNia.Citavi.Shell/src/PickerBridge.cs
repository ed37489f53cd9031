/*
 * Runs a named-pipe server that lets external picker clients query and drive the running
 * application. InitializePipeServer starts a background thread whose loop creates a pipe instance,
 * waits for a client to connect, hands the connected handle to a new reader thread, and then
 * creates the next instance. Each reader takes a shared lock and reads one fixed-size message. It
 * answers duplicate-check and transformer queries by writing one fixed-size reply, or forwards
 * other actions and the alternative layout to CitaviCommunicationWindow.PerformMessage, and then
 * closes the pipe. ClosePipeServer sets the shared _closing flag and disconnects the pending pipe
 * so that the server loop ends.
 */
using Gibraltar.Agent;
using Microsoft.Win32.SafeHandles;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace ZenlaNia.Citavi.Shell
{
	internal static class PickerBridge
	{
		#region Variables

		/// <summary>
		/// Win32 PIPE_ACCESS_DUPLEX and FILE_FLAG_OVERLAPPED open-mode bits, combined in
		/// CreateNamedPipe; ERROR_PIPE_CONNECTED is what ConnectNamedPipe reports when a client
		/// connected before the call, and the server loop treats it as success.
		/// </summary>
		private const uint PipeAccessDuplex = 0x00000003;
		private const uint FileFlagOverlapped = 0x40000000;
		private const int ErrorPipeConnected = 535;

		/// <summary>
		/// The most recently created pipe instance, the one the server loop is waiting on;
		/// ClosePipeServer closes only this handle, while handles already passed to reader threads
		/// are closed by those threads.
		/// </summary>
		private static SafeFileHandle _activePipe;
		/// <summary>
		/// Set by ClosePipeServer and not reset anywhere in this class, so a later accept loop
		/// returns at its first check.
		/// </summary>
		private static bool _closing;
		private static string _pickerPipeName;
		/// <summary>
		/// Held for the whole of ReadPipeData, so messages from concurrently connected clients are
		/// handled one at a time.
		/// </summary>
		private static object _lockObj = new object();

		#endregion

		#region Properties

		/// <summary>
		/// Built on first access by appending NativeMethods.GetLogonId() to a fixed pipe prefix,
		/// then cached; clients must connect to the same name.
		/// </summary>
		private static string PickerPipeName
		{
			get
			{
				if (string.IsNullOrEmpty(_pickerPipeName))
				{
					_pickerPipeName = @"\\.\pipe\CitaviPickerPipe" + NativeMethods.GetLogonId();
				}
				return _pickerPipeName;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Setting _closing before disconnecting matters: disconnecting and closing the waiting
		/// handle makes the server thread's ConnectNamedPipe fail, and the flag makes it log that
		/// as a shutdown instead of a warning. If _activePipe is null or already closed, nothing
		/// changes, not even the flag. Errors are logged, not thrown.
		/// </summary>
		internal static void ClosePipeServer()
		{
			try
			{
				if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "Close Pipe Server Start", null);
				if (_activePipe != null && _activePipe.IsClosed == false)
				{
					_closing = true;
					NativeMethods.DisconnectNamedPipe(_activePipe);
					_activePipe.Close();
				}
				if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "Close Pipe Server End", null);
			}
			catch (Exception ex)
			{
				Log.Error(ex, string.Empty, ex.Message, null);
			}
		}

		/// <summary>
		/// Reads one character as the PickerType and the next eight digits, split 4-2-2, as a
		/// Version; for example "100060211" gives the type from "1" (Enum.Parse also accepts a
		/// numeric string) and "0006.02.11", which Version parses as 6.2.11. An id shorter than
		/// nine characters makes Substring throw, and an unknown first character makes Enum.Parse
		/// throw; the caller's catch logs both.
		/// </summary>
		private static PickerStruct ConvertClientId(string clientId)
		{
			PickerStruct ps = new PickerStruct();
			ps.Type = (PickerType)Enum.Parse(typeof(PickerType), clientId[0].ToString());
			string versionString = clientId.Substring(1, 4) + '.' + clientId.Substring(5, 2) + '.' + clientId.Substring(7, 2);
			ps.Version = new Version(versionString);
			return ps;
		}

		/// <summary>
		/// Returns at once; as a background thread the accept loop does not keep the process alive.
		/// </summary>
		internal static void InitializePipeServer()
		{
			if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "Start Pipe Server", null);
			var t = new Thread(StartPickerPipeServer);
			t.IsBackground = true;
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
		}

		/// <summary>
		/// Runs action synchronously on the thread that owns the primary main form, via
		/// Control.Invoke.
		/// </summary>
		private static void InvokePrimaryMainForm(MethodInvoker action)
		{
			Program.ActiveProjectShell.PrimaryMainForm.Invoke(action);
		}

		/// <summary>
		/// Each iteration creates a fresh pipe instance, blocks in ConnectNamedPipe until a client
		/// arrives, and gives that handle to a new reader thread so the next instance can be
		/// created right away. A failure to create or connect ends the loop for good; exceptions
		/// are logged.
		/// </summary>
		private static void StartPickerPipeServer()
		{
			try
			{
				IntPtr securityAttributes = IntPtr.Zero;
				// The security attributes are copied once into unmanaged memory and reused for
				// every pipe instance created below.
				var sa = NativeMethods.CreateLowIntegrityNamedPipe();
				securityAttributes = Marshal.AllocHGlobal(sa.nLength);
				Marshal.StructureToPtr(sa, securityAttributes, false);
				// Both pipe buffer sizes equal one CitaviPickerPipeData, the size of every request
				// and reply.
				uint structSize = Convert.ToUInt32(Marshal.SizeOf(typeof(NativeMethods.CitaviPickerPipeData)));
				while (true)
				{
					if (_closing)
					{
						return;
					}
					// Pipe mode 0 is byte type, byte read mode and blocking wait; at most 10
					// instances may exist at once.
					SafeFileHandle handle = NativeMethods.CreateNamedPipe(PickerPipeName, PipeAccessDuplex | FileFlagOverlapped, 0, 10, structSize, structSize, 0, securityAttributes);
					if (handle.IsInvalid)
					{
						Log.Warning(string.Empty, "CreateNamedPipe failed", null);
						return;
					}
					// Published before blocking so ClosePipeServer can disconnect this instance
					// and unblock the wait.
					_activePipe = handle;
					// A zero return with ERROR_PIPE_CONNECTED means a client connected between
					// creation and this call, which counts as connected; any other failure ends
					// the loop, logged as a shutdown when ClosePipeServer caused it.
					if (NativeMethods.ConnectNamedPipe(handle, IntPtr.Zero) == 0 && Marshal.GetLastWin32Error() != ErrorPipeConnected)
					{
						if (_closing)
						{
							if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ClosePipeServer", null);
						}
						else
						{
							Log.Warning(string.Empty, "ConnectNamedPipe failed", null);
						}
						return;
					}
					// A connect that succeeds while closing is not served.
					if (_closing)
					{
						if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ClosePipeServer", null);
						return;
					}
					NativeMethods.PipeClient currentClient;
					currentClient = new NativeMethods.PipeClient();
					currentClient.handle = handle;
					Thread thread;
					// STA is needed because the reader may call Clipboard.GetText through
					// PerformAdobePickerAction; the reader takes over closing handle.
					thread = new Thread(ReadPipeData);
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start(currentClient);
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, string.Empty, ex.Message, null);
			}
		}

		/// <summary>
		/// Everything, including the reply, runs under _lockObj. The outer finally closes the
		/// stream and the pipe handle on every path, early returns included, so each connection
		/// carries one request and at most one reply.
		/// </summary>
		private static void ReadPipeData(object clientObj)
		{
			lock (_lockObj)
			{
				var currentClient = (NativeMethods.PipeClient)clientObj;
				try
				{
					var structSize = Marshal.SizeOf(typeof(NativeMethods.CitaviPickerPipeData));
					// isAsync must be true because the pipe was created with FILE_FLAG_OVERLAPPED,
					// and FileStream requires this to match the handle; the buffer size equals one
					// message.
					currentClient.stream = new FileStream(currentClient.handle, FileAccess.ReadWrite, structSize, true);
					var buffer = new byte[structSize];
					var result = new NativeMethods.CitaviPickerPipeData();
					var bytesRead = 0;
					try
					{
						// A single Read; bytesRead is used only for logging.
						bytesRead = currentClient.stream.Read(buffer, 0, structSize);
					}
					catch (Exception ex)
					{
						Log.Error(ex, string.Empty, ex.Message, null);
						return;
					}
					// Copied to unmanaged memory so the same bytes can be read as either structure
					// layout; the finally below frees it.
					var unmanagedPointer = Marshal.AllocHGlobal(buffer.Length);
					try
					{
						if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "NamedPipe", "ReadPipeData bytes: {0}", bytesRead);
						Marshal.Copy(buffer, 0, unmanagedPointer, buffer.Length);
						result = (NativeMethods.CitaviPickerPipeData)Marshal.PtrToStructure(unmanagedPointer, typeof(NativeMethods.CitaviPickerPipeData));
						// A message whose ClientId is empty or lacks the fixed prefix checked here
						// is reread from the same bytes as an AbobePickerPipeData and handled
						// separately.
						if (result.ClientId.Length == 0 || result.ClientId.StartsWith("22011") == false)
						{
							var adobeResult = (NativeMethods.AbobePickerPipeData)Marshal.PtrToStructure(unmanagedPointer, typeof(NativeMethods.AbobePickerPipeData));
							PerformAdobePickerAction(adobeResult);
							return;
						}
						// Message carries the action name; ClientId is converted before any action
						// runs, so a malformed id aborts the request through the outer catch.
						var action = result.Message.ParseEnum<PickerActionType>();
						PickerStruct client = ConvertClientId(result.ClientId);
						if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ReadPipeData ClientId", "{0} {1}", client.Type, client.Version);
						if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ReadPipeData Content", "{0}", result.Content);
						if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ReadPipeData Message", "{0}", result.Message);
						switch (action)
						{
							// Replies "1" if the active project's references contain the
							// identifying text from Content, else "0", echoing the request's
							// Message.
							case PickerActionType.DuplicateCheck:
								string identifyingInformation = result.Content;
								bool isDuplicate = Program.ActiveProjectShell.Project.References.ContainsIdentifier(identifyingInformation);
								var duplicateData = new NativeMethods.CitaviPickerPipeData();
								duplicateData.ClientId = "";
								duplicateData.Content = isDuplicate ? "1" : "0";
								duplicateData.Message = result.Message;
								duplicateData.ReferenceProperty = "";
								// The same reply pattern repeats in the cases below: marshal the
								// structure into unmanaged memory, copy exactly structSize bytes
								// into a managed buffer, free the memory and write the buffer;
								// disposing the BinaryWriter closes the pipe stream.
								var duplicateDataSize = Marshal.SizeOf(duplicateData);
								var duplicateDataIntPtr = Marshal.AllocHGlobal(duplicateDataSize);
								var duplicateDataHandle = GCHandle.Alloc(duplicateDataIntPtr);
								Marshal.StructureToPtr(duplicateData, duplicateDataIntPtr, false);
								var duplicateBuffer = new byte[structSize];
								Marshal.Copy(duplicateDataIntPtr, duplicateBuffer, 0, duplicateBuffer.Length);
								duplicateDataHandle.Free();
								Marshal.FreeHGlobal(duplicateDataIntPtr);
								using (var bw = new BinaryWriter(currentClient.stream))
								{
									bw.Write(duplicateBuffer, 0, structSize);
									bw.Flush();
									bw.Close();
								}
								break;
							case PickerActionType.GetTransformerCount:
							case PickerActionType.GetISBNTransformerCount:
								var data = new NativeMethods.CitaviPickerPipeData();
								data.ClientId = "";
								// For the ISBN list one extra slot is counted when the WorldCat
								// transformer is not already a favorite, because GetTransformer
								// answers any index at or past the list's end with that
								// transformer. Example: three ISBN favorites without WorldCat give
								// a count of 4, and index 3 then yields WorldCat.
								var count = action == PickerActionType.GetTransformerCount ? Program.Engine.Settings.DataExchange.OnlineTransformerFavorites.Count : Program.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites.Count;
								if (action == PickerActionType.GetISBNTransformerCount && Program.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites.Contains(FileImportSupport.WorldCatTransformerId) == false)
								{
									count++;
								}
								data.Content = count.ToString();
								data.Message = string.Empty;
								data.ReferenceProperty = string.Empty;
								var length = Marshal.SizeOf(data);
								var intPtr = Marshal.AllocHGlobal(length);
								var handle = GCHandle.Alloc(intPtr);
								Marshal.StructureToPtr(data, intPtr, false);
								var buffer2 = new byte[structSize];
								Marshal.Copy(intPtr, buffer2, 0, buffer2.Length);
								handle.Free();
								Marshal.FreeHGlobal(intPtr);
								using (var bw = new BinaryWriter(currentClient.stream))
								{
									bw.Write(buffer2, 0, structSize);
									bw.Flush();
									bw.Close();
								}
								break;
							case PickerActionType.GetTransformer:
							case PickerActionType.GetISBNTransformer:
								// Content carries the zero-based index; non-numeric content throws
								// and is logged by the outer catch. For either list an index at or
								// past its end falls back to the WorldCat transformer; a null
								// lookup result means no reply is written.
								int index = Convert.ToInt32(result.Content);
								var favorites = action == PickerActionType.GetTransformer ? Program.Engine.Settings.DataExchange.OnlineTransformerFavorites : Program.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites;
								Transformer transformer = null;
								if (index >= favorites.Count)
								{
									transformer = Program.Engine.TransformerManager.GetTransformer(FileImportSupport.WorldCatTransformerId);
								}
								else
								{
									transformer = Program.Engine.TransformerManager.GetTransformer(favorites[index]);
								}
								if (transformer == null)
								{
									return;
								}
								var transformerData = new TransformerData();
								transformerData.Id = transformer.Id.ToString();
								bool performTransformation = true;
								// Stored credentials are copied into the reply unless both
								// username and password come back empty. Without stored
								// credentials, none of the transformer's password, username or
								// group may equal "?", and then only its display name is sent. In
								// the no-reply cases the client receives nothing before the pipe
								// is closed.
								if (Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Contains(transformer))
								{
									var credential = Program.Engine.Settings.DataExchange.OnlineRequestCredentials[transformer];
									transformerData.DisplayName = credential.DisplayName;
									credential.ApplyCredentials(ref transformerData.Username, ref transformerData.Password, ref transformerData.Group);
									if (string.IsNullOrEmpty(transformerData.Username) && string.IsNullOrEmpty(transformerData.Password))
									{
										performTransformation = false;
									}
								}
								else if (transformer == null)
								{
									performTransformation = false;
								}
								else if (transformer.OnlineImportSettings.Password != "?" && transformer.OnlineImportSettings.Username != "?" && transformer.OnlineImportSettings.Group != "?")
								{
									transformerData.DisplayName = transformer.DisplayName;
								}
								else
								{
									performTransformation = false;
								}
								if (performTransformation)
								{
									// TransformerData goes into the same structSize-byte reply
									// frame as the other replies.
									var transformerData2Size = Marshal.SizeOf(transformerData);
									var transformerData2IntPtr = Marshal.AllocHGlobal(transformerData2Size);
									var transformerData2Handle = GCHandle.Alloc(transformerData2IntPtr);
									Marshal.StructureToPtr(transformerData, transformerData2IntPtr, false);
									var transformerData2Buffer = new byte[structSize];
									Marshal.Copy(transformerData2IntPtr, transformerData2Buffer, 0, transformerData2Buffer.Length);
									transformerData2Handle.Free();
									Marshal.FreeHGlobal(transformerData2IntPtr);
									using (var bw = new BinaryWriter(currentClient.stream))
									{
										bw.Write(transformerData2Buffer, 0, structSize);
										bw.Flush();
										bw.Close();
									}
								}
								break;
							default:
								// Prepends ReferenceProperty as its own line unless Content
								// already starts with it; e.g. ReferenceProperty "Title" and
								// Content "Foo" become "Title\r\nFoo".
								if (string.IsNullOrEmpty(result.ReferenceProperty) == false && result.Content.StartsWith(result.ReferenceProperty) == false)
								{
									result.Content = $"{result.ReferenceProperty}\r\n{result.Content}";
								}
								// The numeric ClientId is converted to Int32 and passed as an
								// IntPtr; a value outside Int32 range throws and is logged.
								CitaviCommunicationWindow.PerformMessage(action, result.Content, new IntPtr(Convert.ToInt32(result.ClientId)));
								break;
						}
					}
					finally
					{
						Marshal.FreeHGlobal(unmanagedPointer);
					}
				}
				catch (Exception ex)
				{
					Log.Error(ex, string.Empty, ex.Message, null);
				}
				finally
				{
					try
					{
						currentClient.stream.Close();
						currentClient.handle.Close();
					}
					catch (Exception ex)
					{
						Log.Error(ex, string.Empty, ex.Message, null);
					}
				}
			}
		}

		/// <summary>
		/// Content "Clipboard" is a keyword: it is replaced by ReferenceProperty, a line break and
		/// the current clipboard text, which needs the STA reader thread. Otherwise
		/// ReferenceProperty is prepended as in ReadPipeData's default case. The Message string
		/// becomes a window message id through RegisterWindowMessage, which returns the same id for
		/// the same string system-wide. Errors are logged.
		/// </summary>
		private static void PerformAdobePickerAction(NativeMethods.AbobePickerPipeData data)
		{
			try
			{
				if (data.Content == "Clipboard")
				{
					data.Content = $"{data.ReferenceProperty}\r\n{Clipboard.GetText()}";
				}
				else if (string.IsNullOrEmpty(data.ReferenceProperty) == false && data.Content.StartsWith(data.ReferenceProperty) == false)
				{
					data.Content = $"{data.ReferenceProperty}\r\n{data.Content}";
				}
				if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ReadPipeData ClientId", "{0}", data.ClientId);
				if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ReadPipeData Content", "{0}", data.Content);
				if (ZenlaNia.Environment.VerboseLogging) Log.Verbose(string.Empty, "ReadPipeData Message", "{0}", data.Message);
				CitaviCommunicationWindow.PerformMessage(NativeMethods.RegisterWindowMessage(data.Message), data.Content, new IntPtr(Convert.ToInt32(data.ClientId)));
			}
			catch (Exception ex)
			{
				Log.Error(ex, null, ex.Message, null);
			}
		}

		#endregion

		#region Structs

		/// <summary>
		/// Reply layout for a transformer query, with Unicode strings stored inline in fixed-size
		/// char arrays. ByValTStr reserves one char for the terminator, so Id holds up to 36
		/// characters and the other fields up to 255; longer values are truncated when marshalled.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct TransformerData
		{
			#region Variables

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 37)]
			public string Id;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string DisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Username;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Password;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Group;

			#endregion
		}

		#endregion
	}
}
