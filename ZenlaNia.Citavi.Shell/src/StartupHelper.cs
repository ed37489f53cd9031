/*
 * Decides at program start which user data folder the running installation uses, and remembers
 * that choice per application folder in StartupSettings.xml. Run creates a fresh path set list and
 * calls FindStartupSettingsFile, which picks the settings file location and either has Load fill
 * the list or marks a first start. Run then takes the path set whose application folder matches
 * the startup path, or adds a new one. It loops, showing the folder dialog, until that set's user
 * data folder is filled, exists, does not start with \\. and is writable. It returns false as soon
 * as any dialog is cancelled. The static properties are shared state, so Save relies on Run having
 * set the file path and the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Gibraltar.Agent;

namespace ZenlaNia.Citavi.Shell
{
    internal static class StartupHelper
	{
		#region Properties

		/// <summary>
		/// Chosen by Run from the loaded sets by application folder; every dialog and
		/// InitializeUserDataFolder write the chosen folder into its UserDataFolderFullPath.
		/// </summary>
		public static StartupPathSet ActivePathSet { get; set; }

		/// <summary>
		/// Set only by Load when reading the XML throws; Run clears it once a folder is settled,
		/// and while true it makes Run call InitializeUserDataFolder.
		/// </summary>
		public static bool IsDamagedStartupSettingsFile { get; private set; }

		/// <summary>
		/// True when no settings file exists; like the damaged flag it routes Run into creating the
		/// default user data folder, and Run resets it afterwards.
		/// </summary>
		public static bool IsFirstStart { get; private set; }

		/// <summary>
		/// Set by FindStartupSettingsFile, so Save has no target until Run has executed.
		/// </summary>
		public static string StartupSettingsFilePath { get; private set; }

		/// <summary>
		/// Holds every set read from the file plus the one Run may add; Save writes all of them
		/// back, so entries for other application folders are kept.
		/// </summary>
		private static List<StartupPathSet> StartupPathSets { get; set; }

		#endregion Properties

		#region Methods
		
		/// <summary>
		/// Exceptions from folder creation are not caught here; they reach the catch in Run, which
		/// logs them as critical and rethrows.
		/// </summary>
		private static void FindStartupSettingsFile()
		{
			Log.Verbose(typeof(StartupHelper).Name, "Entering FindStartupSettingsFile()");

			DirectoryInfo appDataFolder;
			// A removable drive keeps the settings file next to the executable; any other drive
			// type uses a ZenlaNia Software folder under the roaming application data folder.
			switch (ZenlaNia.Environment.DriveType)
			{
				case System.IO.DriveType.Removable:
					Log.Verbose(typeof(StartupHelper).Name, "DriveType is Removable.");
					StartupSettingsFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "StartupSettings.xml");
					Log.Verbose(typeof(StartupHelper).Name, null, "StartupSettingsFilePath is \"{0}\"", StartupSettingsFilePath);
					break;

				default:
					Log.Verbose(typeof(StartupHelper).Name, "DriveType is default.");
					appDataFolder = new DirectoryInfo(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "ZenlaNia Software"));
					Log.Verbose(typeof(StartupHelper).Name, null, "appDataFolder = \"{0}\"", appDataFolder);

					if (appDataFolder.Exists)
					{
						Log.Verbose(typeof(StartupHelper).Name, "appDataFolder.Exists is true");
					}
					else
					{
						Log.Verbose(typeof(StartupHelper).Name, "Trying appDataFolder.Create()");
						// Throws if the folder cannot be created, ending the search before any
						// path is set.
						appDataFolder.Create();
						Log.Verbose(typeof(StartupHelper).Name, "appDataFolder.Create() was successful");
					}

					StartupSettingsFilePath = System.IO.Path.Combine(appDataFolder.FullName, "StartupSettings.xml");
					Log.Verbose(typeof(StartupHelper).Name, null, "StartupSettingsFilePath is \"{0}\"", StartupSettingsFilePath);

					break;
			}

			if (File.Exists(StartupSettingsFilePath))
			{
				Log.Verbose(typeof(StartupHelper).Name, "File.Exists(StartupSettingsFilePath) is true");
				Log.Verbose(typeof(StartupHelper).Name, "Calling new FileInfo(StartupSettingsFilePath).TryRead(true)");
				// The result of TryRead is discarded; Load runs afterwards whatever it returns.
				new FileInfo(StartupSettingsFilePath).TryRead(true);
				Log.Verbose(typeof(StartupHelper).Name, "Calling Load()");
				Load();
			}
			else
			{
				Log.Verbose(typeof(StartupHelper).Name, "File.Exists(StartupSettingsFilePath) is false", "Setting IsFirstStart to true");
				// Without a file the list stays empty, so Run will also create a new path set for
				// this installation.
				IsFirstStart = true;
			}
		}

		/// <summary>
		/// Builds the default user data folder as "Citavi 3" under a parent chosen by drive type,
		/// then creates it. If creation fails, the user is asked for a folder instead; cancelling
		/// leaves UserDataFolderFullPath as it was, and Run treats an empty value as cancellation.
		/// </summary>
		private static void InitializeUserDataFolder()
		{
			DirectoryInfo parentFolder;

			if (ZenlaNia.Environment.DriveType == System.IO.DriveType.Removable)
			{
				Log.Verbose(typeof(StartupHelper).Name, "DriveType is removable.");
				// Uses the drive root: for a startup path E:\Apps\Citavi the parent is E:\ and the
				// folder becomes E:\Citavi 3.
				parentFolder = new DirectoryInfo(System.IO.Path.GetPathRoot(System.Windows.Forms.Application.StartupPath));
				Log.Verbose(typeof(StartupHelper).Name, null, "Setting parentFolder to Application.StartupPath which is \"{0}\"", parentFolder);
			}
			else if (System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal).StartsWith(@"\\."))
			{
				// This is Parallels on Mac, it just returns the wrong path for System.Environment.SpecialFolder.MyDocuments.

				Log.Verbose(typeof(StartupHelper).Name, "Invalid Parallels network drive path", "System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) is {0}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

				// Takes the parent of the returned documents path rather than that path itself.
				parentFolder = System.IO.Directory.GetParent(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
				Log.Verbose(typeof(StartupHelper).Name, null, "Setting parentFolder to the parent folder of MyDocuments which is \"{0}\"", parentFolder);
			}
			else
			{
				parentFolder = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
				Log.Verbose(typeof(StartupHelper).Name, null, "Setting parentFolder to MyDocuments which is \"{0}\"", parentFolder);
			}

			var userDataFolder = new DirectoryInfo(System.IO.Path.Combine(parentFolder.FullName, "Citavi 3"));

			Log.Verbose(typeof(StartupHelper).Name, null, "Setting userDataFolder to \"{0}\".", userDataFolder.FullName);
			Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolder.Exists is {0}", userDataFolder.Exists);

			// Setting the value here means a later creation failure followed by a cancelled dialog
			// still leaves this existing folder in use.
			if (userDataFolder.Exists)
			{
				ActivePathSet.UserDataFolderFullPath = userDataFolder.FullName;
			}

			try
			{
				Log.Verbose(typeof(StartupHelper).Name, "Creating userDataFolder", userDataFolder.FullName);
				userDataFolder.Create();
				Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolder created successfully");
				ActivePathSet.UserDataFolderFullPath = userDataFolder.FullName;
			}
			catch (Exception ex)
			{
				Log.Error(ex, null, "Error on creating the UserDataFolder", ex.Message);
				Log.Information(typeof(StartupHelper).Name, "Opening UserDataFolderPathDialog with parameter \"CannotCreateDefaultFolder\"");
				// The dialog is given the default path that could not be created.
				using (var userDataFolderPathDialog = new UserDataFolderPathDialog(UserDataFolderState.CannotCreateDefaultFolder, userDataFolder.FullName))
				{
					var dialogResult = userDataFolderPathDialog.ShowDialog();
					Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.ShowDialog() returns {0}", dialogResult);
					// On cancel nothing is assigned; for a newly created path set the value stays
					// empty and Run returns false.
					if (dialogResult == DialogResult.OK)
					{
						Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.UserDataFolderPath is {0}", userDataFolderPathDialog.UserDataFolderPath);
						ActivePathSet.UserDataFolderFullPath = userDataFolderPathDialog.UserDataFolderPath;
					}
				}
			}
		}

		/// <summary>
		/// Streams the settings file and appends one path set for each StartupPathSet element. Each
		/// ApplicationFolder and UserDataFolder is taken as the next element with that name in
		/// document order, not checked to be a child. Any exception marks the file as damaged, and
		/// sets read before the failure stay in the list.
		/// </summary>
		private static void Load()
		{
			Log.Verbose(typeof(StartupHelper).Name, "Entering Load()");

			try
			{
				Log.Verbose(typeof(StartupHelper).Name, "Creating SettingsReader", "filePath is \"{0}\"", StartupSettingsFilePath);
				using (XmlReader settingsReader = XmlReader.Create(StartupSettingsFilePath))
				{
					// Each ReadElementContentAsString moves past its element, so the next search
					// continues after it. If a name is missing, the reader ends up at the end of
					// the file, and the following read throws into the catch.
					while (settingsReader.ReadToFollowing("StartupPathSet"))
					{
						Log.Verbose(typeof(StartupHelper).Name, "Entering StartupPathSet node");
						settingsReader.ReadToFollowing("ApplicationFolder");
						string applicationFolder = settingsReader.ReadElementContentAsString();
						Log.Verbose(typeof(StartupHelper).Name, null, "ApplicationFolder is \"{0}\"", applicationFolder);

						settingsReader.ReadToFollowing("UserDataFolder");
						string userDataFolder = settingsReader.ReadElementContentAsString();
						Log.Verbose(typeof(StartupHelper).Name, null, "UserDataFolder is \"{0}\"", userDataFolder);

						// Duplicates are not filtered; Find in Run takes the first matching entry.
						StartupPathSets.Add(new StartupPathSet()
						{
							ApplicationFolderPathWithVariables = applicationFolder,
							UserDataFolderPathWithVariables = userDataFolder,
						});
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, typeof(StartupHelper).Name, "Error while loading StartupSettings; file is probably damaged", ex.Message);
				IsDamagedStartupSettingsFile = true;
			}
		}

		/// <summary>
		/// Returns true only after the active set names an existing, writable folder that does not
		/// start with \\.; it returns false on any cancelled dialog. It must run before Save,
		/// because it replaces StartupPathSets and sets the settings path.
		/// </summary>
		public static bool Run()
		{
			Log.Verbose(typeof(StartupHelper).Name, "Entering Run()");
			Log.Verbose(typeof(StartupHelper).Name, "Application.StartupPath", System.Windows.Forms.Application.StartupPath);

			// Create new StartupPathSets
			StartupPathSets = new List<StartupPathSet>();

			// A failure here cannot be recovered, so the exception is rethrown to the caller after
			// logging.
			try
			{
				Log.Verbose(typeof(StartupHelper).Name, "Trying FindStartupSettingsFile()");
				FindStartupSettingsFile();
				Log.Verbose(typeof(StartupHelper).Name, "FindStartupSettingsFile() executed successfully");
			}
			catch (Exception ex)	// This can happen on Parallels
			{
				// Logging is enabled and a session started before the critical entry is written,
				// then the original exception is rethrown.
				Program.AllowLogInitializing = true;
				Gibraltar.Agent.Log.StartSession();
				Log.Critical(ex, typeof(StartupHelper).Name, "Error in FindStartupSettingsFile()", ex.Message);
				throw;
			}

			// Find the right PathSet
			ActivePathSet = StartupPathSets.Find(item => StringComparer.OrdinalIgnoreCase.Compare(item.ApplicationFolderFullPath, System.Windows.Forms.Application.StartupPath) == 0);

			// Create the new PathSet, if it does not exist
			if (ActivePathSet == null)
			{
				Log.Verbose(typeof(StartupHelper).Name, "ActivePathSet is null", "No StartupPathSet with Application.StartupPath \"{0}\" found", System.Windows.Forms.Application.StartupPath);
				Log.Information(typeof(StartupHelper).Name, "Creating new StartupPathSet");

				// Only the application folder is set, so the user data folder stays empty until a
				// later step in the loop fills it. Adding the set to the list lets Save persist
				// it.
				ActivePathSet = new StartupPathSet() { ApplicationFolderFullPath = System.Windows.Forms.Application.StartupPath, };
				StartupPathSets.Add(ActivePathSet);

				Log.Information(typeof(StartupHelper).Name, null, "ActivePathSet.ApplicationFolderFullPath is {0}", ActivePathSet.ApplicationFolderFullPath);
				Log.Information(typeof(StartupHelper).Name, null, "ActivePathSet.ApplicationFolderPathWithVariables is {0}", ActivePathSet.ApplicationFolderPathWithVariables);
			}
			else
			{
				Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet: Matching StartupPathSet found.");
				Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.ApplicationFolderPathWithVariables is {0}", ActivePathSet.ApplicationFolderPathWithVariables);
				Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.ApplicationFolderFullPath is {0}", ActivePathSet.ApplicationFolderFullPath);
				Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables is {0}", ActivePathSet.UserDataFolderPathWithVariables);
				Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is {0}", ActivePathSet.UserDataFolderFullPath);
			}

			// This loop allows to return to the UserDataFolderPathDialog as part of the validation procedure
			while (true)
			{
				// Checked on every pass, including after each continue, so holding Shift lets the
				// user override the folder each time round.
				if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift)
				{
					Log.Information(typeof(StartupHelper).Name, "Shift key is pressed", "Opening UserDataFolderDialog with parameter \"{0}\"", true);

					using (var userDataFolderPathDialog = new UserDataFolderPathDialog(true))
					{
						var dialogResult = userDataFolderPathDialog.ShowDialog();
						Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.ShowDialog() returns {0}", dialogResult);
						if (dialogResult == System.Windows.Forms.DialogResult.OK)
						{
							Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.UserDataFolderPath is {0}", userDataFolderPathDialog.UserDataFolderPath);
							ActivePathSet.UserDataFolderFullPath = userDataFolderPathDialog.UserDataFolderPath;
							// Clearing both flags skips creation of the default folder, so the
							// checks below validate the chosen path directly.
							IsFirstStart = false;
							IsDamagedStartupSettingsFile = false;

							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is \"{0}\"", ActivePathSet.UserDataFolderFullPath);
							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables is \"{0}\"", ActivePathSet.UserDataFolderPathWithVariables);
						}
						else
						{
							Log.Warning(typeof(StartupHelper).Name, "Assuming User has cancelled and returning false");
							return false;
						}
					}
				}

				// A missing or damaged settings file leads to the default folder instead of a
				// prompt; an empty result there means the user cancelled the fallback dialog.
				if (IsFirstStart || IsDamagedStartupSettingsFile)
				{
					Log.Verbose(typeof(StartupHelper).Name, null, "IsFirstStart is {0}", IsFirstStart);
					Log.Verbose(typeof(StartupHelper).Name, null, "IsDamagedStartupSettingsFile is {0}", IsDamagedStartupSettingsFile);

					Log.Information(typeof(StartupHelper).Name, null, "Calling InitializeUserDataFolder()");
					InitializeUserDataFolder();

					if (string.IsNullOrEmpty(ActivePathSet.UserDataFolderFullPath))
					{
						Log.Warning(typeof(StartupHelper).Name, "ActivePathSet.UserDataFolderFullPath is empty. Assuming User has cancelled and returning false");
						return false;
					}

					IsFirstStart = false;
					IsDamagedStartupSettingsFile = false;

					Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath: {0}", ActivePathSet.UserDataFolderFullPath);
					Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables: {0}", ActivePathSet.UserDataFolderPathWithVariables);
				}

				// An empty folder here means an existing settings file has no entry for this
				// installation. The dialog gets no proposed path, and continue reruns every check
				// on the new value.
				if (string.IsNullOrEmpty(ActivePathSet.UserDataFolderFullPath))
				{
					Log.Information(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is null or empty", "Assuming unknown installation");
					Log.Information(typeof(StartupHelper).Name, null, "Opening UserDataFolderDialog with parameter {0}", UserDataFolderState.UnknownInstallation);

					using (var userDataFolderPathDialog = new UserDataFolderPathDialog(UserDataFolderState.UnknownInstallation, null))
					{
						var dialogResult = userDataFolderPathDialog.ShowDialog();
						Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.ShowDialog() returns {0}", dialogResult);
						if (dialogResult == System.Windows.Forms.DialogResult.OK)
						{
							Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.UserDataFolderPath is {0}", userDataFolderPathDialog.UserDataFolderPath);
							ActivePathSet.UserDataFolderFullPath = userDataFolderPathDialog.UserDataFolderPath;

							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is \"{0}\"", ActivePathSet.UserDataFolderFullPath);
							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables is \"{0}\"", ActivePathSet.UserDataFolderPathWithVariables);
							continue;
						}
						else
						{
							Log.Warning(typeof(StartupHelper).Name, "Assuming User has cancelled and returning false");
							return false;
						}
					}
				}

				// The recorded folder has vanished; the user may pick another, and the loop then
				// checks it again from the top.
				if (!Directory.Exists(ActivePathSet.UserDataFolderFullPath))
				{
					Log.Information(typeof(StartupHelper).Name, "UserDataFolder not found", "Folder \"{0}\" does not exist", ActivePathSet.UserDataFolderFullPath);
					Log.Information(typeof(StartupHelper).Name, null, "Opening UserDataFolderDialog with parameter {0}", UserDataFolderState.UserDataFolderForInstallationNotFound);

					using (var userDataFolderPathDialog = new UserDataFolderPathDialog(UserDataFolderState.UserDataFolderForInstallationNotFound, ActivePathSet.UserDataFolderFullPath))
					{
						var dialogResult = userDataFolderPathDialog.ShowDialog();
						Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.ShowDialog() returns {0}", dialogResult);
						if (dialogResult == System.Windows.Forms.DialogResult.OK)
						{
							Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.UserDataFolderPath is {0}", userDataFolderPathDialog.UserDataFolderPath);
							ActivePathSet.UserDataFolderFullPath = userDataFolderPathDialog.UserDataFolderPath;

							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is \"{0}\"", ActivePathSet.UserDataFolderFullPath);
							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables is \"{0}\"", ActivePathSet.UserDataFolderPathWithVariables);
							continue;
						}
						else
						{
							Log.Warning(typeof(StartupHelper).Name, "Assuming User has cancelled and returning false");
							return false;
						}
					}
				}

				// Runs only for folders that exist, because missing ones are handled above.
				if (ActivePathSet.UserDataFolderFullPath.StartsWith(@"\\."))
				{
					Log.Warning(typeof(StartupHelper).Name, null, "The ActivePathSet.UserDataFolderFullPath starts with \"{0}\", which is an illegal UNC path (probably Parallels on Mac);", @"\\.");

					Log.Information(typeof(StartupHelper).Name, null, "Opening UserDataFolderDialog with parameter {0}", UserDataFolderState.IllegalUncPath);
					using (var userDataFolderPathDialog = new UserDataFolderPathDialog(UserDataFolderState.IllegalUncPath, ActivePathSet.UserDataFolderFullPath))
					{
						var dialogResult = userDataFolderPathDialog.ShowDialog();
						Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.ShowDialog() returns {0}", dialogResult);

						if (dialogResult == System.Windows.Forms.DialogResult.OK)
						{
							Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.UserDataFolderPath is {0}", userDataFolderPathDialog.UserDataFolderPath);
							ActivePathSet.UserDataFolderFullPath = userDataFolderPathDialog.UserDataFolderPath;

							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is \"{0}\"", ActivePathSet.UserDataFolderFullPath);
							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables is \"{0}\"", ActivePathSet.UserDataFolderPathWithVariables);
							continue;
						}
						else
						{
							Log.Warning(typeof(StartupHelper).Name, "Assuming User has cancelled and returning false");
							return false;
						}
					}
				}

				// The only exit from the loop with success: the folder must pass this write check
				// after every earlier one.
				if (Path2.TryCreateFile(new DirectoryInfo(ActivePathSet.UserDataFolderFullPath), false))
				{
					break;
				}
				else
				{
					Log.Warning(typeof(StartupHelper).Name, null, "TryCreateFile() failed for user data folder \"{0}\".", new object[] { ActivePathSet.UserDataFolderFullPath });
					Log.Information(typeof(StartupHelper).Name, null, "Opening UserDataFolderDialog with parameter {0}", UserDataFolderState.ExistsButCannotWrite);

					using (var userDataFolderPathDialog = new UserDataFolderPathDialog(UserDataFolderState.ExistsButCannotWrite, ActivePathSet.UserDataFolderFullPath))
					{
						var dialogResult = userDataFolderPathDialog.ShowDialog();

						if (dialogResult == System.Windows.Forms.DialogResult.OK)
						{
							Log.Verbose(typeof(StartupHelper).Name, null, "userDataFolderPathDialog.UserDataFolderPath is {0}", userDataFolderPathDialog.UserDataFolderPath);
							ActivePathSet.UserDataFolderFullPath = userDataFolderPathDialog.UserDataFolderPath;

							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is \"{0}\"", ActivePathSet.UserDataFolderFullPath);
							Log.Verbose(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderPathWithVariables is \"{0}\"", ActivePathSet.UserDataFolderPathWithVariables);
							continue;
						}
						else
						{
							Log.Warning(typeof(StartupHelper).Name, "Assuming User has cancelled and returning false");
							return false;
						}
					}
				}
			}

			Log.Information(typeof(StartupHelper).Name, "StartupHelper returns true");
			Log.Information(typeof(StartupHelper).Name, null, "ActivePathSet.UserDataFolderFullPath is \"{0}\"", ActivePathSet.UserDataFolderFullPath);

			return true;
		}

		/// <summary>
		/// Overwrites the settings file with a StartupSettings root carrying the version, and one
		/// StartupPathSet per list entry holding the "WithVariables" forms of both folders. Load
		/// reads the same shape back.
		/// </summary>
		public static void Save()
		{
			using (var writer = XmlWriter.Create(StartupSettingsFilePath, new XmlWriterSettings { Indent = true, }))
			{
				writer.WriteStartDocument(true);
				writer.WriteStartElement("StartupSettings");
				writer.WriteAttributeString("version", ZenlaNia.Environment.InformationalVersion.ToString());
				// List order is kept in the file, and Load later takes the first entry matching an
				// application folder.
				foreach (var startupPathSet in StartupPathSets)
				{
					writer.WriteStartElement("StartupPathSet");
					// ApplicationFolder must come before UserDataFolder, because Load searches
					// forward for them in that order.
					writer.WriteElementString("ApplicationFolder", startupPathSet.ApplicationFolderPathWithVariables);
					writer.WriteElementString("UserDataFolder", startupPathSet.UserDataFolderPathWithVariables);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.Flush();
			}
		}

		#endregion Methods
	}
}
