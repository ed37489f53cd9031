/*
 * Detects whether the user is starting the application for the first time. On a first start it
 * copies data from an older install's documents folder into the new folders, and it also moves
 * account and license values from older registry keys forward. CheckFirstStart drives the file
 * migration: it opens a timestamped log and asks IsVeryFirstStartOfCitavi6, which caches its
 * answer and sets a registry flag. It then searches version 6, 5 and 4 folders in that order,
 * stops at the first one found, fills LastMigrationReport and saves it as JSON.
 * GetVeryFirstStartType later reads that cache, LegacyVersion and the report to pick a welcome
 * screen. TryMigrateCitaviAccount and TryMigrateCitaviLicense run apart from that path and write
 * registry values only where the destination holds none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Net;
using Microsoft.Win32;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// All state is static, so every caller in the process shares one cache, one report, one
	/// LegacyVersion and one log file path.
	/// </summary>
	public static class VeryFirstStartHelper
	{
		/// <summary>
		/// Set only by InitializeFirstStartLog. Until then LogFirstStart drops messages and sends a
		/// telemetry trace instead, so calls made before CheckFirstStart never reach a file.
		/// </summary>
		private static string _logFilePath;
		/// <summary>
		/// Serialises the appends in LogFirstStart so lines from concurrent callers in this process
		/// are written one at a time.
		/// </summary>
		private static readonly object _logLock = new object();
		private static CitaviEngine _engine;
		/// <summary>
		/// On the first read with nothing assigned, it falls back to Program.Engine. A non-null
		/// value, once stored, is kept for later reads.
		/// </summary>
		public static CitaviEngine Engine
		{
			get
			{
				if (_engine is null)
					_engine = Program.Engine;

				return _engine;
			}
			set => _engine = value;
		}
		public static bool HasLegacyProjects
		{
			get
			{
				// The null-conditional and the comparison with true make a missing list count as
				// false; only a non-null list with at least one item gives true.
				return Engine.Settings.General.KnownProjects.LegacyKnownProjects?.Any() == true;
			}
		}

		/// <summary>
		/// Null means not yet decided. Once set, later calls return it without reading the
		/// registry, unless the /firststart flag overrides it or PrepareForDevFirstStart clears it.
		/// </summary>
		private static bool? _isVeryFirstStartOfCitavi6;
		/// <summary>
		/// The checks run in a fixed order: the /firststart flag, the cached answer, the admin
		/// setting, then the registry. A true answer also writes IsInitialized=1, so the next
		/// process run sees false. Inside this process the cache keeps returning true, so
		/// CheckFirstStart and GetVeryFirstStartType agree.
		/// </summary>
		public static bool IsVeryFirstStartOfCitavi6()
		{
			try
			{
				LogFirstStart("IsVeryFirstStartOfCitavi6() called");

				// If /firststart flag is set, always treat as first start (for development)
				if (CommandLineArgs.FirstStart)
				{
					LogFirstStart("  → /firststart flag detected, forcing first start = TRUE");
					_isVeryFirstStartOfCitavi6 = true;
					return true;
				}

				// The cache is read after the flag test, so /firststart wins even when false was
				// cached earlier.
				if (_isVeryFirstStartOfCitavi6 != null)
				{
					LogFirstStart($"  → Using cached value: {_isVeryFirstStartOfCitavi6.Value}");
					return _isVeryFirstStartOfCitavi6.Value;
				}

				// The admin opt-out is cached as false, which makes CheckFirstStart skip migration
				// and GetVeryFirstStartType return SkipWelcomeScreen.
				if (AdminSettings.DisableWelcomeScreen)
				{
					LogFirstStart("  → Welcome screen disabled by admin settings");
					_isVeryFirstStartOfCitavi6 = false;
					return false;
				}

				bool isInitialized;
				// Opened read-only. A missing key comes back as null and is handled as not
				// initialized.
				var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 7");

				if (key is null)
				{
					isInitialized = false;
					LogFirstStart("  → Registry key does not exist (first time)");
				}
				else
				{
					// A missing value falls back to 0, which gives false. A value stored as
					// something other than an int makes the cast throw; the outer catch then
					// returns false without caching.
					isInitialized = (int)key.GetValue("IsInitialized", 0) == 1;
					LogFirstStart($"  → Registry IsInitialized = {isInitialized}");
				}

				if (isInitialized)
				{
					_isVeryFirstStartOfCitavi6 = false;
					LogFirstStart("  → Result: FALSE (not a first start)");
					return false;
				}
				else
				{
					// Write information to registry key
					key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\ZenlaNia Software\Citavi 7");
					// The flag is written before any migration runs, so the next start counts as
					// initialized even if copying below fails partway.
					key.SetValue("IsInitialized", 1, RegistryValueKind.DWord);

					_isVeryFirstStartOfCitavi6 = true;
					LogFirstStart("  → First start detected, setting registry key IsInitialized=1");
					LogFirstStart("  → Result: TRUE (first start)");
					return true;
				}
			}
			catch (Exception ex)
			{
				// A failure returns false but leaves the cache null, so the next call reads the
				// registry again.
				LogFirstStart($"  → ERROR: {ex.Message}");
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				return false;
			}
		}

		/// <summary>
		/// Null until CheckFirstStart reaches a first start and calls ResetReport.
		/// GetVeryFirstStartType tests it for null before trusting LegacyVersion 6.
		/// </summary>
		public static MigrationReport LastMigrationReport { get; private set; }

		/// <summary>
		/// Holds the folder of whichever legacy version was found first, or keeps its previous
		/// value when none was found.
		/// </summary>
		public static string LegacyMyDocumentsPath { get; set; }

		public static bool ShowWelcomeWizard
		{
			get
			{
				// True for any result other than SkipWelcomeScreen. Each read calls
				// GetVeryFirstStartType again, which writes more log lines.
				return GetVeryFirstStartType() is not VeryFirstStartType.SkipWelcomeScreen;
			}
		}

		private static string _startupSettingsFolder;
		public static string StartupSettingsFolder
		{
			get
			{
				if (string.IsNullOrEmpty(_startupSettingsFolder))
				{
					// The default is the roaming application data folder plus the vendor folder,
					// which is where the StartupSettings6/5/4 XML files are looked for. Setting
					// null or empty brings this default back on the next read.
					_startupSettingsFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "ZenlaNia Software");
				}

				return _startupSettingsFolder;
			}
			set => _startupSettingsFolder = value;
		}
		/// <summary>
		/// Any exception ends the migration at that point; it is logged, tracked and not rethrown,
		/// so the report may be partly filled and not saved. A new log file is started on every
		/// call, even when this is not a first start.
		/// </summary>
		public static void CheckFirstStart(CitaviDesktopEngineConfiguration desktopEngineConfiguration)
		{
			try
			{
				InitializeFirstStartLog();
				LogFirstStart("CheckFirstStart() started");
				LogFirstStart($"  Desktop engine UserData path: {desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData)}");

				// On a real first start this call also writes the registry flag, so it must run
				// before anything else that depends on first-start state.
				if (IsVeryFirstStartOfCitavi6() is false)
				{
					LogFirstStart("  Not a first start - exiting CheckFirstStart");
					return;
				}

				LogFirstStart("  First start confirmed - proceeding with migration check");

				// Reset the report for this session
				ResetReport();
				// The new report has empty lists, so the recording helpers below can add to them
				// without null checks.
				LogFirstStart("  Migration report reset");

				// If /firststart flag is set, prepare for a true first start (for development)
				if (CommandLineArgs.FirstStart)
				{
					LogFirstStart("  /firststart flag set - calling PrepareForDevFirstStart()");
					// Deletes old settings files and folders in UserData before the copies below
					// fill it again. It also clears the cache, but the flag still forces the
					// answer to true on later calls.
					PrepareForDevFirstStart(desktopEngineConfiguration);
				}

				var legacyUsed = false;
				// Zero means no legacy folder was found. It stays zero when none of the three
				// versions exists.
				LegacyVersion = 0;

				LogFirstStart("  Searching for legacy Citavi installations...");

				//**************************
				// Citavi 6
				//**************************
				string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Citavi 6");

				// try to read from StartupSettings.xml file
				try
				{
					// The path defaults to the version 6 folder under Documents. The XML lookup
					// below may replace it with the folder stored for the installed program.
					String programPath = RegistryHelper.GetCitavi6ProgramPath();

					if (!String.IsNullOrEmpty(programPath))
					{
						// Keeps only the directory, so the value can match the ApplicationFolder
						// text stored in the XML.
						programPath = Path.GetDirectoryName(programPath);

						string startupSettingsFile = Path.Combine(StartupSettingsFolder, "StartupSettings6.xml");

						if (File.Exists(startupSettingsFile))
						{
							var startupSettings = new System.Xml.XmlDocument();
							startupSettings.Load(startupSettingsFile);

							// Selects the UserDataFolder of the StartupPathSet whose
							// ApplicationFolder equals the program folder. When no entry matches,
							// the result is null and the default path stays.
							var startupSettingsElement = startupSettings.SelectSingleNode(StringUtility.FormatString("StartupSettings/StartupPathSet[ApplicationFolder = \"{0}\"]/UserDataFolder", programPath));

							if (startupSettingsElement is not null)
							{
								var startupPath = startupSettingsElement.InnerText;

								// Only version 6 requires the stored path to contain its own
								// version folder name. The version 5 and 4 lookups accept any
								// folder that exists.
								if (startupPath.Contains("Citavi 6"))
								{
									// Expands tokens such as %USERPROFILE%. If the expanded folder
									// does not exist, the Documents default is kept.
									startupPath = Environment.ExpandEnvironmentVariables(startupPath);

									if (Directory.Exists(startupPath))
										path = startupPath;
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// A failed lookup only costs the custom location; the default path is still
					// tried below.
					Telemetry.TrackException(ex, SeverityLevel.Error);
				}

				// Finding this folder sets legacyUsed, which skips the version 5 and 4 searches.
				if (Directory.Exists(path))
				{
					LogFirstStart($"  ✓ Found Citavi 6 folder: {path}");
					legacyUsed = true;

					LegacyMyDocumentsPath = path;
					// Source and destination paths are recorded only for version 6; for 5 and 4
					// they stay null and are left out of the JSON.
					LastMigrationReport.SourcePath = path;
					LastMigrationReport.DestinationPath = desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData);
					LogFirstStart($"  Migration source: {path}");
					LogFirstStart($"  Migration destination: {LastMigrationReport.DestinationPath}");

					// CitationStyles
					var directoryInfo = new DirectoryInfo(Path.Combine(path, "Custom Citation Styles"));

					if (directoryInfo.Exists)
					{
						LogFirstStart("  Copying Custom Citation Styles...");
						// Creates the target folder before its path is read and handed to the
						// copy.
						desktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);
						var citationStylesFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles));
						// Copies the tree recursively and overwrites files with the same name.
						// Each source path is recorded, and a failure is added to Errors instead
						// of stopping the migration.
						CopyDirectoryAndRecord(directoryInfo, citationStylesFolder, LastMigrationReport.CitationStylesCopied);
						LogFirstStart($"    → Copied {LastMigrationReport.CitationStylesCopied.Count} citation style files");
					}

					// Projects
					directoryInfo = new DirectoryInfo(Path.Combine(path, "Projects"));

					if (directoryInfo.Exists)
					{
						LogFirstStart("  Copying Projects...");
						desktopEngineConfiguration.EnsureFolderExists(CitaviFolder.Projects);
						var projectsFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects));
						CopyDirectoryAndRecord(directoryInfo, projectsFolder, LastMigrationReport.ProjectsCopied);
						// Counts recorded paths that contain "ctv6" anywhere, case-sensitively.
						// For example, Thesis\Thesis.ctv6 and Thesis\Thesis.ctv6.bak count as 2,
						// while notes.txt does not.
						LastMigrationReport.ProjectCount = LastMigrationReport.ProjectsCopied.Where(x => x.Contains("ctv6")).Count();
						LogFirstStart($"    → Copied {LastMigrationReport.ProjectCount} project files");
					}

					// Backups
					directoryInfo = new DirectoryInfo(Path.Combine(path, "Backup"));

					if (directoryInfo.Exists)
					{
						desktopEngineConfiguration.EnsureFolderExists(CitaviFolder.Backup);
						var backupsFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.Backup));
						// Backups are recorded but not logged here; the summary below still
						// reports their count.
						CopyDirectoryAndRecord(directoryInfo, backupsFolder, LastMigrationReport.BackupsCopied);
					}

					// Settings
					directoryInfo = new DirectoryInfo(Path.Combine(path, "Settings"));

					if (directoryInfo.Exists)
					{
						LogFirstStart("  Copying Settings...");
						// Settings files go straight into the UserData root. No EnsureFolderExists
						// call is needed because CopyDirectoryAndRecord creates the destination
						// itself.
						var settingsFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData));

						CopyDirectoryAndRecord(directoryInfo, settingsFolder, LastMigrationReport.SettingsFilesCopied);
						LogFirstStart($"    → Copied {LastMigrationReport.SettingsFilesCopied.Count} settings files");
					}

					// Set after all copies even if some of them logged errors; those failures show
					// up only through HasErrors.
					LegacyVersion = 6;
					LogFirstStart($"  ✓ Citavi 6 migration completed successfully");
					LogFirstStart($"  LegacyVersion set to: {LegacyVersion}");
				}
				else
				{
					LogFirstStart($"  ✗ Citavi 6 folder not found at: {path}");
				}

				//**************************
				// Citavi 5
				//**************************
				if (legacyUsed is false)
				{
					// Searched only when no version 6 folder was found.
					path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Citavi 5");

					// try to read from StartupSettings.xml file
					try
					{
						String programPath = RegistryHelper.GetCitavi5ProgramPath();

						if (!String.IsNullOrEmpty(programPath))
						{
							programPath = Path.GetDirectoryName(programPath);

							string startupSettingsFile = Path.Combine(StartupSettingsFolder, "StartupSettings5.xml");

							if (File.Exists(startupSettingsFile))
							{
								var startupSettings = new System.Xml.XmlDocument();
								startupSettings.Load(startupSettingsFile);

								var startupSettingsElement = startupSettings.SelectSingleNode(StringUtility.FormatString("StartupSettings/StartupPathSet[ApplicationFolder = \"{0}\"]/UserDataFolder", programPath));

								if (startupSettingsElement is not null)
								{
									var startupPath = startupSettingsElement.InnerText;

									startupPath = Environment.ExpandEnvironmentVariables(startupPath);

									if (Directory.Exists(startupPath))
										path = startupPath;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Error);
					}

					if (Directory.Exists(path))
					{
						legacyUsed = true;
						LegacyMyDocumentsPath = path;

						var directoryInfo = new DirectoryInfo(Path.Combine(path, "Custom Citation Styles"));

						if (directoryInfo.Exists)
						{
							desktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);

							var styleFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles));
							// Copies through Path2 and records nothing in the report, so for
							// versions 5 and 4 the style and project counts stay at zero.
							Path2.CopyTo(directoryInfo, styleFolder);
						}

						directoryInfo = new DirectoryInfo(Path.Combine(path, "Settings"));
						if (directoryInfo.Exists)
						{
							var settingsFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData));

							Path2.CopyTo(directoryInfo, settingsFolder);
						}

						// Version 5 later selects the "c5-" prefix when settings files are
						// renamed.
						LegacyVersion = 5;
					}
				}

				//**************************
				// Citavi 4
				//**************************
				if (legacyUsed is false)
				{
					// Searched only when neither version 6 nor version 5 was found.
					path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Citavi 4");

					// try to read from StartupSettings.xml file
					try
					{
						String programPath = RegistryHelper.GetCitavi4ProgramPath();

						if (!String.IsNullOrEmpty(programPath))
						{
							programPath = Path.GetDirectoryName(programPath);

							string startupSettingsFile = Path.Combine(StartupSettingsFolder, "StartupSettings4.xml");

							if (File.Exists(startupSettingsFile))
							{
								var startupSettings = new System.Xml.XmlDocument();
								startupSettings.Load(startupSettingsFile);

								var startupSettingsElement = startupSettings.SelectSingleNode(StringUtility.FormatString("StartupSettings/StartupPathSet[ApplicationFolder = \"{0}\"]/UserDataFolder", programPath));

								if (startupSettingsElement is not null)
								{
									var startupPath = startupSettingsElement.InnerText;

									startupPath = Environment.ExpandEnvironmentVariables(startupPath);

									if (Directory.Exists(startupPath))
										path = startupPath;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Error);
					}

					if (Directory.Exists(path))
					{
						legacyUsed = true;
						LegacyMyDocumentsPath = path;

						var directoryInfo = new DirectoryInfo(Path.Combine(path, "Custom Citation Styles"));

						if (directoryInfo.Exists)
						{
							desktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);

							var styleFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles));
							Path2.CopyTo(directoryInfo, styleFolder);
						}

						directoryInfo = new DirectoryInfo(Path.Combine(path, "Settings"));

						if (directoryInfo.Exists)
						{
							var settingsFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData));

							Path2.CopyTo(directoryInfo, settingsFolder);
						}

						LegacyVersion = 4;
					}
				}

				// Renames the copied .cus settings files in UserData to .convert names, so the new
				// version can tell they came from an older one.
				if (legacyUsed is true)
				{
					var userDataFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData));

					var userDataFolderPath = userDataFolder.FullName;

					// Only version 5 gets a prefix. Version 5 turns UISettings.cus into
					// c5-UISettings.convert; versions 6 and 4 turn it into UISettings.convert.
					var prefix = LegacyVersion == 5
						? "c5-"
						: string.Empty;

					// Create the UserData folder if it doesn't exist to prevent DirectoryNotFoundException
					if (!Directory.Exists(userDataFolderPath))
					{
						// The .cus files are looked up and moved in this folder, so it has to
						// exist first.
						Directory.CreateDirectory(userDataFolderPath);
					}

					var uiSettingsFile = Path.Combine(userDataFolderPath, "UISettings.cus");
					var formSettingsFile = Path.Combine(userDataFolderPath, "FormSettings.cus");
					var engineSettingsFile = Path.Combine(userDataFolderPath, "EngineSettings.cus");
					var wordAddInSettingsFile = Path.Combine(userDataFolderPath, "WordAddInSettings.cus");
					var citaviUserSettingsFile = Path.Combine(userDataFolderPath, "CitaviUserSettings.cus");

					// clear previous converts
					File.Delete(Path.Combine(userDataFolderPath, prefix + "UISettings.convert"));
					// Old targets are removed first because File.Move throws when the target
					// exists. File.Delete does nothing for a missing file.
					File.Delete(Path.Combine(userDataFolderPath, prefix + "FormSettings.convert"));
					File.Delete(Path.Combine(userDataFolderPath, prefix + "EngineSettings.convert"));
					// With an empty prefix the target name equals the source name, so deleting it
					// would remove the file that is about to be moved.
					if (prefix.Length > 0)
						File.Delete(Path.Combine(userDataFolderPath, prefix + "WordAddInSettings.cus"));
					// CitaviUserSettings never gets a prefix, in either the delete or the move.
					File.Delete(Path.Combine(userDataFolderPath, "CitaviUserSettings.convert"));

					// Ensure settings are in a .convert file so they are recognized as copied from an older version
					if (File.Exists(uiSettingsFile))
					{
						// A settings file missing from the copied set is skipped without error.
						File.Move(uiSettingsFile, Path.Combine(userDataFolderPath, prefix + "UISettings.convert"));
					}

					if (File.Exists(formSettingsFile))
					{
						File.Move(formSettingsFile, Path.Combine(userDataFolderPath, prefix + "FormSettings.convert"));
					}

					if (File.Exists(engineSettingsFile))
					{
						File.Move(engineSettingsFile, Path.Combine(userDataFolderPath, prefix + "EngineSettings.convert"));
					}

					if (File.Exists(citaviUserSettingsFile))
					{
						File.Move(citaviUserSettingsFile, Path.Combine(userDataFolderPath, "CitaviUserSettings.convert"));
					}

					if (File.Exists(wordAddInSettingsFile))
					{
						File.Move(wordAddInSettingsFile, Path.Combine(userDataFolderPath, prefix + "WordAddInSettings.cus"));
					}

					// Track that settings were copied
					RecordSettingIfExists(Path.Combine(userDataFolderPath, prefix + "UISettings.convert"), "UISettings.convert");
					// The logical name has no prefix, but the path keeps it; for example
					// "UISettings.convert: ...\c5-UISettings.convert". These entries go into the
					// same list as the files copied earlier.
					RecordSettingIfExists(Path.Combine(userDataFolderPath, prefix + "FormSettings.convert"), "FormSettings.convert");
					RecordSettingIfExists(Path.Combine(userDataFolderPath, prefix + "EngineSettings.convert"), "EngineSettings.convert");
					RecordSettingIfExists(Path.Combine(userDataFolderPath, prefix + "WordAddInSettings.cus"), "WordAddInSettings.cus");
					RecordSettingIfExists(Path.Combine(userDataFolderPath, "CitaviUserSettings.convert"), "CitaviUserSettings.convert");

					// The report's version is set only when some legacy folder was found;
					// otherwise it keeps its default.
					LastMigrationReport.LegacyVersion = LegacyVersion;
				}

				// Final state snapshots
				LastMigrationReport.HasErrors = (LastMigrationReport.Errors?.Count ?? 0) > 0;

				// The report is non-null here because ResetReport ran, and HasErrors was already
				// derived from the Errors count.
				LogFirstStart("");
				LogFirstStart("=== MIGRATION SUMMARY ===");
				LogFirstStart($"  LegacyVersion: {LegacyVersion}");
				LogFirstStart($"  Source: {LastMigrationReport.SourcePath}");
				LogFirstStart($"  Destination: {LastMigrationReport.DestinationPath}");
				LogFirstStart($"  Projects: {LastMigrationReport.ProjectCount}");
				LogFirstStart($"  Citation Styles: {LastMigrationReport.CitationStylesCopied?.Count ?? 0}");
				LogFirstStart($"  Settings Files: {LastMigrationReport.SettingsFilesCopied?.Count ?? 0}");
				LogFirstStart($"  Backups: {LastMigrationReport.BackupsCopied?.Count ?? 0}");
				LogFirstStart($"  Errors: {LastMigrationReport.Errors?.Count ?? 0}");
				LogFirstStart($"  HasErrors: {LastMigrationReport.HasErrors}");
				LogFirstStart("=========================");
				LogFirstStart("");

				// Writes a timestamped copy and overwrites migration-report-latest.json; any
				// failure is only tracked.
				SaveLastMigrationReport(desktopEngineConfiguration);
				// This line shows the fixed latest-report path, not the timestamped file name.
				LogFirstStart($"  Migration report saved to: {Path.Combine(desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData), "migration-report-latest.json")}");

				LogFirstStart("CheckFirstStart() completed");
				LogFirstStart($"Log file location: {FirstStartLogPath}");
			}
			catch (Exception ex)
			{
				LogFirstStart($"FATAL ERROR in CheckFirstStart: {ex.Message}");
				LogFirstStart($"Stack trace: {ex.StackTrace}");
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
		}
		/// <summary>
		/// Null until InitializeFirstStartLog has run.
		/// </summary>
		public static string FirstStartLogPath => _logFilePath;

		/// <summary>
		/// Holds 0, 4, 5 or 6 after CheckFirstStart. GetVeryFirstStartType treats only 6 as a
		/// completed migration.
		/// </summary>
		public static int LegacyVersion = 0;

		/// <summary>
		/// Traced outcomes: not a first start gives SkipWelcomeScreen. Version 6 with a report
		/// gives MigrationComplete. Versions 5 and 4 fall through to the account checks: account
		/// enabled and network up gives AccountAllowed; enabled with no network gives
		/// AccountAllowedButNotAvailable; disabled with legacy projects gives AccountNotAllowed;
		/// anything else gives SkipWelcomeScreen.
		/// </summary>
		public static VeryFirstStartType GetVeryFirstStartType()
		{
			LogFirstStart("");
			LogFirstStart("GetVeryFirstStartType() called");
			LogFirstStart($"  LegacyVersion: {LegacyVersion}");
			LogFirstStart($"  LastMigrationReport != null: {LastMigrationReport != null}");

			// Normally answered from the cache filled by CheckFirstStart. If this runs first
			// instead, it is this call that writes the registry flag.
			if (IsVeryFirstStartOfCitavi6() is false)
			{
				LogFirstStart("  → Not a first start, returning: SkipWelcomeScreen");
				return VeryFirstStartType.SkipWelcomeScreen;
			}

			// Requires the report as well, because LegacyVersion is a public field that can be set
			// without a migration having run.
			if (LegacyVersion == 6 && LastMigrationReport != null)
			{
				LogFirstStart("  → Citavi 6 migration detected!");
				LogFirstStart("  → RETURNING: MigrationComplete");
				return VeryFirstStartType.MigrationComplete;
			}

			if (AdminSettings.DisableCitaviAccount is false && NetworkInformation.IsNetworkAvailable)
			{
				LogFirstStart("  → Account allowed, returning: AccountAllowed");
				return VeryFirstStartType.AccountAllowed;
			}

			// Network availability is read a second time here, so its value can differ from the
			// read in the check above.
			if (AdminSettings.DisableCitaviAccount is false && NetworkInformation.IsNetworkAvailable is false)
			{
				LogFirstStart("  → No network, returning: AccountAllowedButNotAvailable");
				return VeryFirstStartType.AccountAllowedButNotAvailable;
			}

			if (AdminSettings.DisableCitaviAccount is true && HasLegacyProjects is true)
			{
				LogFirstStart("  → Account disabled with legacy projects, returning: AccountNotAllowed");
				return VeryFirstStartType.AccountNotAllowed;
			}

			LogFirstStart("  → No special conditions, returning: SkipWelcomeScreen");
			return VeryFirstStartType.SkipWelcomeScreen;
		}

		/// <summary>
		/// Resets first-start state: it removes the registry flag, clears the cache, then deletes
		/// settings files and three subfolders under UserData. If UserData does not exist, it stops
		/// after the registry step.
		/// </summary>
		public static void PrepareForDevFirstStart(CitaviDesktopEngineConfiguration desktopEngineConfiguration)
		{
			// Reset the registry key to mark this as a first start again
			try
			{
				// Opened writable so the value can be deleted. A missing key skips the reset
				// without error.
				var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 7", true);

				if (key is not null)
				{
					// Passing false means a missing value does not throw.
					key.DeleteValue("IsInitialized", false);
					key.Close();
					// The cache is cleared only when the key existed.
					_isVeryFirstStartOfCitavi6 = null;
					Telemetry.TrackTrace("PrepareForDevFirstStart: Registry key 'IsInitialized' reset", SeverityLevel.Information);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Independent, ("Description", "Failed to reset IsInitialized registry key"));
			}

			// Clean up settings folders to simulate a fresh first start

			var userDataFolder = new DirectoryInfo(desktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData));
			var userDataFolderPath = userDataFolder.FullName;
			// The prefix depends on whether the UserData path contains the version 7 folder name:
			// "c6-" if it does, otherwise "c5-".
			var prefix = userDataFolderPath.ToString().Contains("Citavi 7")
						? "c6-"
						: "c5-";

			if (!Directory.Exists(userDataFolderPath))
				return;

			// Files to delete with existing prefixes
			File.Delete(Path.Combine(userDataFolderPath, prefix + "UISettings.convert"));
			// These deletes and the folder deletions below are not inside a try. An exception here
			// propagates to CheckFirstStart's catch, which ends that run.
			File.Delete(Path.Combine(userDataFolderPath, prefix + "FormSettings.convert"));
			File.Delete(Path.Combine(userDataFolderPath, prefix + "EngineSettings.convert"));
			File.Delete(Path.Combine(userDataFolderPath, prefix + "WordAddInSettings.convert"));

			File.Delete(Path.Combine(userDataFolderPath, "CitaviUserSettings.convert"));

			// Removes the unprefixed settings files as well, so nothing copied earlier is left
			// behind.
			File.Delete(Path.Combine(userDataFolderPath, "UISettings.cus"));
			File.Delete(Path.Combine(userDataFolderPath, "FormSettings.cus"));
			File.Delete(Path.Combine(userDataFolderPath, "EngineSettings.cus"));
			File.Delete(Path.Combine(userDataFolderPath, "WordAddInSettings.cus"));

			// Directories to delete
			if (Directory.Exists(Path.Combine(userDataFolderPath, "CitationStyles")))
				Directory.Delete(Path.Combine(userDataFolderPath, "CitationStyles"), true);

			// The folders are deleted recursively with their contents.
			if (Directory.Exists(Path.Combine(userDataFolderPath, "Mappings")))
				Directory.Delete(Path.Combine(userDataFolderPath, "Mappings"), true);

			if (Directory.Exists(Path.Combine(userDataFolderPath, "ProofingTools")))
				Directory.Delete(Path.Combine(userDataFolderPath, "ProofingTools"), true);
		}

		/// <summary>
		/// Tries to complete the migration of the Account information from older versions to the currently running version
		/// </summary>
		/// <param name="cfg">The configuration of the current app</param>
		public static void TryMigrateCitaviAccount(CitaviDesktopEngineConfiguration cfg)
		{
			// Destinations are the current major's Account key and the legacy root, plus the
			// highest installed major's key when the current one is unknown. For example, with
			// current major 7 the destinations are the 7 key and the root, and the sources are the
			// 7 key down to the 2 key, then the root.
			if (AdminSettings.DisableCitaviAccount)
			{
				Telemetry.TrackTrace("Citavi Account is disabled ", SeverityLevel.Warning);
				return;
			}

			// DetectCurrentCitaviMajor already falls back to the registry, so this is null only
			// when no versioned key is found.
			var currentMajor = DetectCurrentCitaviMajor(cfg);

			var destSubKeys = new List<string>();
			if (currentMajor.HasValue)
				destSubKeys.Add($@"SOFTWARE\ZenlaNia Software\Citavi {currentMajor.Value}\Account");
			destSubKeys.Add(@"SOFTWARE\ZenlaNia Software\Account"); // legacy v1 root

			if (!currentMajor.HasValue)
			{
				var highest = DetectHighestInstalledCitaviMajor();
				if (highest.HasValue)
					destSubKeys.Add($@"SOFTWARE\ZenlaNia Software\Citavi {highest.Value}\Account");
			}

			// Candidates to read from, highest -> lower, then legacy root
			var int_highest = DetectHighestInstalledCitaviMajor() ?? 20;
			var lowerSourcesList = new List<string>();
			for (var major = int_highest; major >= 2; major--)
				lowerSourcesList.Add($@"SOFTWARE\ZenlaNia Software\Citavi {major}\Account");
			lowerSourcesList.Add(@"SOFTWARE\ZenlaNia Software\Account"); // legacy v1 root

			var valueNames = new[] { "AccessToken", "RefreshToken", "DataCenter" };

			try
			{
				// Each registry view is searched and written on its own. A source found in one
				// view is copied only into that same view.
				foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
				{
					using var hkcu = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view);

					// find first source that has any of the three values
					var srcValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
					string srcUsed = null;

					foreach (var srcPath in lowerSourcesList)
					{
						using var srcKey = hkcu.OpenSubKey(srcPath, writable: false);
						if (srcKey == null)
						{
							// Each missing source adds a line to CitaviMigration.log, so the
							// 20-down-to-2 fallback can write about 20 lines per view.
							LogSafe($"Source not found: HKCU:{view}\\{srcPath}");
							continue;
						}

						foreach (var vname in valueNames)
						{
							var v = srcKey.GetValue(vname);
							if (v != null) srcValues[vname] = v;
						}

						if (srcValues.Count > 0)
						{
							srcUsed = srcPath;
							break;
						}
					}

					// No source in this view means there is nothing to write; the next view is
					// tried.
					if (srcValues.Count == 0)
					{
						continue;
					}

					// write to all desired destinations (newer major first, then legacy root)
					foreach (var dstPath in destSubKeys.Distinct(StringComparer.OrdinalIgnoreCase))
					{
						using var dstKey = hkcu.CreateSubKey(dstPath, writable: true);
						if (dstKey is null)
						{
							LogSafe($"Cannot create HKCU:{view}\\{dstPath}");
							continue;
						}

						// Only write values that don't already exist (don't overwrite)
						var alreadyHasValue = (dstKey.GetValue("AccessToken") != null || dstKey.GetValue("RefreshToken") != null);

						if (alreadyHasValue)
						{
							LogSafe($"Destination already has token(s): HKCU:{view}\\{dstPath} (left intact)");
							continue;
						}

						foreach (var kv in srcValues)
						{
							// Every value is stored as a string, whatever kind it had in the
							// source key.
							dstKey.SetValue(kv.Key, kv.Value, RegistryValueKind.String);
							LogSafe($"Copied {kv.Key} from HKCU:{view}\\{srcUsed} -> HKCU:{view}\\{dstPath}");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception stops both views; values already written stay in place.
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Tries to complete the migration of the license information from older versions to the currently running version
		/// </summary>
		/// <param name="cfg">The configuration of the current app</param>
		public static void TryMigrateCitaviLicense(CitaviDesktopEngineConfiguration cfg)
		{
			// Works like TryMigrateCitaviAccount, but on License keys and with five value names.
			// The highest installed major is read once and used both as the extra destination and
			// as the start of the source scan.
			if (AdminSettings.DisableCitaviAccount)
			{
				Telemetry.TrackTrace("Citavi Account is disabled when trying to migrate the user info", SeverityLevel.Warning);
				return;
			}

			var currentMajor = DetectCurrentCitaviMajor(cfg);

			// ---- destinations (highest -> lower, then legacy root last)
			var destSubKeys = new List<string>();
			if (currentMajor.HasValue)
				destSubKeys.Add($@"SOFTWARE\ZenlaNia Software\Citavi {currentMajor.Value}\License");
			destSubKeys.Add(@"SOFTWARE\ZenlaNia Software\License"); // legacy root

			// ensure current install exists as a destination
			var highest = DetectHighestInstalledCitaviMajor();
			// Added only when the current major is unknown, so the License key of the highest
			// installed version still gets a copy.
			if (!currentMajor.HasValue && highest.HasValue)
				destSubKeys.Add($@"SOFTWARE\ZenlaNia Software\Citavi {highest.Value}\License");

			// ---- sources (highest -> lower)
			var lowerSourcesList = new List<string>();
			// Example: with highest 6 the sources are the 6 key down to the 2 key, then the legacy
			// root.
			var int_highest = highest ?? 20;
			for (var major = int_highest; major >= 2; major--)
				lowerSourcesList.Add($@"SOFTWARE\ZenlaNia Software\Citavi {major}\License");
			lowerSourcesList.Add(@"SOFTWARE\ZenlaNia Software\License"); // legacy root

			var valueNames = new[]
			{
				"OfflineExpiryDate",
				"OfflineExpiryDateOrigin",
				"OfflineExpiryDateSignature",
				"OfflineLicenseKey",
				"SubscriptionId"
			};

			try
			{
				foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
				{
					using var hkcu = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view);

					// find first source that has any of the license values
					var srcValues = new Dictionary<string, object>();
					string srcUsed = null;

					foreach (var srcPath in lowerSourcesList)
					{
						using var srcKey = hkcu.OpenSubKey(srcPath, writable: false);
						if (srcKey == null)
						{
							LogSafe($"License source not found: HKCU:{view}\\{srcPath}");
							continue;
						}

						foreach (var name in valueNames)
						{
							var v = srcKey.GetValue(name);
							if (v != null) srcValues[name] = v;
						}

						if (srcValues.Count > 0)
						{
							srcUsed = srcPath;
							break;
						}
					}

					if (srcValues.Count == 0)
					{
						continue;
					}

					// write only missing values to each destination (don't overwrite existing ones)
					foreach (var dstPath in destSubKeys.Distinct())
					{
						using var dstKey = hkcu.CreateSubKey(dstPath, writable: true);

						if (dstKey is null)
						{
							LogSafe($"Cannot create license key: HKCU:{view}\\{dstPath}");
							continue;
						}

						// The signature, the expiry date or the key blocks writing. A destination
						// holding only SubscriptionId or OfflineExpiryDateOrigin is treated as
						// empty and gets every source value.
						var alreadyHasLicense = (dstKey.GetValue("OfflineExpiryDateSignature") != null || dstKey.GetValue("OfflineExpiryDate") != null || dstKey.GetValue("OfflineLicenseKey") != null);

						if (alreadyHasLicense)
						{
							LogSafe($"Destination license already present: HKCU:{view}\\{dstPath} (left intact)");
							continue;
						}

						foreach (var kv in srcValues)
						{
							dstKey.SetValue(kv.Key, kv.Value, RegistryValueKind.String);
							LogSafe($"Copied {kv.Key} to HKCU:{view}\\{dstPath} (from {srcUsed})");
						}
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Tries to detect the current major of the citavi application
		/// </summary>
		/// <param name="cfg">The instance of the current configuration</param>
		/// <returns></returns>
		public static int? DetectCurrentCitaviMajor(CitaviDesktopEngineConfiguration cfg)
		{
			try
			{
				// Try from the active paths
				var paths = new[]
				{
					cfg?.GetFolderPath(CitaviFolder.UserData),
					cfg?.GetFolderPath(CitaviFolder.UserData),
					cfg?.GetFolderPath(CitaviFolder.Projects)
				};

				foreach (var p in paths)
				{
					// A null cfg makes every entry null, so this step is skipped and the base
					// directory is tried next.
					if (string.IsNullOrEmpty(p)) continue;
					var m = Regex.Match(p, @"Citavi\s+(\d+)", RegexOptions.IgnoreCase);
					// A zero version, or digits too large for an int, fails this test and the next
					// source is tried.
					if (m.Success && int.TryParse(m.Groups[1].Value, out var v) && v > 0)
						return v;
				}
			}
			catch { Telemetry.TrackTrace("issues parsing the citavi information, ignoring this process", SeverityLevel.Warning); }

			try
			{
				// Try from the current process base directory
				var baseDir = AppDomain.CurrentDomain.BaseDirectory;
				var m2 = Regex.Match(baseDir ?? "", @"Citavi\s+(\d+)", RegexOptions.IgnoreCase);
				if (m2.Success && int.TryParse(m2.Groups[1].Value, out var v2) && v2 > 0)
					return v2;

				// Fallback: product name of the running module
				var fvi = FileVersionInfo.GetVersionInfo(Process.GetCurrentProcess().MainModule.FileName);
				// A missing product name becomes an empty string, which cannot match.
				var prod = fvi?.ProductName;
				var m3 = Regex.Match(prod ?? "", @"Citavi\s+(\d+)", RegexOptions.IgnoreCase);
				if (m3.Success && int.TryParse(m3.Groups[1].Value, out var v3) && v3 > 0)
					return v3;
			}
			catch { Telemetry.TrackTrace("Trying to parse from the running process base directory or module info, ignoring the process", SeverityLevel.Warning); }

			// Last resort: look at what's already present in the registry
			return DetectHighestInstalledCitaviMajor();
		}

		/// <summary>
		/// Tries to detect the highest installed version of Citavi on the system
		/// </summary>
		/// <returns></returns>
		public static int? DetectHighestInstalledCitaviMajor()
		{
			try
			{
				int? highest = null;

				foreach (var hive in new[] { RegistryHive.CurrentUser, RegistryHive.LocalMachine })
				{
					foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
					{
						using var baseKey = RegistryKey.OpenBaseKey(hive, view);
						using var sa = baseKey.OpenSubKey(@"SOFTWARE\ZenlaNia Software");
						// A hive or view without the vendor key is skipped.
						if (sa == null) continue;

						foreach (var name in sa.GetSubKeyNames())
						{
							var m = Regex.Match(name, @"^Citavi\s+(\d+)$", RegexOptions.IgnoreCase);
							if (!m.Success) continue;
							// Digits that do not fit in an int are skipped.
							if (!int.TryParse(m.Groups[1].Value, out var v)) continue;
							if (highest is null || v > highest) highest = v;
						}
					}
				}

				// An exception anywhere in the scan throws away any maximum found so far and
				// returns null.
				return highest;
			}
			catch
			{ Telemetry.TrackTrace("No information available for any citavi installation", SeverityLevel.Warning); }

			return null;
		}

		/// <summary>
		/// Appends " | "-separated fragments to AccountStatus, so a null status followed by a
		/// signed-in account becomes " | SignedIn". When the report is null, the
		/// NullReferenceException is caught and only tracked.
		/// </summary>
		private static void UpdateReportWithCurrentAccountState()
		{
			// Uses reflection so it doesn't break if your AccountState is defined differently.
			try
			{
				var general = Engine?.Settings?.General;
				if (general is null)
				{
					LastMigrationReport.AccountStatus += " | Engine settings not available.";
					return;
				}

				// Only a public instance property named CitaviAccount is used; if it is missing,
				// the path below for an absent account applies.
				var prop = general.GetType().GetProperty("CitaviAccount", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
				var acc = prop?.GetValue(general);
				if (acc is null)
				{
					LastMigrationReport.AccountStatus += " | Account object not present.";
					return;
				}

				var emailProp = acc.GetType().GetProperty("Email");
				var isSignedInProp = acc.GetType().GetProperty("IsSignedIn");

				LastMigrationReport.AccountEmail = emailProp?.GetValue(acc) as string;
				// A missing IsSignedIn property, or one that is not a bool, counts as signed out.
				var signedIn = (isSignedInProp?.GetValue(acc) is bool b && b);

				LastMigrationReport.AccountStatus += signedIn ? " | SignedIn" : " | AvailableButSignedOut";
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Information);
			}
		}


		/// <summary>
		/// Writes to CitaviMigration.log, used by the registry migrations. The folder is the
		/// UserSettings folder, found through reflection on Engine.Configuration, or
		/// AppData\ZenlaNia Software\Citavi if that is not available. It never throws.
		/// </summary>
		private static void LogSafe(string message)
		{
			try
			{
				// Prefer UserSettings folder so the file sits next to other settings
				string folder = null;

				try
				{
					// reflection choose UserSettings via engine configuration
					var configProp = (Engine as object)?.GetType().GetProperty("Configuration");
					var cfg = configProp?.GetValue(Engine);
					if (cfg != null)
					{
						var getPath = cfg.GetType().GetMethod("GetFolderPath");
						if (getPath != null)
						{
							// Looks up the enum member "UserSettings" on the first parameter's
							// type. If it is missing, Enum.Parse throws and the catch falls back
							// to AppData.
							var enumParam = getPath.GetParameters()[0].ParameterType;
							var usEnum = Enum.Parse(enumParam, "UserSettings");
							folder = getPath.Invoke(cfg, new object[] { usEnum }) as string;
						}
					}
				}
				catch { /* ignore, fallback below */ }

				if (string.IsNullOrEmpty(folder))
				{
					folder = Path.Combine(
						System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
						"ZenlaNia Software", "Citavi"
					);
				}

				// Does nothing when the folder already exists.
				Directory.CreateDirectory(folder);
				var file = Path.Combine(folder, "CitaviMigration.log");
				// Uses local time with the date, unlike LogFirstStart, which writes time of day
				// only.
				var line = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}";
				File.AppendAllText(file, line + System.Environment.NewLine);

				// Also forward to telemetry
				try { Telemetry.TrackTrace(message, SeverityLevel.Verbose); } catch { }
			}
			catch { Telemetry.TrackTrace(message, SeverityLevel.Verbose); }
		}

		/// <summary>
		/// Every list starts empty and non-null, so the recording helpers and the summary counts
		/// never meet null lists after a reset.
		/// </summary>
		private static void ResetReport() => LastMigrationReport = new MigrationReport
		{
			ProjectsCopied = new List<string>(),
			CitationStylesCopied = new List<string>(),
			SettingsFilesCopied = new List<string>(),
			BackupsCopied = new List<string>(),
			Errors = new List<string>()
		};

		/// <summary>
		/// Does nothing without a report. A missing UserData folder or a write failure is tracked
		/// and not rethrown.
		/// </summary>
		private static void SaveLastMigrationReport(CitaviDesktopEngineConfiguration cfg)
		{
			try
			{
				if (LastMigrationReport is null)
					return;

				var folder = new DirectoryInfo(cfg.GetFolderPath(CitaviFolder.UserData));
				// The file name has one-second resolution, so two saves in the same second write
				// to the same file.
				var fileName = $"migration-report-{DateTime.Now:yyyyMMdd-HHmmss}.json";
				var filePath = Path.Combine(folder.FullName, fileName);

				// Null properties are left out, so version 5 and 4 reports have no source or
				// destination path fields.
				var json = JsonSerializer.Serialize(LastMigrationReport, new JsonSerializerOptions
				{
					WriteIndented = true,
					DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
				});

				File.WriteAllText(filePath, json);

				var latest = Path.Combine(folder.FullName, "migration-report-latest.json");
				File.WriteAllText(latest, json);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Recursively copies a directory tree and records all copied file paths.
		/// </summary>
		private static void CopyDirectoryAndRecord(DirectoryInfo source, DirectoryInfo dest, List<string> collector)
		{
			try
			{
				// Does nothing when the folder exists; otherwise creates it with any missing
				// parents.
				dest.Create();

				// files
				foreach (var file in source.EnumerateFiles("*", SearchOption.TopDirectoryOnly))
				{
					var destFile = Path.Combine(dest.FullName, file.Name);
					file.CopyTo(destFile, overwrite: true);
					collector?.Add(file.FullName);
				}

				// subfolders
				foreach (var subDir in source.EnumerateDirectories())
				{
					var destSubDir = new DirectoryInfo(Path.Combine(dest.FullName, subDir.Name));
					CopyDirectoryAndRecord(subDir, destSubDir, collector);
				}
			}
			catch (Exception ex)
			{
				// The error entry names both folders, so a failure in a deep subfolder can still
				// be traced.
				LastMigrationReport?.Errors?.Add($"{source.FullName} -> {dest.FullName}: {ex.Message}");
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Records the presence of a settings file.
		/// </summary>
		private static void RecordSettingIfExists(string path, string logicalName)
		{
			try
			{
				if (File.Exists(path))
				{
					LastMigrationReport?.SettingsFilesCopied?.Add($"{logicalName}: {path}");
				}
			}
			catch (Exception ex)
			{
				LastMigrationReport?.Errors?.Add($"{logicalName}: {ex.Message}");
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
		}
		/// <summary>
		/// Initializes a dedicated log file for first start diagnostics
		/// </summary>
		private static void InitializeFirstStartLog()
		{
			try
			{
				var logFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "ZenlaNia Software", "Citavi 7", "Logs");
				Directory.CreateDirectory(logFolder);

				// Same-second calls produce the same name, so the second log appends to the first.
				_logFilePath = Path.Combine(logFolder, $"FirstStart-{DateTime.Now:yyyyMMdd-HHmmss}.log");

				LogFirstStart("=" + new string('=', 79));
				LogFirstStart($"Citavi First Start Log - {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
				LogFirstStart("=" + new string('=', 79));
				LogFirstStart($"Command Line Args: {string.Join(" ", System.Environment.GetCommandLineArgs())}");
				LogFirstStart($"FirstStart Flag: {CommandLineArgs.FirstStart}");
				LogFirstStart($"User: {System.Environment.UserName}");
				LogFirstStart($"Machine: {System.Environment.MachineName}");
				LogFirstStart("=" + new string('=', 79));
				LogFirstStart("");
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Independent, ("Description", "Failed to initialize FirstStart log file"));
			}
		}

		/// <summary>
		/// Writes a message to the FirstStart log file
		/// </summary>
		private static void LogFirstStart(string message)
		{
			try
			{
				if (string.IsNullOrEmpty(_logFilePath))
				{
					Telemetry.TrackTrace("Null log path", SeverityLevel.Warning);
					return;
				}

				lock (_logLock)
				{
					// Time of day with milliseconds; the date appears only in the log's header and
					// file name.
					var timestamp = DateTime.Now.ToString("HH:mm:ss.fff");
					var logEntry = $"[{timestamp}] {message}";
					File.AppendAllText(_logFilePath, logEntry + System.Environment.NewLine);
				}

				if (CommandLineArgs.Log)
				{
					Telemetry.TrackTrace($"FirstStart: {message}", SeverityLevel.Information);
				}
			}
			catch
			{
				Telemetry.TrackTrace($"Null log information: {message}", SeverityLevel.Warning);
			}
		}
	}
}
