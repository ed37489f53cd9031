/*
 * Runs a named-pipe server through which picker clients talk to the running application, and
 * imports the references they send into a project. InitializePipeServer starts a background STA
 * thread that loops in StartPipeServer. Each pass creates one pipe instance and hands the
 * connected handle to a new ReadPipeData thread. ReadPipeData reads one fixed-size marshalled
 * CitaviPickerPipeData record and wraps it in CitaviPickerPipeDataEx to reach shared-memory
 * payloads. It then dispatches on Message, sends UI work through MainThreadContext, and writes at
 * most one reply before closing the connection. A static lock serialises request handling, and
 * ClosePipeServer sets _closing and disconnects the active handle so the accept loop exits.
 */
using Microsoft.Win32.SafeHandles;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZenlaNia.Citavi.Shell
{
	public static class PickerBridgeEx
	{
        #region Enums

		/// <summary>
		/// Bit flags parsed from a request's Argument. They decide whether a linked file is copied
		/// into the project's attachments folder and whether the copy is named after the
		/// reference's short title. The flags combine, so 0x3 means both.
		/// </summary>
		[Flags]
		private enum FileCopyAction
		{
			None = 0x0,
			CopyToAttachmentsFolder = 0x1,
			RenameFileWithShorttitle = 0x2,

		}

		/// <summary>
		/// Request kinds. The Message text of an incoming record is converted to one of these with
		/// ParseEnum, and ReadPipeData switches on the result, so the member names take part in the
		/// exchange with clients.
		/// </summary>
		private enum PickerMessage
		{
			AddReferenceTitleData,
			AddRSSFeed,
			ContainsCitaviEntityId,
			Import,
			DuplicateCheck,
			DuplicateCheckExtended,
			GetCitaviSettings,
			GetHunters,
			GetISBNTransformer,
			GetISBNTransformerCount,
			GetProjects,
			ShowCitaviEntity,
			ShowCitaviEntityByIndentifier,
			CreateImportGroup
		}

		/// <summary>
		/// The first character of ClientId is parsed with Enum.Parse as one of these numbers, so
		/// '2' gives Firefox. GetImage and GetText use the type to choose how a payload is
		/// delivered.
		/// </summary>
		private enum PickerType
		{
			Adobe = 1,
			Firefox = 2,
			Chrome = 3,
			InternetExplorer = 4
		}
		#endregion

		#region Structs

		/// <summary>
		/// One entry of the JSON array sent back for DuplicateCheckExtended. JsonConvert writes the
		/// property names as declared, so the client sees the keys id, exists, projectname and
		/// hasAttachment. Entries never found keep projectname null and both flags false.
		/// </summary>
		public class DuplicateCheckInfo
		{
			public string id { get; set; }
			public bool exists { get; set; }
			public string projectname { get; set; }
			public bool hasAttachment { get; set; }
		}

		/// <summary>
		/// Fixed-layout record used for both requests and replies. With sequential layout and
		/// Unicode ByValTStr fields, every string takes its full SizeConst in UTF-16 characters, so
		/// the marshalled size is constant. That size serves as the pipe buffer size and as the
		/// read length. A string longer than SizeConst minus one is cut off when marshalled.
		/// </summary>
		[Serializable()]
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class CitaviPickerPipeData
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Argument;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string ClientId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string FileMappingName;
			/// <summary>
			/// Byte length passed to MapViewOfFile when a payload travels in the named file
			/// mapping. If it is zero, OpenMappingFile opens nothing.
			/// </summary>
			public uint FileMappingSize;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string ImportFormat;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Message;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string ReferenceProperty;

			/// <summary>
			/// Large field for JSON and id lists, such as DuplicateCheckExtended input,
			/// CreateImportGroup ids, GetProjects output and the imported reference id. Its 65536
			/// characters take 131072 bytes of the record.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65536)]
			public string ArgumentEx;
		}

		/// <summary>
		/// Reply layout for GetISBNTransformer. The 37-character Id fits a Guid's 36-character
		/// string form plus the terminator. It is followed by the display name and the credentials
		/// returned by ApplyCredentials.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		class TransformerData
		{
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
		}

		/// <summary>
		/// Fixed-layout project description with Key, Name, Color and Type strings of up to 255
		/// characters each.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal class ProjectData
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Key;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Name;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Color;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string Type;
		}

		/// <summary>
		/// Pairs an accepted pipe handle with the FileStream that ReadPipeData opens on it. Because
		/// it is a struct it is boxed for the thread start and unboxed into a local copy, so the
		/// stream exists only in that copy.
		/// </summary>
		private struct PipeClient
		{
			public SafeFileHandle handle;
			public FileStream stream;
		}
		#endregion

		#region Variables

		/// <summary>
		/// Held for the whole of ReadPipeData. Each connection gets its own thread, yet only one
		/// request is processed at a time.
		/// </summary>
		private static object _lockObj = new object();
		/// <summary>
		/// UI thread context stored by InitializePipeServer. Every change to projects, references,
		/// settings dialogs and forms made by a request is sent or posted through it.
		/// </summary>
		static SynchronizationContext MainThreadContext { get; set; }
		/// <summary>
		/// Set from SynchronizationContext.Current at the start of each reader thread.
		/// </summary>
		static SynchronizationContext PipeThreadContext { get; set; }
		/// <summary>
		/// Pipe instance most recently created by the accept loop. ClosePipeServer disconnects and
		/// closes it to end a pending connect.
		/// </summary>
		private static SafeFileHandle _activePipe = null;
		/// <summary>
		/// Set by ClosePipeServer. The accept loop checks it before creating each instance and
		/// again after each connect.
		/// </summary>
		private static bool _closing = false;
		/// <summary>
		/// Version of the client behind the latest request. ReadPipeData sets it, and
		/// ImportReferences compares it with _c61.
		/// </summary>
		static Version CurrentPickerVersion;
		private static string _pickerPipeName;
		/// <summary>
		/// Makes InitializePipeServer start the server thread at most once.
		/// </summary>
		private static bool _isInitialized = false;
		/// <summary>
		/// Version threshold. ImportReferences creates an import group itself only when
		/// CurrentPickerVersion is below it.
		/// </summary>
		private static Version _c61 = new Version(2018, 7, 1, 0);

        #endregion

		#region Properties

		/// <summary>
		/// The suffix from NativeMethods.GetLogonId is appended once and the result is cached.
		/// Every later CreateNamedPipe call therefore uses the same name.
		/// </summary>
		static string PickerPipeName
		{
			get
			{
				if (string.IsNullOrEmpty(_pickerPipeName))
					_pickerPipeName = @"\\.\pipe\Citavi4PickerPipe" + NativeMethods.GetLogonId();
				return _pickerPipeName;
			}
		}

        #endregion

        #region Methods

		#region internal

		/// <summary>
		/// _closing is set before the disconnect. When ConnectNamedPipe then fails in the accept
		/// loop, the loop logs a close instead of a failure and returns. The null and IsClosed
		/// checks let repeated calls pass without touching the handle, and any exception is only
		/// tracked.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		internal static void ClosePipeServer()
		{
			try
			{
				Telemetry.TrackTrace("Close Pipe Server Start");
				if (_activePipe != null &&
					!_activePipe.IsClosed)
				{
					_closing = true;
					NativeMethods.DisconnectNamedPipe(_activePipe);
					_activePipe.Close();
				}
				Telemetry.TrackTrace("Close Pipe Server End");
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// The given context is stored as MainThreadContext and later receives all UI work, so it
		/// should belong to the UI thread. A second call returns at once.
		/// </summary>
		internal static void InitializePipeServer(SynchronizationContext context)
		{
			if (_isInitialized)
				return;
			Telemetry.TrackTrace("Start Picker Pipe Server");
			MainThreadContext = context;
			// A background thread does not keep the process alive. STA is set to match the reader
			// threads, which also run as STA.
			var thread = new Thread(StartPipeServer) { Name = "PickerPipeThread", IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			_isInitialized = true;
		}

		#endregion

		#region public

		/// <summary>
		/// Overload that takes every option from Program.Engine.Settings.
		/// </summary>
		public static IEnumerable<Reference> ImportReferences(Project project, List<Reference> references)
		{
			var s = Program.Engine.Settings;
			return ImportReferences(project, references, s);
		}

		/// <summary>
		/// Maps settings to flags. The ISBN download keyword and location settings decide what is
		/// kept, the BibTeX and citation key switches decide key generation, and AutoDownloadCover
		/// decides the cover lookup.
		/// </summary>
		public static IEnumerable<Reference> ImportReferences(Project project, List<Reference> references, CitaviEngineSettings settings) 
		{ 
			return ImportReferences(project, references, settings.DataExchange.IsbnDownloadKeywords, settings.DataExchange.IsbnDownloadLocations, settings.BibTeXCitationKey.IsTeXEnabled, settings.BibTeXCitationKey.IsCitationKeyEnabled, settings.DataExchange.AutoDownloadCover);
		}

		/// <summary>
		/// Adds picked references to the project and finishes them. It strips unwanted keywords and
		/// library locations, rewrites parsable dates and adds the references. It completes title
		/// data or relinks a child to an existing parent, and may create an import group, keys and
		/// a cover. Finally it focuses the result in the UI. It returns the references the project
		/// added: an empty list for null or empty input, and whatever was gathered so far if an
		/// exception is logged.
		/// </summary>
		public static IEnumerable<Reference> ImportReferences(Project project, List<Reference> references, bool importKeywords, bool importLocations, bool createBibTeXKey, bool createCitationKey, bool downloadCover)
		{
			var importedReferences = new List<Reference>();
			try
			{
				if (references == null || references.Count == 0)
					return importedReferences;

				#region Remove Keywords and Locations

				// Cleaning runs before AddRange, so filtered keywords and library locations never
				// reach the project. A reference's parent is cleaned the same way.
				foreach (var reference in references)
				{
					if (!importKeywords)
					{
						reference.Keywords.Clear();
						if (reference.ParentReference != null)
							reference.ParentReference.Keywords.Clear();
					}

					if (!importLocations)
					{
						// Only library locations are removed. Electronic locations such as file
						// links are kept.
						reference.Locations.RemoveAll(loc => loc.LocationType == LocationType.Library);
						if (reference.ParentReference != null)
							reference.ParentReference.Locations.RemoveAll(loc => loc.LocationType == LocationType.Library);
					}

					// A date that parses under the current UI culture is rewritten in the
					// configured DateTimeFormat, so '3/5/2020' under en-US becomes March 5 in that
					// format. Text that fails to parse stays as it was.
					if (!string.IsNullOrEmpty(reference.AccessDate))
					{
						var accessDate = default(DateTime);
						if (DateTime.TryParse(reference.AccessDate, Thread.CurrentThread.CurrentUICulture, System.Globalization.DateTimeStyles.None, out accessDate))
						{
							reference.AccessDate = accessDate.ToString(project.Engine.Settings.General.DateTimeFormat);
						}
					}

					if (!string.IsNullOrEmpty(reference.Date))
					{
						var date = default(DateTime);
						if (DateTime.TryParse(reference.Date, Thread.CurrentThread.CurrentUICulture, System.Globalization.DateTimeStyles.None, out date))
						{
							reference.Date = date.ToString(project.Engine.Settings.General.DateTimeFormat);
						}
					}
				}
				#endregion

				// The result of AddRange is copied into a list, so the later counts, indexing and
				// removals work on a fixed set.
				importedReferences = project.References.AddRange(references).ToList();

				// reference0 is the reference made active at the end. It starts as the first added
				// reference.
				var reference0 = importedReferences.First();

				#region Reference with Parent

				// Exactly two added references, one of them having a parent, are treated as a
				// child and parent pair. In this case only the parent can receive completed title
				// data; the child is never completed here.
				if (importedReferences.Count == 2 && (importedReferences[0].ParentReference != null || importedReferences[1].ParentReference != null))
				{
					var parentReference = importedReferences[0].ParentReference ?? importedReferences[1].ParentReference;
					// Whichever of the two is not the parent is the child, and it becomes
					// reference0.
					var targetReference = importedReferences[0] == parentReference ? importedReferences[1] : importedReferences[0];

					#region referenceId1
					
					reference0 = targetReference;

					#endregion
					#region ParentReference

					var projectParentReference = default(Reference);
					// An existing parent is searched by ISBN first, then by DOI. The newly added
					// parent is excluded from both searches. A parent with neither DOI nor ISBN
					// leaves both references as they are.
					if (!string.IsNullOrEmpty(parentReference.Doi) || !string.IsNullOrEmpty(parentReference.Isbn))
					{
						if (!string.IsNullOrEmpty(parentReference.Isbn))
						{
							projectParentReference = project.References.Where(r => r.Isbn == parentReference.Isbn && r != parentReference).FirstOrDefault();
						}

						if (projectParentReference == null && !string.IsNullOrEmpty(parentReference.Doi))
						{
							projectParentReference = project.References.Where(r => r.Doi == parentReference.Doi && r != parentReference).FirstOrDefault();
						}

						// A match whose reference type allows children takes over: the child is
						// relinked to it, and the new duplicate parent is removed from both the
						// result and the project. A match that allows no children leaves both new
						// references unchanged and uncompleted.
						if (projectParentReference != null && projectParentReference.ReferenceType.AllowedChildren.Count > 0)
						{
							targetReference.ParentReference = projectParentReference;
							importedReferences.Remove(parentReference);
							project.References.Remove(parentReference);
						}
						else if (projectParentReference == null)
						{
							// Omitted properties are not filled by the completion. Keywords are
							// omitted when importKeywords is off. Locations are omitted when the
							// engine's ISBN download locations setting is off; that setting is
							// read here rather than importLocations.
							var omit = new List<ReferencePropertyId>();
							if (!importKeywords) omit.Add(ReferencePropertyId.Keywords);
							if (Program.Engine != null && !Program.Engine.Settings.DataExchange.IsbnDownloadLocations) omit.Add(ReferencePropertyId.Locations);
							// RunSync blocks the calling thread until the async completion has
							// finished.
							AsyncHelper.RunSync(() => parentReference.CompleteTitleDataAsync(null, true, true, default(CancellationToken), omit.ToArray()));
						}
					}

					#endregion
				}
				else
				{
					// Without a pair, each added reference is completed in turn, blocking on each
					// one, with the same omission rules.
					foreach (var reference in importedReferences)
					{
						var omit = new List<ReferencePropertyId>();
						if (!importKeywords) omit.Add(ReferencePropertyId.Keywords);

						if (Program.Engine != null && !Program.Engine.Settings.DataExchange.IsbnDownloadLocations)
						{
							omit.Add(ReferencePropertyId.Locations);
						}

						AsyncHelper.RunSync(() => reference.CompleteTitleDataAsync(null, true, true, default(CancellationToken), omit.ToArray()));
					}
				}

				#endregion

				// For clients below _c61 an import group of type OnlineSearch is created here. For
				// later versions this method creates no group. A single reference also gives the
				// group its source.
				if (CurrentPickerVersion < _c61)
				{
					if (importedReferences.Count > 1)
					{
						var importGroup = new ImportGroup(project, ImportGroupType.OnlineSearch);
						importGroup.References.AddRange(importedReferences);
						project.ImportGroups.Add(importGroup);
					}
					else if (importedReferences.Count == 1)
					{
						var importGroup = new ImportGroup(project, ImportGroupType.OnlineSearch);
						importGroup.Source = importedReferences[0].SourceOfBibliographicInformation;
						importGroup.References.AddRange(importedReferences);
						project.ImportGroups.Add(importGroup);
					}
				}

				// Keys are generated only where none exists yet, so references that arrive with a
				// key keep it.
				foreach (var reference in importedReferences)
				{
					if (createBibTeXKey && string.IsNullOrEmpty(reference.BibTeXKey))
					{
						reference.GenerateBibTeXKey(false);
					}
					if (createCitationKey && string.IsNullOrEmpty(reference.CitationKey))
					{
						reference.GenerateCitationKey(false);
					}
				}

				// The cover lookup runs only when downloadCover is set and exactly one reference
				// was added that has ISBN text and no cover path yet.
				if (downloadCover && importedReferences.Count == 1 && !string.IsNullOrEmpty(importedReferences[0].Isbn.InputString) && string.IsNullOrEmpty(importedReferences[0].CoverPath.UriString))
				{
					var bmp = new CoverLookup().Run(importedReferences[0].Isbn);
					if (bmp != null)
					{
						importedReferences[0].SetCoverFromBitmap(bmp);
					}
				}

				#region UserAction
				
				// UI updates are skipped while user actions are suspended or no project window is
				// active. Several references replace the editor filters with a last-import filter.
				// Whenever at least one reference was added, reference0 becomes active, and for a
				// pair that is the child.
				if (!Program.IsUserActionSuspended && Program.ActiveProjectShell != null)
				{
					if (importedReferences.Count() > 1)
					{
						#region create filter
						var filter = new ReferenceFilter(importedReferences, ReferenceFilterTypeInternal.LastImport);
						Program.ActiveProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
						#endregion
						#region set referenceId0 as ActiveReference
						Program.ActiveProjectShell.PrimaryMainForm.ActiveReference = reference0;
						#endregion
					}
					else if (importedReferences.Count() == 1)
					{
						Program.ActiveProjectShell.PrimaryMainForm.ActiveReference = reference0;
					}
					Program.ActiveProjectShell.PrimaryMainForm.Refresh();
				}
				#endregion
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			return importedReferences;
		}

		#endregion

		#region private

		/// <summary>
		/// Accept loop on the server thread. Each pass creates a new overlapped duplex instance of
		/// the same pipe name, allowing up to 10 instances, with in and out buffers of one record's
		/// size. It waits for a client and starts an STA reader thread, so the next client can
		/// connect while a request is handled. The loop ends on _closing, on a failed create or on
		/// a failed connect.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		private static void StartPipeServer()
		{
			try
			{
				// Marshalled record size is 134148 bytes: six 256-character strings of 512 bytes
				// each, a 4-byte uint, and ArgumentEx at 131072 bytes.
				var size = Convert.ToUInt32(Marshal.SizeOf(typeof(CitaviPickerPipeData)));
				IntPtr sa_ptr = IntPtr.Zero;
				// The security attributes from CreateLowIntegrityAccess are copied once into
				// unmanaged memory, because CreateNamedPipe takes a pointer, and that pointer is
				// reused for every instance.
				var sa = NativeMethods.CreateLowIntegrityAccess();
				sa_ptr = Marshal.AllocHGlobal(sa.nLength);
				Marshal.StructureToPtr(sa, sa_ptr, false);

				while (true)
				{
					if (_closing) return;

					var handle = NativeMethods.CreateNamedPipe(
					PickerPipeName,
					0x40000003, // PIPE_ACCESS_DUPLEX | FILE_FLAG_OVERLAPPED
					0,
					10,
					size,
					size,
					0,
					sa_ptr
					);

					if (handle.IsInvalid)
					{
						Telemetry.TrackTrace("CreateNamedPipe failed", SeverityLevel.Warning);
						return;
					}
					_activePipe = handle;
					// A zero result with error 535, ERROR_PIPE_CONNECTED, means a client connected
					// between create and connect, and it counts as success. Any other failure ends
					// the loop, logged as a close when ClosePipeServer set _closing.
					if (NativeMethods.ConnectNamedPipe(handle, IntPtr.Zero) == 0 && Marshal.GetLastWin32Error() != 535) // ERROR_PIPE_CONNECTED
					{
						if (_closing)
						{
							Telemetry.TrackTrace("ClosePipeServer");
						}
						else
						{
							Telemetry.TrackTrace("ConnectNamedPipe failed", SeverityLevel.Warning);
						}
						return;
					}

					if (_closing)
					{
						Telemetry.TrackTrace("ClosePipeServer");
						return;
					}

					// The reader thread owns the handle from here on and closes it. The loop moves
					// straight on to create the next instance.
					var client = new PipeClient { handle = handle };
					var mReadThread = new Thread(ReadPipeData);
					mReadThread.SetApartmentState(ApartmentState.STA);
					mReadThread.Start(client);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}
		/// <summary>
		/// Handles one connection from start to end while holding _lockObj. It reads one record and
		/// wraps it, sets CurrentPickerVersion, checks permission, sets the UI culture and resolves
		/// a target reference. It then dispatches on the message. Each case replies through
		/// WritePipeData, SendSuccessPipeData or a raw TransformerData write, or writes nothing.
		/// The outer finally always closes the stream and the handle.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		private static void ReadPipeData(object clientObj)
		{
			PipeThreadContext = SynchronizationContext.Current;

			lock (_lockObj)
			{
				PipeClient client = (PipeClient)clientObj;
				StringBuilder sb = new StringBuilder();

				try
				{
					try
					{
						int size = Marshal.SizeOf(typeof(CitaviPickerPipeData));
						// The FileStream is opened for asynchronous I/O, matching the overlapped
						// pipe, with a buffer the size of one record.
						client.stream = new FileStream(client.handle, FileAccess.ReadWrite, size, true);

						// Read the request from the client.
						Byte[] bytes = new Byte[size];
						int byteRead = 0;
						try
						{
							// A single Read fills the buffer. If fewer bytes arrive, the rest of
							// the buffer stays zero and those fields unmarshal as empty strings.
							byteRead = client.stream.Read(bytes, 0, size);
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
							return;
						}

						// PtrToStructure needs a pointer, so the bytes are copied into unmanaged
						// memory. The finally at the end of this block frees that memory.
						var readBufferPtr = Marshal.AllocHGlobal(bytes.Length);
						try
						{
							#region Write PipeData
							CitaviPickerPipeDataEx pipeData = null;
							#region readBufferPtr
							Marshal.Copy(bytes, 0, readBufferPtr, bytes.Length);
							pipeData = new CitaviPickerPipeDataEx((CitaviPickerPipeData)Marshal.PtrToStructure(readBufferPtr, typeof(CitaviPickerPipeData)));
							var pickerInfo = pipeData.PickerInfo;
							// This log text goes with the trace below and is also attached to any
							// exception caught at the end of the method.
							sb.AppendFormat("Picker: {0} ({1})\r\n", pickerInfo.Type, pickerInfo.Version);
							sb.AppendFormat("ImportFormat: {0}\r\n", pipeData.ImportFormat);
							sb.AppendFormat("Message: {0}\r\n", pipeData.Message);
							sb.AppendFormat("ReferenceProperty: {0}\r\n", pipeData.ReferenceProperty);

							Telemetry.TrackTrace("Recieved picker pipe message", SeverityLevel.Verbose, ("PipeInfo", sb.ToString()));
							#endregion
							#endregion
							#region get CurrentPickerVersion
							// PickerInfo already falls back to 2017.1.1 when parsing fails. The
							// same value is used here if the version is still null. It is below
							// _c61, so ImportReferences then creates the import group.
							CurrentPickerVersion = pickerInfo.Version ?? new Version(2017, 1, 1);
							#endregion
							#region PickerMessage
							#region pickerAction
							var pickerAction = pipeData.Message.ParseEnum<PickerMessage>();
							// Import and AddReferenceTitleData are refused without a writable
							// active project. The connection is then closed without any reply.
							if (!ValidatePermission(pickerAction))
								return;
							#endregion
							#region SetCurrentUICulture
							Thread.CurrentThread.CurrentUICulture = Program.Engine.Settings.General.UICulture;
							#endregion
							#region referenceId; reference; activeProjectShell
							// ArgumentEx may carry a reference Guid. If it does not parse,
							// referenceId is Guid.Empty and the target is the active reference of
							// the active project shell. Otherwise the first open project
							// containing that id supplies both the target shell and the reference.
							// If no project contains it, the active reference is kept.
							Guid.TryParse(pipeData.ArgumentEx, out var referenceId);
							Reference reference = null;
							var activeProjectShell = Program.ActiveProjectShell;
							if (activeProjectShell != null)
							{
								try
								{
									reference = Program.ActiveProjectShell.PrimaryMainForm.ActiveReference;
									if (referenceId != Guid.Empty)
									{
										foreach (var ps in Program.ProjectShells)
										{
											#region id
											var project = ps.Project;
											var r = project.References.FindId(referenceId);
											if (r != null)
											{
												activeProjectShell = ps;
												reference = r;
												Telemetry.TrackTrace("Picker", SeverityLevel.Information, ("ReferenceId", referenceId.ToString()));
												break;
											}
											#endregion
										}
									}
								}
								catch (Exception ex)
								{
									Telemetry.TrackException(ex, SeverityLevel.Warning);
								}
							}
							#endregion
							#region Message
							switch (pickerAction)
							{
								#region AddReferenceTitleData
								// Adds one field value, sent through shared memory, to the target
								// reference. Underscores are removed from ReferenceProperty before
								// matching, so 'Cover_File_Path' becomes 'CoverFilePath'.
								case PickerMessage.AddReferenceTitleData:
									try
									{
										pipeData.OpenMappingFile();
										var referenceProperty = pipeData.ReferenceProperty.Replace("_", string.Empty);
										// For a Firefox client the text is an image file path;
										// other clients send the image itself. Without an image or
										// a target reference nothing is changed, and the finally
										// still replies with success.
										if (referenceProperty == "CoverFilePath")
										{
											Image coverImage;
											if (pickerInfo.Type == PickerType.Firefox)
											{
												coverImage = Image.FromFile(pipeData.GetText());
											}
											else
											{
												coverImage = pipeData.GetImage();
											}
											if (coverImage == null || reference == null) return;
											// Post does not wait, so the success reply in the
											// finally can reach the client before the cover is
											// set.
											MainThreadContext.Post(s => reference.SetCoverFromBitmap((Bitmap)coverImage), null);
											return;
										}

										var importFieldType = referenceProperty.ParseEnum<ImportFieldType>();
										switch (importFieldType)
										{
											// The first line of the text is the file path. A line
											// 'IsTempFile:1' anywhere marks a temporary file of
											// the client. A line starting with 'Base64Pdf:1' means
											// the text carries a base64 PDF instead.
											case ImportFieldType.FileLink:
												{
													var text = pipeData.GetText();
													var fileLink = Regex.Match(text, "^.+$", RegexOptions.Multiline).Value.Trim();
													var isPickerTempFile = Regex.IsMatch(text, "IsTempFile:1", RegexOptions.Multiline);
													if (Regex.IsMatch(text, "^Base64Pdf:1", RegexOptions.Multiline))
													{
														try
														{
															// 'Base64Pdf:1' has 11 characters, so Substring(12)
															// skips it and one separator, counting from the
															// start of the text.
															var base64 = text.Substring(12).Trim();
															var pdfBytes = Convert.FromBase64String(base64);
															// GetTempFileName creates an empty .tmp file.
															// ChangeExtension only builds a new name, so the PDF
															// is written to a new path beside that file.
															fileLink = Path.GetTempFileName();
															fileLink = Path.ChangeExtension(fileLink, ".pdf");
															File.WriteAllBytes(fileLink, pdfBytes);
															isPickerTempFile = true;
														}
														catch (Exception ex)
														{
															Telemetry.TrackException(ex, SeverityLevel.Warning);
															pipeData.Dispose();
															pipeData = null;
															SendSuccessPipeData(client.stream);
															return;
														}
													}

													Uri uri = null;
													// Empty links, links over 260 characters and strings
													// that are not URIs are dropped. pipeData is still
													// set when this returns, so the finally sends the
													// success reply.
													if (string.IsNullOrEmpty(fileLink) || fileLink.Length > 260 || !Uri.TryCreate(fileLink, UriKind.RelativeOrAbsolute, out uri))
													{
														Telemetry.TrackTrace("Unsupported filelink: " + fileLink);
														return;
													}

													// Without an Argument the file is copied to the
													// attachments folder. Enum.TryParse accepts names or
													// numbers, so '3' gives both flags. An Argument that
													// does not parse leaves None.
													var fileAction = FileCopyAction.None;
													if (!string.IsNullOrEmpty(pipeData.Argument))
													{
														Enum.TryParse(pipeData.Argument, out fileAction);
													}
													else
													{
														fileAction = FileCopyAction.CopyToAttachmentsFolder;
													}

													// The reply goes out before the file work, so the
													// client is not kept waiting. Disposing unmaps the
													// view, and nulling pipeData makes the finally skip
													// its own reply.
													pipeData.Dispose();
													pipeData = null;
													SendSuccessPipeData(client.stream);

													// Send blocks this thread until the UI thread has
													// finished the copy, keeping _lockObj held during
													// the file work.
													MainThreadContext.Send(s =>
													{
														var project = reference.Project;
														try
														{
															// Only an existing local file is copied or renamed.
															// Anything else, such as a web address, is added to
															// the reference as an electronic location unchanged.
															if (UriUtility.IsExistingFile(uri))
															{
																Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.Attachments, project);
																var fileName = Path.GetFileNameWithoutExtension(fileLink);
																// A temporary file of the client, or any file below
																// the temp folder, is always copied and renamed,
																// whatever Argument asked for.
																if (isPickerTempFile)
																{
																	fileAction = FileCopyAction.CopyToAttachmentsFolder | FileCopyAction.RenameFileWithShorttitle;
																}

																var fileInfo = new FileInfo(fileLink);
																if (Path2.IsBelowFolder(fileInfo, Path.GetTempPath()))
																{
																	fileAction = FileCopyAction.CopyToAttachmentsFolder | FileCopyAction.RenameFileWithShorttitle;
																}

																// Desktop cloud projects always get a copy, whatever
																// the flags say. The copy keeps the original base
																// name with a '.pdf' extension, whatever the source
																// extension, and is made unique within the
																// attachments folder.
																if ((fileAction & FileCopyAction.CopyToAttachmentsFolder) == FileCopyAction.CopyToAttachmentsFolder || activeProjectShell.Project.ProjectType == ProjectType.DesktopCloud)
																{
																	var extension = ".pdf";
																	var targetPath = Path2.GetUniqueFilePath(new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, project)), fileName + extension, null);
																	if ((fileAction & FileCopyAction.RenameFileWithShorttitle) == FileCopyAction.RenameFileWithShorttitle)
																	{
																		// When renaming, the short title becomes the base
																		// name, or the current tick count if the reference
																		// has no short title.
																		if (string.IsNullOrWhiteSpace(reference.ShortTitle))
																			fileName = DateTime.Now.Ticks.ToString();
																		else
																			fileName = Path2.GetValidFileName(reference.ShortTitle);

																		targetPath = Path2.GetUniqueFilePath(new DirectoryInfo(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, project)), fileName + extension, null);
																	}

																	File.Copy(fileLink, targetPath);
																	reference.Locations.Add(LocationType.ElectronicAddress, targetPath, "");
																	try
																	{
																		// A cover is taken from the PDF only when the
																		// reference has none. Failures here are swallowed,
																		// so the location added above stays.
																		if (targetPath.ToLowerInvariant().EndsWith(".pdf") && reference.CoverPath.LinkedResourceType == LinkedResourceType.Empty)
																		{
																			AdobeAcrobatFileImport.SetCoverFromPdf(reference, targetPath);
																		}
																	}
																	catch
																	{
																	}
																}
																else
																{
																	reference.Locations.Add(LocationType.ElectronicAddress, fileLink, "");
																}

																// The source is deleted only when it is flagged as a
																// client temp file and also lies below the temp
																// folder; the copy in attachments remains.
																if (isPickerTempFile && Path2.IsBelowFolder(fileInfo, Path.GetTempPath()))
																{
																	File.Delete(fileLink);
																}
															}
															else
															{
																reference.Locations.Add(LocationType.ElectronicAddress, fileLink, "");
															}
														}
														catch (Exception ex)
														{
															Telemetry.TrackException(ex);
														}
													}, null);
												}
												break;

											// Creates a file-type knowledge item for the image. On
											// the UI thread it sets the image, restores a
											// minimized main window, adds the item to the
											// reference and opens its form. A missing image
											// returns without adding anything, and the finally
											// still replies with success.
											case ImportFieldType.QuotationImage:
												{
													var quotation = new KnowledgeItem(reference, KnowledgeItemType.File);
													var image = pipeData.GetImage();
													if (image == null) return;
													MainThreadContext.Post(s =>
													{
														quotation.SetImage((Bitmap)image);
														if (activeProjectShell.PrimaryMainForm.WindowState == FormWindowState.Minimized)
														{
															activeProjectShell.PrimaryMainForm.WindowState = FormWindowState.Normal;
														}
														FormUtility.BringToFrontEx(activeProjectShell.ShowKnowledgeItemFormForExistingItem(activeProjectShell.PrimaryMainForm, reference.Quotations.Add(quotation)));
													}, null);
												}
												break;

											// The text is either plain or made of lines 'Id=',
											// 'Text=', 'PageRange=', 'CoreStatement=' and
											// 'NumberingType='. Each recognised line is read and
											// then blanked out of the text. The page, core
											// statement and numbering lines are applied only when
											// a Text line exists. Otherwise the remaining text,
											// with any Id line removed, becomes the quotation
											// text.
											case ImportFieldType.QuotationText:
												{
													var text = pipeData.GetText();
													KnowledgeItem quotation = null;
													if (Regex.IsMatch(text, "^Id=.+?$", RegexOptions.Multiline))
													{
														// The Id is used only when it yields a non-empty
														// Guid that is not already in the project. Otherwise
														// the plain constructor is used below, so a repeated
														// Id does not create a second item with the same id.
														var quotationId = GuidUtility.CreateGuidFromString(Regex.Match(text, "^Id=(?<CS>.+?)$", RegexOptions.Multiline).Groups["CS"].Value.Trim());
														if (quotationId != Guid.Empty && reference.Project.FindId(quotationId) == null)
														{
															quotation = new KnowledgeItem(reference, quotationId);
														}
														text = Regex.Replace(text, "^Id=.+?$", string.Empty, RegexOptions.Multiline);
													}

													if (quotation == null)
													{
														quotation = new KnowledgeItem(reference);
													}

													if (Regex.IsMatch(text, "^Text=.+?$", RegexOptions.Multiline))
													{
														var quotationText = Regex.Match(text, "^Text=(?<CS>.+?)$", RegexOptions.Multiline).Groups["CS"].Value;
														text = Regex.Replace(text, "^Text=.+?$", string.Empty, RegexOptions.Multiline);
														quotation.Text = quotationText;

														if (Regex.IsMatch(text, "^PageRange=.+?$", RegexOptions.Multiline))
														{
															var pageRange = Regex.Match(text, "^PageRange=(?<PR>.+?)$", RegexOptions.Multiline).Groups["PR"].Value;
															text = Regex.Replace(text, "^PageRange=.+?$", string.Empty, RegexOptions.Multiline);
															// PageRange.Update returns a value that is assigned
															// back to the quotation.
															quotation.PageRange = quotation.PageRange.Update(pageRange);
														}

														if (Regex.IsMatch(text, "^CoreStatement=.+?$", RegexOptions.Multiline))
														{
															var coreStatement = Regex.Match(text, "^CoreStatement=(?<CS>.+?)$", RegexOptions.Multiline).Groups["CS"].Value;
															text = Regex.Replace(text, "^CoreStatement=.+?$", string.Empty, RegexOptions.Multiline);
															quotation.CoreStatement = coreStatement;
														}
														else
														{
															// Without a CoreStatement line, the core statement
															// is built from the quotation itself.
															quotation.CoreStatement = quotation.BuildAutoCoreStatement();
														}

														if (Regex.IsMatch(text, "^NumberingType=(?<NT>.+?)$", RegexOptions.Multiline))
														{
															var numberingTypeString = Regex.Match(text, "^NumberingType=(?<NT>.+?)$", RegexOptions.Multiline).Groups["NT"].Value;
															text = Regex.Replace(text, "^NumberingType=.+?$", string.Empty, RegexOptions.Multiline);
															// A numbering type name that does not parse is
															// ignored.
															if (Enum.TryParse<NumberingType>(numberingTypeString, out var numberingType))
															{
																quotation.PageRange = quotation.PageRange.Update(numberingType);
															}
														}
													}
													else
													{
														quotation.Text = text;
													}

													// Send waits, so the quotation that Add returns
													// replaces the local one before its first static id
													// is sent back in Argument.
													MainThreadContext.Send(s => { quotation = reference.Quotations.Add(quotation); }, null);

													var responseData = CitaviPickerPipeDataEx.Empty;
													responseData.Argument = quotation.StaticIds.First().ToString();
													WritePipeData(client.stream, responseData);

													// Opening the form is posted after the reply, so the
													// client does not wait for the UI.
													MainThreadContext.Post(s =>
													{
														if (activeProjectShell.PrimaryMainForm.WindowState == FormWindowState.Minimized)
														{
															activeProjectShell.PrimaryMainForm.WindowState = FormWindowState.Normal;
														}
														activeProjectShell.PrimaryMainForm.ActiveReference = reference;
														FormUtility.BringToFrontEx(activeProjectShell.ShowKnowledgeItemFormForExistingItem(activeProjectShell.PrimaryMainForm, quotation));
													}, null);

													// Nulling pipeData stops the finally from sending a
													// second reply after WritePipeData.
													pipeData.Dispose();
													pipeData = null;
												}
												break;

											// Any other field goes through
											// PickerImport.SetReferenceValue on the UI thread. For
											// TableOfContents and Abstract, the first selected
											// electronic location is previewed afterwards.
											default:
												{
													var content = pipeData.GetText();
													MainThreadContext.Post(s =>
													{
														var locations = new List<Location>();
														if (importFieldType == ImportFieldType.TableOfContents || importFieldType == ImportFieldType.Abstract)
														{
															locations = activeProjectShell.PrimaryMainForm.GetSelectedElectronicLocations();
														}

														using (var pickerImport = new PickerImport())
														{
															pickerImport.SetReferenceValue(reference, content, importFieldType);
														}

														if (locations.Any())
														{
															activeProjectShell.PrimaryMainForm.ShowLocationPreview(locations.First(), PreviewBehaviour.Auto);
														}
													}, null);
												}
												break;
										}
									}
									finally
									{
										// Branches that replied themselves nulled pipeData, so
										// this replies only for the rest, including their early
										// returns.
										if (pipeData != null)
										{
											pipeData.Dispose();
											pipeData = null;
											SendSuccessPipeData(client.stream);
										}
									}
									break;
								#endregion

								#region AddRSSFeed
								// Adds the Argument text unchanged as a feed URL and replies with
								// '1'.
								case PickerMessage.AddRSSFeed:
									{
										var feedUrl = pipeData.Argument;
										Program.Engine.Settings.SyndicationFeed.Feeds.Add(feedUrl);

										var responseData = CitaviPickerPipeDataEx.Empty;
										responseData.Argument = "1";
										WritePipeData(client.stream, responseData);
									}
									break;
								#endregion

								#region ContainsCitaviEntityId
								// Replies '1' if the active project contains an entity with the id
								// derived from Argument, and '0' otherwise. If an exception
								// occurs, for instance with no active project, nothing is written.
								case PickerMessage.ContainsCitaviEntityId:
									try
									{
										var entityId = GuidUtility.CreateGuidFromString(pipeData.Argument);
										var responseData = CitaviPickerPipeDataEx.Empty;
										responseData.Argument = Program.ActiveProjectShell.Project.FindId(entityId) != null ? "1" : "0";
										WritePipeData(client.stream, responseData);
									}
									catch (Exception ex)
									{
										Telemetry.TrackException(ex, SeverityLevel.Warning);
									}
									break;
								#endregion

								#region DuplicateCheck
								// Every 'PMID' is removed from an identifier that starts with it,
								// so 'PMID12345' becomes '12345'. The reply is '1' as soon as any
								// loaded project contains the identifier.
								case PickerMessage.DuplicateCheck:
									{
										var identifier = pipeData.Argument;
										if (identifier.StartsWith("PMID"))
										{
											identifier = identifier.Replace("PMID", "");
										}

										var exists = false;
										foreach (var project in Program.Engine.Projects)
										{
											exists = project.References.ContainsIdentifier(identifier);
											if (exists)
												break;
										}

										var responseData = CitaviPickerPipeDataEx.Empty;
										responseData.Argument = exists ? "1" : "0";
										WritePipeData(client.stream, responseData);
									}
									break;
								#endregion

								#region DuplicateCheckExtended
								// ArgumentEx is read as a JSON array of objects with a numeric
								// type and a value. It is parsed only when the text contains
								// 'type'; otherwise the reply is the empty array '[]'. Each entry
								// reports whether any loaded project has a matching reference,
								// which project, and whether that reference has an attachment.
								// Type numbers not in ReferenceIdentifierType are reported as not
								// existing.
								case PickerMessage.DuplicateCheckExtended:
									{
										var duplicateCheckInfos = new List<DuplicateCheckInfo>();
										if (pipeData.ArgumentEx.Contains("type"))
										{
											foreach (var token in JArray.Parse(pipeData.ArgumentEx))
											{
												var type = token["type"].Value<int>();
												var identifier = new ReferenceIdentifier();
												if (!Enum.IsDefined(typeof(ReferenceIdentifierType), type))
												{
													Telemetry.TrackTrace(string.Format("ReferenceIdentifierType not definied '{0}'. Citavi Update required.", type));
													identifier.Type = ReferenceIdentifierType.Unknown;
												}
												else
												{
													identifier.Type = (ReferenceIdentifierType)type;
												}
												identifier.Value = token["value"].ToString();

												var info = new DuplicateCheckInfo { id = identifier.Value };
												duplicateCheckInfos.Add(info);

												if (identifier.Type == ReferenceIdentifierType.Unknown)
												{
													info.exists = false;
												}
												else
												{
													foreach (var project in Program.Engine.Projects)
													{
														var existingReference = project.References.FindIdentifier(identifier);
														if (existingReference != null)
														{
															info.exists = true;
															info.projectname = project.Name;
															info.hasAttachment = ReferenceUtility.HasAttachment(existingReference);
															break;
														}
													}
												}
											}
										}

										var responseData = CitaviPickerPipeDataEx.Empty;
										responseData.ArgumentEx = JsonConvert.SerializeObject(duplicateCheckInfos);
										WritePipeData(client.stream, responseData);
									}
									break;
								#endregion

								#region GetCitaviSettings
								case PickerMessage.GetCitaviSettings:
									try
									{
										// Argument is a ';'-separated list of keys. Each known key
										// appends its value and a '|' in the order requested, and
										// unknown keys add nothing. For example
										// 'DateTimeFormat;UICulture' gives the format, '|', the
										// two-letter language code, '|'.
										var settings = "";
										foreach (var key in pipeData.Argument.Split(';'))
										{
											switch (key)
											{
												case "EZProxy":
													settings += Program.Engine.Settings.DataExchange.EZProxyUrl + "|";
													break;

												case "DateTimeFormat":
													settings += Program.Engine.Settings.General.DateTimeFormat + "|";
													break;

												case "OpenUrl":
													settings += Program.Engine.Settings.DataExchange.OpenUrl.Url + "|";
													break;

												case "OpenUrlId":
													settings += Program.Engine.Settings.DataExchange.OpenUrl.Id.ToString() + "|";
													break;

												case "UICulture":
													settings += Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName + "|";
													break;
											}
										}

										var responseData = CitaviPickerPipeDataEx.Empty;
										responseData.Argument = settings;
										WritePipeData(client.stream, responseData);
									}
									catch
									{
										if (pipeData != null)
										{
											pipeData.Dispose();
											pipeData = null;
											SendSuccessPipeData(client.stream);
										}
									}
									break;
								#endregion

								#region GetHunters
								// Joins every .js file in the hunters folder under common
								// application data, each followed by a separator comment line. The
								// result is written to the file named in Argument only when that
								// path lies below the temp folder. No reply record is written, so
								// the client only sees the connection close.
								case PickerMessage.GetHunters:
									{
										var huntersFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZenlaNia Software\\Citavi Picker\\Hunters\\");
										var hunters = new StringBuilder();
										foreach (var hunterFile in Directory.GetFiles(huntersFolder, "*.js"))
										{
											var hunter = File.ReadAllText(hunterFile);
											hunters.Append(hunter);
											hunters.AppendLine("//%%%%%%%%%%%%%%%%%%%%%%%%%%");
										}
										if (Path2.IsBelowFolder(new FileInfo(pipeData.Argument), Path.GetTempPath()))
											File.WriteAllText(pipeData.Argument, hunters.ToString());
									}
									break;
								#endregion

								#region GetISBNTransformerCount
								// The count is the ISBN favourites plus the fallback transformers
								// that are not favourites. With 3 favourites and fallbacks A and
								// B, where A is a favourite, the count is 4.
								case PickerMessage.GetISBNTransformerCount:
									{
										var responseData = CitaviPickerPipeDataEx.Empty;
										var count = Program.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites.Count;
										foreach (var fallbackId in Program.Engine.TransformerManager.Settings.IsbnFallback)
										{
											if (!Program.Engine.Settings.DataExchange.IsTransformerFavorite(TransformerFavoriteType.Online_Isbn, fallbackId))
											{
												count++;
											}
										}
										responseData.Argument = count.ToString();
										WritePipeData(client.stream, responseData);
									}
									break;
								#endregion

								#region GetISBNTransformer
								// An index below the favourite count picks that favourite.
								// Otherwise fallbackIndex is index minus favourites plus 1, so 3
								// favourites and index 4 give fallback element 2. A fallback index
								// out of range, or a transformer that cannot be found, returns
								// without any reply.
								case PickerMessage.GetISBNTransformer:
									{
										// Convert.ToInt32 throws on text that is not a number. The
										// outer handler logs it and no reply is written.
										var index = Convert.ToInt32(pipeData.Argument);
										var transformers = Program.Engine.Settings.DataExchange.OnlineTransformerIsbnFavorites;
										Transformer transformer = null;
										if (transformers.Count - 1 < index)
										{
											var fallbackIndex = index - transformers.Count + 1;
											if (fallbackIndex >= Program.Engine.TransformerManager.Settings.IsbnFallback.Count())
												return;

											var fallbackId = Program.Engine.TransformerManager.Settings.IsbnFallback.ElementAt(fallbackIndex);
											transformer = Program.Engine.TransformerManager.GetById(fallbackId);
										}
										else
										{
											transformer = Program.Engine.TransformerManager.AllTransformers.FirstOrDefault(item => item.Id == transformers[index].Id);
										}

										if (transformer == null)
											return;

										var transformerData = new TransformerData();
										transformerData.Id = transformer.Id.ToString();
										var sendTransformerData = true;
										// With stored credentials the reply carries their display
										// name and the applied username, password and group. If
										// both username and password come back empty, nothing is
										// sent. Without credentials the reply carries only the id
										// and the transformer's name.
										if (Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Contains(transformer))
										{
											var credential = Program.Engine.Settings.DataExchange.OnlineRequestCredentials[transformer];
											transformerData.DisplayName = credential.DisplayName;
											credential.ApplyCredentials(out var username, out var password, out var group);
											transformerData.Username = username;
											transformerData.Password = password;
											transformerData.Group = group;
											if (string.IsNullOrEmpty(transformerData.Username) && string.IsNullOrEmpty(transformerData.Password))
											{
												sendTransformerData = false;
											}
										}
										else
										{
											transformerData.DisplayName = transformer.Name;
										}

										if (sendTransformerData)
										{
											// The reply has the TransformerData layout rather than
											// the record layout. Disposing the BinaryWriter also
											// closes the client stream.
											var transformerDataSize = Marshal.SizeOf(transformerData);
											var writeBufferPtr = Marshal.AllocHGlobal(transformerDataSize);
											Marshal.StructureToPtr(transformerData, writeBufferPtr, false);
											var sendBytes = new byte[transformerDataSize];
											Marshal.Copy(writeBufferPtr, sendBytes, 0, sendBytes.Length);
											Marshal.FreeHGlobal(writeBufferPtr);

											using (var sendStream = new BinaryWriter(client.stream))
											{
												sendStream.Write(sendBytes, 0, transformerDataSize);
												sendStream.Flush();
											}
										}
									}
									break;
								#endregion

								#region GetProjects
								case PickerMessage.GetProjects:
									{
										var projectsJson = "";
										try
										{
											// Distinct keeps each project once even when several
											// shells show it.
											var projects = Program.ProjectShells.Select(p => p.Project).Distinct();
											var projectInfos = new List<object>();
											foreach (var project in projects)
											{
												projectInfos.Add(new
												{
													Name = project.Name,
													Key = project.Key,
													Color = project.ProjectSettings.ColorSchemeIdentifier.ToString(),
													Type = project.ProjectType.ToString()
												});
											}
											projectsJson = JsonConvert.SerializeObject(projectInfos);
										}
										finally
										{
											var responseData = CitaviPickerPipeDataEx.Empty;
											responseData.ArgumentEx = projectsJson;
											WritePipeData(client.stream, responseData);
										}
									}
									break;
								#endregion

								#region Import
								// Content from shared memory is parsed by PickerImport inside a
								// progress dialog on the UI thread, then passed to
								// ImportReferences. Library locations are first stripped from
								// references whose source is the GBV or LoC transformer, if that
								// transformer is not an ISBN favourite. Empty content returns
								// early, but the finally still replies with success and an empty
								// id.
								case PickerMessage.Import:
									{
										pipeData.OpenMappingFile();
										var content = pipeData.GetText();
										IEnumerable<Reference> importedReferences = null;
										try
										{
											if (string.IsNullOrEmpty(content))
											{
												Telemetry.TrackTrace("PickerContext is null");
												return;
											}

											// Send blocks the pipe thread for the whole import,
											// including the progress dialog.
											MainThreadContext.Send(s =>
											{
												using (var pickerImport = new PickerImport())
												{
													List<Reference> references = null;
													Action importAction = () =>
													{
														try
														{
															var removeGbvLocations = !Program.Engine.Settings.DataExchange.IsTransformerFavorite(TransformerFavoriteType.Online_Isbn, Transformer.GbvTransformerId);
															var removeLoCLocations = !Program.Engine.Settings.DataExchange.IsTransformerFavorite(TransformerFavoriteType.Online_Isbn, Transformer.LoCTransformerId);

															// The target is the shell resolved earlier. It can
															// be the shell whose project holds the reference id
															// given in ArgumentEx.
															var importTask = pickerImport.StartAsync(activeProjectShell.Project, content, pipeData.ImportFormat);
															// WaitAll blocks inside the action until parsing
															// ends. If parsing throws, references stays null.
															Task.WaitAll(importTask);
															references = importTask.Result.ToList();

															if (removeGbvLocations)
															{
																var gbvTransformer = Program.Engine.TransformerManager.GetById(Transformer.GbvTransformerId);
																if (gbvTransformer != null)
																{
																	foreach (var pickedReference in references)
																	{
																		if (!string.IsNullOrEmpty(pickedReference.SourceOfBibliographicInformation) && pickedReference.SourceOfBibliographicInformation == gbvTransformer.Name)
																		{
																			pickedReference.Locations.RemoveAll(location => location.LocationType == LocationType.Library);
																		}
																	}
																}
															}

															if (removeLoCLocations)
															{
																var locTransformer = Program.Engine.TransformerManager.GetById(Transformer.LoCTransformerId);
																if (locTransformer != null)
																{
																	foreach (var pickedReference in references)
																	{
																		if (!string.IsNullOrEmpty(pickedReference.SourceOfBibliographicInformation) && pickedReference.SourceOfBibliographicInformation == locTransformer.Name)
																		{
																			pickedReference.Locations.RemoveAll(location => location.LocationType == LocationType.Library);
																		}
																	}
																}
															}
														}
														catch (Exception ex)
														{
															Telemetry.TrackException(ex, SeverityLevel.Warning);
														}
													};

													try
													{
														Telemetry.TrackTrace("Start PickerImport");
														// RunAction runs importAction under a progress
														// dialog. If references is still null afterwards,
														// nothing is imported.
														var progressTask = GenericProgressDialog.RunAction(activeProjectShell.PrimaryMainForm, importAction);
														Task.WaitAll(progressTask);
														Telemetry.TrackTrace("End PickerImport");

														if (references == null)
															return;

														importedReferences = ImportReferences(activeProjectShell.Project, references);
													}
													catch (Exception ex)
													{
														Telemetry.TrackException(ex, SeverityLevel.Warning);
													}
												}
											}, null);
										}
										finally
										{
											// The reply's ArgumentEx names one imported reference:
											// the only one, else the first that has a parent, else
											// the first. A child and parent pair therefore reports
											// the child's id.
											pipeData.Dispose();
											var importedReferenceId = "";
											if (importedReferences != null && importedReferences.Count() > 0)
											{
												if (importedReferences.Count() == 1)
												{
													importedReferenceId = importedReferences.First().Id.ToString();
												}
												else
												{
													var childReference = importedReferences.FirstOrDefault(r => r.ParentReference != null);
													if (childReference != null)
													{
														importedReferenceId = childReference.Id.ToString();
													}
													else
													{
														importedReferenceId = importedReferences.First().Id.ToString();
													}
												}
											}
											SendSuccessPipeData(client.stream, importedReferenceId);
										}
									}
									break;
								#endregion

								#region ShowCitaviEntity
								// Argument is JSON with 'val' and 'type'. The first open project
								// with a match has the found reference made active and is brought
								// to front. No reply record is written for this message.
								case PickerMessage.ShowCitaviEntity:
									MainThreadContext.Send(s =>
									{
										var json = JToken.Parse(pipeData.Argument);
										var id = json["val"].ToString();
										var type = json["type"].ToString();

										switch (type)
										{
											case "identifier":
												if (id.StartsWith("{") && id.EndsWith("}"))
												{
													// A val that is itself JSON carries a numeric
													// identifier type and the value. Without it the
													// prefix decides: 'PMID' and 'arXiv:' are stripped
													// before searching, 'PMC' ids are searched as given,
													// and anything else tries DOI, then ISBN, then
													// PubMed id.
													var identifierJson = JToken.Parse(json["val"].ToString());
													var identifierType = (ReferenceIdentifierType)identifierJson["type"].Value<int>();
													id = identifierJson["value"].ToString();
													foreach (var projectShell in Program.ProjectShells)
													{
														Reference foundReference;
														if (identifierType == ReferenceIdentifierType.PubMedId)
														{
															foundReference = projectShell.Project.References.FindPubMedId(id.Replace("PMID", string.Empty));
														}
														else if (identifierType == ReferenceIdentifierType.Arxiv)
														{
															foundReference = projectShell.Project.References.FindArxivId(id.Replace("arXiv:", string.Empty));
														}
														else if (identifierType == ReferenceIdentifierType.PmcId)
														{
															foundReference = projectShell.Project.References.FindPmcId(id);
														}
														else
														{
															foundReference = projectShell.Project.References.FindDoi(id);
															if (foundReference == null) foundReference = projectShell.Project.References.FindIsbn(id);
															if (foundReference == null) foundReference = projectShell.Project.References.FindPubMedId(id);
														}

														if (foundReference != null)
														{
															projectShell.PrimaryMainForm.ActiveReference = foundReference;
															FormUtility.BringToFrontEx(projectShell.PrimaryMainForm);
															break;
														}
													}
												}
												else
												{
													foreach (var projectShell in Program.ProjectShells)
													{
														Reference foundReference;
														if (id.StartsWith("PMID"))
														{
															foundReference = projectShell.Project.References.FindPubMedId(id.Replace("PMID", string.Empty));
														}
														else if (id.StartsWith("arXiv:"))
														{
															foundReference = projectShell.Project.References.FindArxivId(id.Replace("arXiv:", string.Empty));
														}
														else if (id.StartsWith("PMC"))
														{
															foundReference = projectShell.Project.References.FindPmcId(id);
														}
														else
														{
															foundReference = projectShell.Project.References.FindDoi(id);
															if (foundReference == null) foundReference = projectShell.Project.References.FindIsbn(id);
															if (foundReference == null) foundReference = projectShell.Project.References.FindPubMedId(id);
														}

														if (foundReference != null)
														{
															projectShell.PrimaryMainForm.ActiveReference = foundReference;
															FormUtility.BringToFrontEx(projectShell.PrimaryMainForm);
															break;
														}
													}
												}
												break;

											case "guid":
												// This overwrites the referenceId resolved earlier.
												// A val that is not a Guid is turned into one with
												// CreateGuidFromString, and FindIdOrStaticId matches
												// either kind of id.
												if (!Guid.TryParse(id, out referenceId))
												{
													referenceId = GuidUtility.CreateGuidFromString(id);
												}
												foreach (var projectShell in Program.ProjectShells)
												{
													var foundReference = projectShell.Project.References.FindIdOrStaticId(referenceId);
													if (foundReference != null)
													{
														projectShell.PrimaryMainForm.ActiveReference = foundReference;
														FormUtility.BringToFrontEx(projectShell.PrimaryMainForm);
														break;
													}
												}
												break;

											// The BibTeX key must match val exactly.
											case "bibtexkey":
												foreach (var projectShell in Program.ProjectShells)
												{
													var foundReference = projectShell.Project.References.FirstOrDefault(r => r.BibTeXKey == id);
													if (foundReference != null)
													{
														projectShell.PrimaryMainForm.ActiveReference = foundReference;
														FormUtility.BringToFrontEx(projectShell.PrimaryMainForm);
														break;
													}
												}
												break;
										}
									}, null);
									break;
								#endregion

								#region ShowCitaviEntityByIndentifier
								// Tries Argument as a DOI, then as an ISBN, then as a PubMed id
								// with 'PMID' removed. The first match across open projects is
								// made active. No reply record is written.
								case PickerMessage.ShowCitaviEntityByIndentifier:
									MainThreadContext.Send(s =>
									{
										foreach (var projectShell in Program.ProjectShells)
										{
											var foundReference = projectShell.Project.References.FindDoi(pipeData.Argument);
											if (foundReference == null) foundReference = projectShell.Project.References.FindIsbn(pipeData.Argument);
											if (foundReference == null) foundReference = projectShell.Project.References.FindPubMedId(pipeData.Argument.Replace("PMID", string.Empty));
											if (foundReference != null)
											{
												projectShell.PrimaryMainForm.ActiveReference = foundReference;
												FormUtility.BringToFrontEx(projectShell.PrimaryMainForm);
												break;
											}
										}
									}, null);
									break;
								#endregion

								#region CreateImportGroup
								// ArgumentEx holds ';'-separated reference Guids. The target
								// project is the first loaded project that contains the first id.
								// Ids that do not parse or are not in that project are skipped. On
								// the UI thread the group is added and then shown as a last-import
								// filter or as the active reference. The finally always replies
								// with success.
								case PickerMessage.CreateImportGroup:
									try
									{
										var ids = pipeData.ArgumentEx.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
										Project targetProject = null;
										if (ids.Length != 0)
										{
											var groupReferences = new List<Reference>();
											// Guid.Parse throws on a malformed first id, and then
											// no group is made; the finally still replies.
											var firstId = Guid.Parse(ids[0]);
											foreach (var project in Program.Engine.Projects)
											{
												var foundReference = project.References.FindId(firstId);
												if (foundReference != null)
												{
													targetProject = project;
													foreach (var idString in ids)
													{
														if (Guid.TryParse(idString, out var groupReferenceId))
														{
															foundReference = project.References.FindId(groupReferenceId);
															if (foundReference == null)
																continue;

															groupReferences.Add(foundReference);
														}
													}
													break;
												}
											}

											if (targetProject != null)
											{
												MainThreadContext.Send(s =>
												{
													if (ids.Length > 1)
													{
														var importGroup = new ImportGroup(targetProject, ImportGroupType.OnlineSearch);
														importGroup.References.AddRange(groupReferences);
														targetProject.ImportGroups.Add(importGroup);
													}
													else if (ids.Length == 1)
													{
														// groupReferences[0] exists here, because
														// targetProject was only set after the first id was
														// found in it.
														var importGroup = new ImportGroup(targetProject, ImportGroupType.OnlineSearch);
														importGroup.Source = groupReferences[0].SourceOfBibliographicInformation;
														importGroup.References.AddRange(groupReferences);
														targetProject.ImportGroups.Add(importGroup);
													}

													if (!Program.IsUserActionSuspended && activeProjectShell != null)
													{
														if (groupReferences.Count() > 1)
														{
															var filter = new ReferenceFilter(groupReferences, ReferenceFilterTypeInternal.LastImport);
															activeProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
														}
														else if (groupReferences.Count() == 1)
														{
															activeProjectShell.PrimaryMainForm.ActiveReference = groupReferences.First();
														}
														activeProjectShell.PrimaryMainForm.Refresh();
													}
												}, null);
											}
										}
									}
									finally
									{
										SendSuccessPipeData(client.stream);
									}
									break;
								#endregion
							}
							#endregion
							#endregion
						}
						finally
						{
							Marshal.FreeHGlobal(readBufferPtr);
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, ("Description", sb.ToString()));
					}
				}
				finally
				{
					#region close
					try
                    {
                        client.stream.Close();
                        client.handle.Close();
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning);
                    }
					#endregion
				}
			}
		}
		/// <summary>
		/// Writes the standard reply: an empty record with Argument '1' and ArgumentEx set to
		/// additionArguments. The record is marshalled through unmanaged memory into a byte array
		/// of its size and written in one call. Closing the writer also closes the stream, so any
		/// later write on it fails and is only logged.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		private static void SendSuccessPipeData(Stream stream, string additionArguments = null)
		{
			try
			{
				#region TransformerData2
				CitaviPickerPipeData sendBelatedPipeData = CitaviPickerPipeDataEx.Empty;
				sendBelatedPipeData.Argument = "1";
				sendBelatedPipeData.ArgumentEx = additionArguments;
				var size2 = Marshal.SizeOf(sendBelatedPipeData);
				var writeBufferPtr = Marshal.AllocHGlobal(size2);
				GCHandle gchandle2 = GCHandle.Alloc(writeBufferPtr);
				Marshal.StructureToPtr(sendBelatedPipeData, writeBufferPtr, false);
				Byte[] sendBytes = new Byte[size2];
				Marshal.Copy(writeBufferPtr, sendBytes, 0, sendBytes.Length);
				gchandle2.Free();
				Marshal.FreeHGlobal(writeBufferPtr);

				using (var sendStream = new BinaryWriter(stream))
				{
					sendStream.Write(sendBytes, 0, size2);
					sendStream.Flush();
					sendStream.Close();
				}
				#endregion
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Only Import and AddReferenceTitleData are checked. Both need an active project shell
		/// with a main form. If the project's resolved permission is not ReadWrite, a message box
		/// is shown synchronously on the UI thread and the request is refused. Every other message
		/// passes.
		/// </summary>
		private static bool ValidatePermission(PickerMessage pickerAction)
		{
			switch (pickerAction)
			{
				case PickerMessage.AddReferenceTitleData:
				case PickerMessage.Import:
					if (Program.ActiveProjectShell == null || Program.ActiveProjectShell.PrimaryMainForm == null)
					{
						return false;
					}
					if (Program.ActiveProjectShell != null && Program.ActiveProjectShell.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
					{
						MainThreadContext.Send(s =>
						{
							MessageBox.Show(
								Program.ActiveProjectShell.ActiveForm,
								Strings.PickerOrDirectImportFailed_NoWritePermission,
								Program.ActiveProjectShell.ActiveForm.ProductName,
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation
							);
						}, null);
						return false;
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// Same marshal-and-write path as SendSuccessPipeData, for a record built by the caller. It
		/// closes the stream as well, so it has to be the last write of a request.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		private static void WritePipeData(Stream stream, CitaviPickerPipeData pipeData)
		{
			try
			{
				var size = Marshal.SizeOf(pipeData);
				var writeBufferPtr = Marshal.AllocHGlobal(size);
				GCHandle gchandle = GCHandle.Alloc(writeBufferPtr);
				Marshal.StructureToPtr(pipeData, writeBufferPtr, false);
				Byte[] sendBytes = new Byte[size];
				Marshal.Copy(writeBufferPtr, sendBytes, 0, sendBytes.Length);
				gchandle.Free();
				Marshal.FreeHGlobal(writeBufferPtr);

				using (var sendStream = new BinaryWriter(stream))
				{
					sendStream.Write(sendBytes, 0, size);
					sendStream.Flush();
					sendStream.Close();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Adds to a received record the file mapping that carries large payloads and the parsed
		/// client info. OpenMappingFile has to run before GetText, GetImage or GetFile can read
		/// shared memory. Each read maps a view, which Dispose unmaps together with the mapping
		/// handle.
		/// </summary>
		private class CitaviPickerPipeDataEx : CitaviPickerPipeData, IDisposable
		{
			#region Methods

			[NonSerialized]
			private IntPtr _fileMappingPtr = IntPtr.Zero;
			[NonSerialized]
			private IntPtr _fileViewPtr = IntPtr.Zero;
			[NonSerialized]
			private PickerInfo _pickerInfo = null;

			/// <summary>
			/// Copies every field of the unmarshalled record. Replies do not use this class; they
			/// are built from Empty.
			/// </summary>
			internal CitaviPickerPipeDataEx(CitaviPickerPipeData pipedata)
			{
				Argument = pipedata.Argument;
				ArgumentEx = pipedata.ArgumentEx;
				ClientId = pipedata.ClientId;
				FileMappingName = pipedata.FileMappingName;
				FileMappingSize = pipedata.FileMappingSize;
				ImportFormat = pipedata.ImportFormat;
				Message = pipedata.Message;
				ReferenceProperty = pipedata.ReferenceProperty;
			}

			#endregion

			#region Properties

			/// <summary>
			/// Each read builds a new record with all short strings empty and FileMappingSize zero.
			/// ArgumentEx is not set here.
			/// </summary>
			internal static CitaviPickerPipeData Empty
			{
				get
				{
					var pipe = new CitaviPickerPipeData();
					pipe.Argument = string.Empty;
					pipe.ClientId = string.Empty;
					pipe.FileMappingName = string.Empty;
					pipe.FileMappingSize = 0;
					pipe.ImportFormat = string.Empty;
					pipe.Message = string.Empty;
					pipe.ReferenceProperty = string.Empty;

					return pipe;
				}
			}

			/// <summary>
			/// Parsed once and cached. The first character of ClientId is the PickerType number and
			/// the rest is the version. Eight digits without dots are split 4-2-2, so '320180815'
			/// gives type 3 and version 2018.8.15. On any failure the version becomes 2017.1.1, and
			/// the type keeps whatever was parsed before the failure.
			/// </summary>
			internal PickerInfo PickerInfo
			{
				get
				{
					if (_pickerInfo != null)
						return _pickerInfo;

					_pickerInfo = new PickerInfo();

					try
					{
						_pickerInfo.Type = (PickerType)Enum.Parse(typeof(PickerType), ClientId[0].ToString());
						var version = ClientId.Substring(1);
						if (!version.Contains(".") && version.Length == 8)
						{
							version = version.Substring(0, 4) + "." + version.Substring(4, 2) + "." + version.Substring(6, 2);
						}
						_pickerInfo.Version = new Version(version);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning);
						_pickerInfo.Version = new Version(2017, 1, 1);
					}
					return _pickerInfo;
				}
			}

			[HandleProcessCorruptedStateExceptions]
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Unmapping and closing happen together, and only once a view has been mapped. Both
			/// pointers are reset afterwards, so a second Dispose does nothing.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					try
					{
						if (_fileViewPtr != IntPtr.Zero)
						{
							NativeMethods.UnmapViewOfFile(_fileViewPtr);
							NativeMethods.CloseHandle(_fileMappingPtr);

							_fileViewPtr = IntPtr.Zero;
							_fileMappingPtr = IntPtr.Zero;
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}
			}

			/// <summary>
			/// Maps the whole payload, reads it as a string and base64-decodes it. The bytes are
			/// written to a new temp file whose FileInfo is returned. Any failure returns null.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			internal FileInfo GetFile()
			{
				try
				{
					if (_fileMappingPtr == IntPtr.Zero)
					{
						Telemetry.TrackTrace("OpenFileMapping failed", SeverityLevel.Warning, ("LastWin32Error", Marshal.GetLastWin32Error()));
						return null;
					}

					_fileViewPtr = NativeMethods.MapViewOfFile(_fileMappingPtr, NativeMethods.FileMapAccess.FileMapRead, 0, 0, (int)FileMappingSize);
					if (_fileViewPtr == IntPtr.Zero)
					{
						Telemetry.TrackTrace("MapViewOfFile failed", SeverityLevel.Warning, ("LastWin32Error", Marshal.GetLastWin32Error()));
						return null;
					}

					// PtrToStringAuto reads UTF-16 up to the first null character on Windows.
					var stringData = Marshal.PtrToStringAuto(_fileViewPtr);
					var bytes = Convert.FromBase64String(stringData);
					var tempFile = Path.GetTempFileName();
					File.WriteAllBytes(tempFile, bytes);
					return new FileInfo(tempFile);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
				}
				return null;
			}

			/// <summary>
			/// An Adobe client leaves the image on the clipboard, and a Firefox client sends a path
			/// as text. An Internet Explorer client without a mapping names a base64 file in
			/// Argument, which is read and then deleted. Other clients send base64 image data in
			/// the mapping. Any failure returns null.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			internal Image GetImage()
			{
				try
				{
					// Adobe sends the image differrent
					if (PickerInfo.Type == PickerType.Adobe)
					{
						// Clipboard access needs an STA thread, which the reader threads are.
						return Clipboard.GetImage();
					}

					if (this.PickerInfo.Type == PickerType.Firefox)
					{
						var imagePath = GetText();
						if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
							return Image.FromFile(imagePath);
					}
					else
					{
						// Argument is read and deleted only when it lies below the temp folder.
						if (_fileMappingPtr == IntPtr.Zero && this.PickerInfo.Type == PickerType.InternetExplorer && Path2.IsBelowFolder(new FileInfo(Argument), Path.GetTempPath()))
						{
							string base64 = File.ReadAllText(Argument);
							File.Delete(Argument);
							byte[] bytes = Convert.FromBase64String(base64);
							var fileImageConverter = new ImageConverter();
							return fileImageConverter.ConvertFrom(bytes) as Image;
						}
						else if (_fileMappingPtr == IntPtr.Zero)
						{
							Telemetry.TrackTrace("OpenFileMapping failed", SeverityLevel.Warning, ("LastWin32Error", Marshal.GetLastWin32Error()));
							return null;
						}
						_fileViewPtr = NativeMethods.MapViewOfFile(_fileMappingPtr, NativeMethods.FileMapAccess.FileMapRead, 0, 0, (int)FileMappingSize);
						if (_fileViewPtr == IntPtr.Zero)
						{
							Telemetry.TrackTrace("MapViewOfFile failed", SeverityLevel.Warning, ("LastWin32Error", Marshal.GetLastWin32Error()));
							return null;
						}

						string imageAsString = Marshal.PtrToStringAuto(_fileViewPtr);
						byte[] imageByteArray = Convert.FromBase64String(imageAsString);

						var imageConverter = new ImageConverter();
						return imageConverter.ConvertFrom(imageByteArray) as Image;
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
				}
				return null;
			}

			/// <summary>
			/// For an Internet Explorer client without a mapping, an Argument naming an existing
			/// file below the temp folder is read, deleted and returned. Otherwise the mapped view
			/// is read as a string, and text recognised as RTF is converted to plain text. When
			/// nothing can be read the result is an empty string.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			internal string GetText()
			{
				var stringValue = string.Empty;
				try
				{
					if (_fileMappingPtr == IntPtr.Zero && _pickerInfo.Type == PickerType.InternetExplorer && !string.IsNullOrEmpty(Argument))
					{
						if (File.Exists(Argument) && Path2.IsBelowFolder(new FileInfo(Argument), Path.GetTempPath()))
						{
							stringValue = File.ReadAllText(Argument);
							File.Delete(Argument);
							return stringValue;
						}
					}
					
					if (_fileMappingPtr == IntPtr.Zero)
					{
						Telemetry.TrackTrace("OpenFileMapping failed", SeverityLevel.Warning, ("LastWin32Error", Marshal.GetLastWin32Error()));
						return string.Empty;
					}

					_fileViewPtr = NativeMethods.MapViewOfFile(_fileMappingPtr, NativeMethods.FileMapAccess.FileMapRead, 0, 0, (int)FileMappingSize);
					if (_fileViewPtr == IntPtr.Zero)
					{
						Telemetry.TrackTrace("MapViewOfFile failed", SeverityLevel.Warning, ("LastWin32Error", Marshal.GetLastWin32Error()));
						return string.Empty;
					}

					stringValue = Marshal.PtrToStringAuto(_fileViewPtr);
				
					// CheckRtf takes the string by reference, so it can change the text before the
					// conversion.
					if (!string.IsNullOrEmpty(stringValue) && RtfUtility.CheckRtf(ref stringValue))
					{
						stringValue = RtfUtility.RtfToPlainText(stringValue);
					}

					return stringValue;
				}
				catch (Exception ex)
				{
					Telemetry.TrackTrace(ex.Message, SeverityLevel.Warning);
				}
				return stringValue;
			}

			/// <summary>
			/// Opens the named mapping read-only, but only when both a name and a non-zero size
			/// were sent. Otherwise the mapping pointer stays zero, and the readers fall back to
			/// Argument or return empty.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
			internal void OpenMappingFile()
			{
				try
				{
					if (string.IsNullOrEmpty(FileMappingName) || FileMappingSize == 0)
						return;

					_fileMappingPtr = NativeMethods.OpenFileMapping((uint)NativeMethods.FileMapAccess.FileMapRead, false, FileMappingName);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
				}
			}
			#endregion
		}

		#endregion

		#endregion

		/// <summary>
		/// Client type and version parsed from ClientId by CitaviPickerPipeDataEx.PickerInfo.
		/// </summary>
		private class PickerInfo
		{
			internal PickerType Type;
			internal Version Version;
		}
	}
}
