/*
 * Launches the main program from the bin folder beside this launcher, or runs a pending updater
 * instead. Main first calls GetNames to fill the static path fields. Every property and later step
 * reads those fields, so GetNames must run before any of them. With no arguments, or when an
 * update marker file exists, Main runs the updater or cleans up leftover update folders and then
 * starts the program. With arguments, it forwards the first one or two arguments, quoted, to the
 * program, through a splash screen when no program process is running.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Fenvano.Citavi.StartSwitch
{
	public class Starter
	{
		private static string _applicationDirectoryName;
		private static string _applicationName;
		private static string _updateNowName;
		private static string _updateDirectoryName;
		private static string _updateApplicationName;

		private Starter()
		{
		}

		#region [ Properties ]

		/// <summary>
		/// True only when both the update folder and Update.exe inside it exist; a marker file
		/// without the updater leads to deleting the marker instead.
		/// </summary>
		private static bool UpdateApplicationExists => (System.IO.Directory.Exists(_updateDirectoryName) && System.IO.File.Exists(_updateApplicationName));
		private static bool UpdateDirectoryExists => (System.IO.Directory.Exists(_updateDirectoryName));

		/// <summary>
		/// Checks an update folder under bin beside this launcher, separate from the one in
		/// application data; any failure reading the path counts as absent.
		/// </summary>
		private static bool OldUpdateDirectoryExists
		{
			get
			{
				try
				{
					var oldUpdateDirectoryName = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\bin\\Update";
					return System.IO.Directory.Exists(oldUpdateDirectoryName);
				}
				catch
				{
					return false;
				}
			}
		}
		private static bool UpdateNow => System.IO.File.Exists(_updateNowName);

		#endregion

		/// <summary>
		/// Deletes bin\Update recursively; any exception, such as a locked file, is swallowed so
		/// startup continues.
		/// </summary>
		private static void DeleteOldUpdateFolder()
		{
			try
			{
				var oldUpdatePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\bin\\Update";
				Diagnostics.Trace(oldUpdatePath, "oldUpdatePath");

				System.IO.Directory.Delete(oldUpdatePath, true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// The single-threaded apartment is required because the splash screen runs a Windows Forms
		/// message loop on this thread.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Registered before anything else so that unhandled exceptions from any thread are
			// shown in a message box.
			AppDomain.CurrentDomain.UnhandledException += WorkerThreadHandler;

			try
			{
				// When exactly two processes with this name exist, the launcher returns without
				// starting anything; one or three processes do not stop it.
				var processes = Process.GetProcessesByName("Citavi");
				if (processes != null && processes.Length == 2)
				{
					return;
				}

				var applicationProcessName = "Citavi Program";
				GetNames();

				var processStartInfo = new ProcessStartInfo();

				Application.SetCompatibleTextRenderingDefault(false);
				Application.EnableVisualStyles();
				Application.ApplicationExit += Application_ApplicationExit;

				Diagnostics.Trace(args.Length, "args.Length");
				Diagnostics.Trace(UpdateNow, "UpdateNow");
				Diagnostics.Trace(UpdateDirectoryExists, "UpdateDirectoryExists");
				Diagnostics.Trace(OldUpdateDirectoryExists, "OldUpdateDirectoryExists");

				// The update branch is also taken when arguments are given but the marker exists;
				// those arguments are then ignored.
				if (args.Length == 0 || UpdateNow)
				{
					if (UpdateNow)
					{
						Diagnostics.Trace(UpdateApplicationExists, "UpdateApplicationExists");

						if (UpdateApplicationExists)
						{
							processStartInfo.FileName = _updateApplicationName;
							// The bin path is quoted so a path with spaces reaches the updater as
							// one argument.
							processStartInfo.Arguments = "\"" + _applicationDirectoryName + "\"";
							Diagnostics.Trace(processStartInfo.Arguments, "processStartInfo.Arguments");
						}
						else
						{
							// Removing the marker stops the next start from looking again for an
							// updater that is missing.
							System.IO.File.Delete(_updateNowName);
						}
					}
					else if (UpdateDirectoryExists)
					{
						// Without a marker, at most one cleanup happens per start, so bin\Update
						// is removed only once the application data update folder is gone.
						System.IO.Directory.Delete(_updateDirectoryName, true);
					}
					else if (OldUpdateDirectoryExists)
					{
						DeleteOldUpdateFolder();
					}

					// An empty FileName means no updater was chosen, so the program itself is
					// started.
					if (String.IsNullOrEmpty(processStartInfo.FileName))
					{
						// When the program is already running, it is started again directly and no
						// splash screen is shown.
						if (Process.GetProcessesByName(applicationProcessName).Length > 0)
						{
							Diagnostics.Trace("Citavi is already running.");

							processStartInfo.FileName = _applicationName;

							Process.Start(processStartInfo);
						}
						else
						{
							Diagnostics.Trace("Starting splash screen.");

							processStartInfo.FileName = _applicationName;

							// Application.Run blocks until the splash screen form closes, and the
							// form receives the prepared start info.
							var splashScreen = new SplashScreen(processStartInfo);
							Application.Run(splashScreen);
						}
					}
					else
					{
						Diagnostics.Trace("Starting update.");

						Process.Start(processStartInfo);
					}
				}
				#region [ Double click on ctv or Direct Import ]
				else
				{
					Diagnostics.Trace("Double click on ctv or Direct Import.");

					if (Process.GetProcessesByName(applicationProcessName).Length > 0)
					{
						#region [ Citavi is open ]

						Diagnostics.Trace("Citavi is already running.");

						// Only args[0], plus args[1] when there are exactly two arguments, are
						// forwarded; with three or more, only the first is passed on. For example,
						// a b.ctv becomes "a b.ctv" in quotes.
						processStartInfo.Arguments = "\"" + args[0] + "\"";
						if (args.Length == 2)
						{
							processStartInfo.Arguments += " \"" + args[1] + "\"";
						}

						processStartInfo.FileName = _applicationName;
						Diagnostics.Trace(processStartInfo.FileName, "processStartInfo.FileName");
						for (int i = 0; i < processStartInfo.Arguments.Length; i++)
						{
							Diagnostics.TraceFormat("processStartInfo.Arguments[{0}] = {1}.", i, processStartInfo.Arguments[i]);
						}

						Process.Start(processStartInfo);

						#endregion
					}
					else
					{
						#region [ Citavi is closed ]

						Diagnostics.Trace("Citavi has to be startet.");

						processStartInfo.Arguments = "\"" + args[0] + "\"";
						if (args.Length == 2)
						{
							processStartInfo.Arguments += " \"" + args[1] + "\"";
						}

						processStartInfo.FileName = _applicationName;
						Diagnostics.Trace(processStartInfo.FileName, "processStartInfo.FileName");
						for (int i = 0; i < args.Length; i++)
						{
							Diagnostics.Trace(String.Format("args[{0}] = {1}.", i, args[i]));
						}

						var splashScreen = new SplashScreen(processStartInfo);
						Application.Run(splashScreen);

						#endregion
					}
				}
				#endregion
			}
			catch (Exception e)
			{
				Diagnostics.Trace(e);

				MessageBox.Show(e.Message, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Error);

				Diagnostics.StopTrace();
			}
		}

		private static void GetNames()
		{
			// The marker and the update folder both live in a fixed subfolder of the roaming
			// application data folder, not under the installation.
			_updateNowName = String.Format("{0}\\Contoso Labs\\update.now", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			Diagnostics.Trace(_updateNowName, "_updateNowName");

			_updateDirectoryName = String.Format("{0}\\Contoso Labs\\Update", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			Diagnostics.Trace(_updateDirectoryName, "_updateDirectoryName");

			_updateApplicationName = _updateDirectoryName + "\\Update.exe";
			Diagnostics.Trace(_updateApplicationName, "_updateApplicationName");

			// The program's folder is bin next to the executing launcher assembly, and the updater
			// receives this folder.
			_applicationDirectoryName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "bin");
			Diagnostics.Trace(_applicationDirectoryName, "_applicationDirectoryName");

			_applicationName = System.IO.Path.Combine(_applicationDirectoryName, "Citavi Program.exe");
			Diagnostics.Trace(_applicationName, "_applicationName");
		}

		private static void Application_ApplicationExit(object sender, EventArgs e)
		{
			// Fires when the Windows Forms application exits, so tracing ends after the splash
			// screen loop finishes.
			Diagnostics.StopTrace();
		}

		public static void WorkerThreadHandler(object sender, UnhandledExceptionEventArgs args)
		{
			// Thread aborts are skipped, so aborting a thread shows no message box.
			if (!(args.ExceptionObject is ThreadAbortException))
			{
				Exception exception = (args.ExceptionObject as Exception);
				MessageBox.Show(exception.ToString());
			}
		}
	}
}
