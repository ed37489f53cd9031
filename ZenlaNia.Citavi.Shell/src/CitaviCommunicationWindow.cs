/*
 * Creates and serves a hidden, zero-size window, parented to the message-only parent, through
 * which text commands arrive as WM_COPYDATA messages. CreateInstance must run before this process
 * can receive anything; it keeps one instance in a static field and clears that field on failure
 * so a later call can try again. SendMessage locates a receiving window with FindInstance and
 * sends the text as UTF-16 in a copy-data block. WndProc on the receiving side decodes that text
 * and dispatches on the message type in wParam to direct import, project opening or backup
 * opening.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell
{
	public sealed class CitaviCommunicationWindow : NativeWindow
	{
		private static CitaviCommunicationWindow _citaviCommunicationForm;

		private CitaviCommunicationWindow()
			: base()
		{
			// Private Singleton Constructor
		}

		internal static void CreateInstance()
		{
			try
			{
				// Skips creation when a window with this caption already exists and this process
				// has not made one of its own.
				if(NativeMethods.FindWindow(null, "CitaviCommunicationWindow") != IntPtr.Zero && _citaviCommunicationForm == null) return;
				if (_citaviCommunicationForm == null)
				{
					_citaviCommunicationForm = new CitaviCommunicationWindow();
					var parameters = new CreateParams();
					parameters.Caption = "CitaviCommunicationWindow";
					parameters.Width = 0;
					parameters.Height = 0;
					// Uses the same parent that FindInstance searches under, so senders can find
					// this window by its caption.
					parameters.Parent = new IntPtr(NativeMethods.HwndMessage);
					_citaviCommunicationForm.CreateHandle(parameters);
					// Runs only when the OS major version is 6.
					if(Environment.OSVersion.Version.Major == 6)
					{
						CitaviWindowMessages.ChangeUIPI();
					}
				}
				// Clearing the field lets a later CreateInstance call build the window again.
				if (_citaviCommunicationForm.Handle == IntPtr.Zero)
				{
					Telemetry.TrackTrace("_citaviCommunicationForm.Handle == IntPtr.Zero", SeverityLevel.Error);
					_citaviCommunicationForm = null;
				}
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				// Leaves no half-built instance behind, so the next call starts over.
				_citaviCommunicationForm = null;
				return;
			}
		}

		/// <summary>
		/// Stops the pipe server and then the Word add-in bridge without touching the window; any
		/// failure is logged, not thrown.
		/// </summary>
		internal static void CloseConnection()
		{
			try
			{
				PickerBridgeEx.ClosePipeServer();
				WordAddInBridge.Stop();
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
		}

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

		public static IntPtr FindInstance()
		{
			// Returns IntPtr.Zero when no window with this caption exists under the message-only
			// parent.
			return FindWindowEx(new IntPtr(NativeMethods.HwndMessage), IntPtr.Zero, null, "CitaviCommunicationWindow");
		}

		public static void SendMessage(int messageType, string messageText)
		{
			try
			{
				var targetWindow = FindInstance();
				if (targetWindow == IntPtr.Zero)
					return;

				// Communication via CopyData-Message
				NativeMethods.CopyDataStruct cds;
				cds = new NativeMethods.CopyDataStruct();
				// One extra character leaves room for the terminating null, since only the text's
				// characters are copied; for "abc" this gives (3 + 1) * 2 = 8 bytes of UTF-16.
				cds.cbData = (messageText.Length + 1) * 2;
				cds.lpData = NativeMethods.LocalAlloc(NativeMethods.LPTR, cds.cbData);
				Marshal.Copy(messageText.ToCharArray(), 0, cds.lpData, messageText.Length);
				// Blocks until the receiver replies, which is why WndProc calls ReplyMessage
				// before doing slow work.
				NativeMethods.SendMessage(targetWindow, NativeMethods.WM_COPYDATA, messageType, ref cds);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
		}

		/// <summary>
		/// Lets the catch block below also receive corrupted-state exceptions, such as access
		/// violations raised while reading the sender's memory.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void WndProc(ref Message m)
		{
			try
			{
				if (m.Msg == NativeMethods.WM_COPYDATA)
				{
					var messageType = m.WParam.ToInt32();

					if(Program.ActiveProjectShell != null)
					{
						// Only direct import is refused when the project is not writable; the
						// other message types still go through.
						if (Program.ActiveProjectShell.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
						{
							if (messageType == CitaviWindowMessages.WM_CITAVI_DIRECTIMPORT)
							{
								// Releases the blocked sender before the modal warning opens.
								NativeMethods.ReplyMessage(IntPtr.Zero);
								MessageBox.Show(Program.ActiveProjectShell.ActiveForm, Strings.PickerOrDirectImportFailed_NoWritePermission, Program.ActiveProjectShell.ActiveForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}	
					}
					

					// lParam points to the sender's copy-data block; its lpData holds the
					// null-terminated UTF-16 text.
					var copyData = (NativeMethods.CopyDataStruct)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.CopyDataStruct));
					if (messageType == CitaviWindowMessages.WM_CITAVI_DIRECTIMPORT)
					{
						var messageText = Marshal.PtrToStringUni(copyData.lpData);
						Telemetry.TrackTrace(nameof(CitaviWindowMessages.WM_CITAVI_DIRECTIMPORT) + ": " + (messageText ?? nameof(copyData.lpData) + " is null"));
						NativeMethods.ReplyMessage(IntPtr.Zero);
						ProjectShell.ShowDirectImportDialogAsync(messageText);
					}
					else if (messageType == CitaviWindowMessages.WM_CITAVI_OPEN_PROJECT)
					{
						var messageText = Marshal.PtrToStringUni(copyData.lpData);
						Telemetry.TrackTrace(nameof(CitaviWindowMessages.WM_CITAVI_OPEN_PROJECT) + ": " + (messageText ?? nameof(copyData.lpData) + " is null"));
						NativeMethods.ReplyMessage(IntPtr.Zero);
						// Targets the active project's main form when there is one, otherwise the
						// start form.
						var shell = (Program.ActiveProjectShell != null && Program.ActiveProjectShell.PrimaryMainForm != null) ? (Form)Program.ActiveProjectShell.PrimaryMainForm : Program.StartForm;
						shell.BringToFrontEx();
						Program.OpenProjectAsync(shell, messageText);
					}
					else if (messageType == CitaviWindowMessages.WM_CITAVI_OPEN_BACKUP)
					{
						var messageText = Marshal.PtrToStringUni(copyData.lpData);
						Telemetry.TrackTrace(nameof(CitaviWindowMessages.WM_CITAVI_OPEN_BACKUP) + ": " + (messageText ?? nameof(copyData.lpData) + " is null"));
						NativeMethods.ReplyMessage(IntPtr.Zero);
						var shell = (Program.ActiveProjectShell != null && Program.ActiveProjectShell.PrimaryMainForm != null) ? (Form)Program.ActiveProjectShell.PrimaryMainForm : Program.StartForm;
						// Unlike opening a project, this branch does not bring the form to the
						// front.
						Program.OpenProjectAsync(shell, messageText);
					}
				}

			}
			catch (Exception ex)
			{
				// Replies even on failure, so the sender never stays blocked; returning skips
				// base.WndProc.
				NativeMethods.ReplyMessage(IntPtr.Zero);
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				return;
			}

			base.WndProc(ref m);
		}
	}
}
