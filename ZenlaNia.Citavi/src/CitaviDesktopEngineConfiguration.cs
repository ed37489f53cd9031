/*
 * Works out where a desktop engine keeps its startup settings, its user data and its related
 * folders, and records whether the user data folder can be used. Each constructor checks its
 * arguments and then calls Initialize. Initialize finds the startup settings file, reads its list
 * of path sets and picks the set whose application folder is the folder of the executing assembly.
 * If no set fits, it builds a new one, applies any overriding user data folder and then creates or
 * checks that folder. The chosen set in _activePathSet is shared state that UserDataFolder,
 * GetFolderPath and Save read. Save writes every path set back to the startup settings file, and
 * UserDataFolder can be reassigned only while Engine is still null.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Configures and initializes the Citavi Engine for desktop applications.
    /// </summary>
    public class CitaviDesktopEngineConfiguration
    {
        #region Fields

        /// <summary>
        /// Static, so every instance shares it. ProjectCacheFolder fills it on first access.
        /// </summary>
        private static string _projectCacheFolder;
        /// <summary>
        /// The path set matching the executing assembly folder. Initialize leaves it non-null on
        /// every path that returns normally, and the UserDataFolder getter dereferences it without
        /// a check.
        /// </summary>
        internal StartupPathSet _activePathSet;
        /// <summary>
        /// Every path set read from the startup settings file, plus any set added during
        /// initialization or by AddOrUpdatePathSet. Save writes them in list order.
        /// </summary>
        private List<StartupPathSet> _startupPathSets;
        /// <summary>
        /// The user data folder given to a constructor or to the UserDataFolder setter, or read
        /// from the initial settings file. When it is non-empty, it takes precedence over the
        /// folder stored in the matching path set.
        /// </summary>
        private string _overridingUserDataFolderPath;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Project Cache Folder Path.
        /// </summary>
        /// <value>The Path to the Proejct Cache Folder</value>
        internal static string ProjectCacheFolder
        {
            get
            {
                // A null or empty cache is computed from LocalApplicationData plus fixed vendor
                // subfolders. The result is the ProjectCache child of the same folder that
                // SettingsCacheFolderPath returns for non-user-data caching.
                if (string.IsNullOrEmpty(_projectCacheFolder))
                {
                    _projectCacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZenlaNia Software", "Citavi 7", "ProjectCache");
                }
                return _projectCacheFolder;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CitaviEngine"/> associated with the current <see cref="CitaviDesktopEngineConfiguration"/>.
        /// </summary>
        /// <value>The <see cref="CitaviEngine"/> associated with the current <see cref="CitaviDesktopEngineConfiguration"/>.</value>
        public CitaviEngine Engine { get; internal set; }

        /// <summary>
        /// Set only by the constructors. WordAddIn skips the upgrade first-start check in
        /// Initialize and gets a temporary default user data parent in
        /// CreateFirstStartConfiguration.
        /// </summary>
        internal CitaviEngineType EngineType { get; private set; }

        /// <summary>
        /// Gets a message describing the details of an exception that occurred while loading the settings.
        /// </summary>
        /// <value>A message describing the details of an exception that occurred while loading the settings.</value>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Gets the folder path of the currently executing assembly.
        /// </summary>
        /// <value>The folder path of the currently executing assembly.</value>
        public string ExecutingAssemblyFolder { get; private set; }

        /// <summary>
        /// Stays null unless the path handed to the two-argument constructor named an existing
        /// file. Initialize reads a UserDataPath element from it only when it is set.
        /// </summary>
        internal string InitialSettingsPath { get; private set; }

        /// <summary>
        /// Determines whether the startup settings file is damaged.
        /// </summary>
        /// <value><c>true</c> if IsDamagedStartupSettingsFile; otherwise, <c>false</c>.</value>
        public bool IsDamagedStartupSettingsFile { get; private set; }

        /// <summary>
        /// Determines whether this application is started for the first time.
        /// </summary>
        /// <value><c>true</c> if this is the first start; otherwise, <c>false</c>.</value>
        public bool IsFirstStart { get; private set; }

        /// <summary>
        /// Determines the new user data folder that will be used if Citavi is defaulting to the previous user data folder.
        /// </summary>
        /// <value>The new user data folder for next default initialization.</value>
        public string NewUserDataFolderForNextDefaultInitialization { get; set; }

        /// <summary>
        /// Gets the settings cache folder path.
        /// </summary>
        /// <value>The settings cache folder path.</value>
        public string SettingsCacheFolderPath
        {
            get
            {
                SettingsCacheFolder cacheFolder;

                // The admin value wins when it is non-empty and parses as a SettingsCacheFolder.
                // Otherwise the value comes from the engine's general settings, so in that case
                // Engine must already be assigned or the read fails.
                if (string.IsNullOrEmpty(AdminSettings.SettingsCacheFolder) || StringUtility.TryParseEnum(AdminSettings.SettingsCacheFolder, out cacheFolder) == false)
                {
                    cacheFolder = Engine.Settings.General.SettingsCacheFolder;
                }

                // Only CitaviUserData ties the cache to UserDataFolder. Every other value puts it
                // in the shared LocalApplicationData folder, the same parent that holds
                // ProjectCacheFolder.
                if (cacheFolder != SettingsCacheFolder.CitaviUserData)
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZenlaNia Software", "Citavi 7");
                }

                return UserDataFolder;
            }
        }

        /// <summary>
        /// Gets the startup settings file path.
        /// </summary>
        /// <value>The startup settings file path.</value>
        public string StartupSettingsFile { get; private set; }

        /// <summary>
        /// Gets the startup settings folder.
        /// </summary>
        /// <value>The startup settings folder.</value>
        public string StartupSettingsFolder { get; private set; }

        /// <summary>
        /// Gets the path to the current user data folder.
        /// </summary>
        /// <value>The path to the current user data folder.</value>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public string UserDataFolder
        {
            get
            {
                // Null or empty when the active set has no user data folder, for example an
                // installation missing from the startup settings and given no override.
                return _activePathSet.UserDataFolderFullPath;
            }
            set
            {
                // An empty string is rejected the same way as null, with ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }

                // Once an engine is attached the folder is fixed. A change meant for the next
                // start goes through NewUserDataFolderForNextDefaultInitialization, which Save
                // writes to the file.
                if (Engine != null)
                {
                    throw new InvalidOperationException("Cannot change the UserDataFolder after the Engine has been set. Use the \"NewUserDataFolderForNextDefaultInitialization\" property instead.");
                }

                // A value that differs only by case keeps the spelling already stored in the
                // override field. The active set below still gets the new spelling.
                if (value.Equals(_overridingUserDataFolderPath, StringComparison.OrdinalIgnoreCase) == false)
                {
                    _overridingUserDataFolderPath = value;
                }

                // Marking the set as overriding lets CreateOrEvaluateUserDataFolder create the
                // folder if it is missing, instead of reporting
                // UserDataFolderForInstallationNotFound.
                _activePathSet.UserDataFolderFullPath = value;
                _activePathSet.IsFirstStartDefaultFolder = false;
                _activePathSet.IsOverridingFolder = true;

                // Recomputes UserDataFolderState for the new folder, which may create the
                // directory on disk.
                CreateOrEvaluateUserDataFolder();
            }
        }

        /// <summary>
        /// Gets the user data folder state.
        /// </summary>
        /// <value>The user data folder state.</value>
        public UserDataFolderState UserDataFolderState { get; private set; }

        /// <summary>
        /// Set by Initialize after the initial settings file was opened and scanned without an
        /// exception, whether or not a UserDataPath element was found.
        /// </summary>
        internal bool UseInitialSettings { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CitaviDesktopEngineConfiguration"/> class.
        /// </summary>
        /// <param name="engineType">Type of the engine.</param>
        public CitaviDesktopEngineConfiguration(CitaviEngineType engineType) : this(engineType, null, null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CitaviDesktopEngineConfiguration"/> class with its own user data folder.
        /// </summary>
        /// <param name="engineType">Type of the engine.</param>
        /// <param name="userDataFolderPath">The user data folder path.</param>
        public CitaviDesktopEngineConfiguration(CitaviEngineType engineType, string userDataFolderPath) : this(engineType, userDataFolderPath, null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CitaviDesktopEngineConfiguration"/> class.
        /// </summary>
        /// <param name="engineType">Type of the engine.</param>
        /// <param name="userDataFolderPath">The user data folder path.</param>
        /// <param name="specialEngineConfigurationCode">The special engine configuration code.</param>
        /// <exception cref="System.InvalidOperationException">CitaviEngineType.WordAddIn is reserved for Citavi internal calls.</exception>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CitaviDesktopEngineConfiguration(CitaviEngineType engineType, string userDataFolderPath, string specialEngineConfigurationCode)
        {
            // Desktop and DbServerManager pass unchanged. WordAddIn requires the third argument to
            // match a fixed code string ordinally, and any other engine type throws before any
            // state is set.
            if (engineType == CitaviEngineType.Desktop || engineType == CitaviEngineType.DbServerManager)
            {
                // Do nothing
            }
            else if (engineType == CitaviEngineType.WordAddIn)
            {
                if (!specialEngineConfigurationCode.Equals("CitaviSpecialConfigurationWordAddIn", StringComparison.Ordinal))
                {
                    throw new System.InvalidOperationException("CitaviEngineType.WordAddIn is reserved for Citavi internal calls.");
                }
            }
            else
            {
                throw new System.InvalidOperationException(StringUtility.FormatString("CitaviDesktopEngineConfiguration cannot be constructed with CitaviEngineType.{0}", engineType));
            }

            EngineType = engineType;
            // Null when the caller gave no folder. Initialize treats null and empty alike as no
            // override.
            _overridingUserDataFolderPath = userDataFolderPath;

            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CitaviDesktopEngineConfiguration"/> class.
        /// </summary>
        /// <param name="initialSettingsPath">The initial settings path.</param>
        /// <param name="userDataFolderPath">The user data folder path.</param>
        public CitaviDesktopEngineConfiguration(string initialSettingsPath, string userDataFolderPath)
        {
            EngineType = CitaviEngineType.Desktop;

            // A path to a missing file is silently ignored, so InitialSettingsPath stays null and
            // no initial settings are read.
            if (File.Exists(initialSettingsPath))
            {
                InitialSettingsPath = initialSettingsPath;
            }

            _overridingUserDataFolderPath = userDataFolderPath;
          
            Initialize();
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            _startupPathSets = new List<StartupPathSet>();
            // The assembly folder is the key for matching path sets, both here and in Save's later
            // reload.
            string executingAssemblyLocation = Assembly.GetExecutingAssembly().Location;
            Telemetry.TrackTrace("ExecutingAssemblyLocation is", SeverityLevel.Verbose, ("executingAssemblyLocation", executingAssemblyLocation));
            ExecutingAssemblyFolder = Path.GetDirectoryName(executingAssemblyLocation);
            Telemetry.TrackTrace("ExecutingAssemblyFolder is", SeverityLevel.Verbose, ("ExecutingAssemblyFolder", ExecutingAssemblyFolder));

            Telemetry.TrackTrace("Entering InitializeDefaultConfiguration()");
            try
            {
                // Exceptions from FindStartupSettings, such as a failed directory creation, reach
                // the catch below. It records ErrorMessage and rethrows, so the constructor fails.
                FindStartupSettings();
                Telemetry.TrackTrace("FindStartupSettingsFile() executed successfully");

                if (File.Exists(StartupSettingsFile))
                {
                    Telemetry.TrackTrace("StartupSettingsFile exists");
                    Telemetry.TrackTrace("Calling new FileInfo(StartupSettingsFilePath).TryRead(true)");

                    new FileInfo(StartupSettingsFile).TryRead(true);
                    // LoadStartupSettings does not throw on a malformed file. It sets
                    // IsDamagedStartupSettingsFile, which sends the code below into
                    // CreateFirstStartConfiguration.
                    LoadStartupSettings();

                    Telemetry.TrackTrace("LoadStartupSettings() executed successfully");

                    // For upgrades from Citavi 5/6: Set IsFirstStart to true if Citavi is installed in a(nother) WordAddIn folder.
                    if (EngineType != CitaviEngineType.WordAddIn && _startupPathSets.Any())
                    {
                        // The Any() guard above keeps All from being true on an empty list. Only
                        // when every stored set points into a Word add-in path is the start
                        // treated as a first start, so a desktop install gets its own fresh
                        // configuration.
                        if (_startupPathSets.All(item => item?.ApplicationFolderFullPath != null && item.ApplicationFolderFullPath.Contains(@"ADDINS\Citavi Word AddIn", StringComparison.OrdinalIgnoreCase)))
                        {
                            IsFirstStart = true;
                        }
                    }
                }
                else
                {
                    Telemetry.TrackTrace("StartupSettingsFile could not be found. Setting IsFirstStart = true.");
                    // With no startup settings file there are no stored sets, and a first-start
                    // set is created below.
                    IsFirstStart = true;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                ErrorMessage = ex.Message;

                // Rethrowing keeps the original exception and stack for the caller, after
                // ErrorMessage has captured its text.
                throw;
            }
            // Find returns the first set whose application folder equals the executing folder
            // ignoring case, or null. Sets with a null application folder are skipped.
            _activePathSet = _startupPathSets.Find(item => item.ApplicationFolderFullPath != null && item.ApplicationFolderFullPath.Equals(ExecutingAssemblyFolder, StringComparison.OrdinalIgnoreCase));

            // On a first start or a damaged file, any match found above is replaced by a new set.
            // In the damaged case, the sets read before the error stay in the list alongside it.
            if (IsFirstStart || IsDamagedStartupSettingsFile)
            {
                Telemetry.TrackTrace("No PathSet for ExecutingAssemblyFolder found. Creating PathSet for new startup path.", SeverityLevel.Verbose, ("ExecutingAssemblyFolder", ExecutingAssemblyFolder));

                CreateFirstStartConfiguration();
            }
            else if (_activePathSet == null)
            {
                // The file exists but this installation folder is not listed, so a set for it is
                // appended and Save will persist it.
                _activePathSet = new StartupPathSet
                {
                    ApplicationFolderFullPath = ExecutingAssemblyFolder
                };

                _startupPathSets.Add(_activePathSet);

                if (string.IsNullOrEmpty(_overridingUserDataFolderPath))
                {
                    // No folder is known. UserDataFolder stays null, the evaluation below is
                    // skipped, and this state is what the caller sees.
                    UserDataFolderState = UserDataFolderState.UnknownInstallation;
                }
                else
                {
                    _activePathSet.UserDataFolderFullPath = _overridingUserDataFolderPath;
                    _activePathSet.IsOverridingFolder = true;
                }
            }
            else if (string.IsNullOrEmpty(_overridingUserDataFolderPath) == false)
            {
                // An override replaces the stored folder of the matched set in memory. A later
                // Save writes it to the file.
                _activePathSet.UserDataFolderFullPath = _overridingUserDataFolderPath;
                _activePathSet.IsOverridingFolder = true;
            }

            Telemetry.TrackTrace("ActivePathSet.ApplicationFolderWithVariables", SeverityLevel.Verbose, ("ApplicationFolderWithVariables", _activePathSet.ApplicationFolderWithVariables));
            Telemetry.TrackTrace("ActivePathSet.ApplicationFolderFullPath", SeverityLevel.Verbose, ("ApplicationFolderFullPath", _activePathSet.ApplicationFolderFullPath));
            Telemetry.TrackTrace("ActivePathSet.UserDataFolderWithVariables", SeverityLevel.Verbose, ("UserDataFolderWithVariables", _activePathSet.UserDataFolderWithVariables));
            Telemetry.TrackTrace("ActivePathSet.UserDataFolderFullPath", SeverityLevel.Verbose, ("UserDataFolderFullPath", _activePathSet.UserDataFolderFullPath));

            // An empty folder means UserDataFolderState was already decided above, so neither the
            // initial settings nor the folder check apply.
            if (string.IsNullOrEmpty(UserDataFolder) == false)
            {
                // Initial settings apply only when there is no override, an initial file was
                // given, and the user settings folder does not yet hold the engine settings file.
                // Once that file exists, the initial settings are no longer consulted.
                if (string.IsNullOrEmpty(_overridingUserDataFolderPath) &&
                    InitialSettingsPath.IsNullOrEmpty() == false && File.Exists(Path.Combine(GetFolderPath(CitaviFolder.UserSettings), CitaviEngineSettings.FileName)) == false)
                {
                    try
                    {
                        using (XmlReader reader = XmlReader.Create(InitialSettingsPath))
                        {
                            // ReadToFollowing scans forward for the first UserDataPath element at
                            // any depth. An empty value leaves the active set unchanged.
                            if (reader.ReadToFollowing("UserDataPath"))
                            {
                                string userDataFolder = reader.ReadElementContentAsString();

                                if (!string.IsNullOrEmpty(userDataFolder))
                                {
                                    _overridingUserDataFolderPath = userDataFolder;
                                    // Stored in the with-variables form. The full path that
                                    // UserDataFolder returns is derived from it by StartupPathSet.
                                    _activePathSet.UserDataFolderWithVariables = userDataFolder;
                                    _activePathSet.IsOverridingFolder = true;
                                }
                            }
                            // Set even when no UserDataPath element exists, because the file
                            // itself was readable.
                            UseInitialSettings = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors here are recorded but not rethrown, so construction continues
                        // with the folder found earlier.
                        Telemetry.TrackException(ex);
                        ErrorMessage = ex.Message;
                    }
                }

                // Always reached with a non-empty folder. It may create the folder on disk and
                // sets UserDataFolderState.
                CreateOrEvaluateUserDataFolder();
            }
        }

        /// <summary>
        /// Inserts or updates a path set keyed by application folder, ignoring case. Nothing is
        /// written until Save runs. When the key matches the active set, that set's user data
        /// folder changes too.
        /// </summary>
        internal void AddOrUpdatePathSet(string applicationFolderPath, string userDataFolderPath)
        {
            var pathSet = _startupPathSets.Find(item => item.ApplicationFolderFullPath != null && item.ApplicationFolderFullPath.Equals(applicationFolderPath, StringComparison.OrdinalIgnoreCase));

            if (pathSet == null)
            {
                pathSet = new StartupPathSet
                {
                    ApplicationFolderFullPath = applicationFolderPath,
                    UserDataFolderFullPath = userDataFolderPath
                };

                _startupPathSets.Add(pathSet);
            }
            else
            {
                pathSet.UserDataFolderFullPath = userDataFolderPath;
            }
        }

        /// <summary>
        /// Builds the active path set for a first start or a damaged settings file and appends it
        /// to the list, so Save will store it.
        /// </summary>
        private void CreateFirstStartConfiguration()
        {
            Telemetry.TrackTrace("Entering CreatePathSetForNewConfiguration()");

            // An override wins over every default and is flagged so CreateOrEvaluateUserDataFolder
            // may create it.
            if (string.IsNullOrEmpty(_overridingUserDataFolderPath) == false)
            {
                _activePathSet = new StartupPathSet
                {
                    ApplicationFolderFullPath = ExecutingAssemblyFolder,
                    UserDataFolderFullPath = _overridingUserDataFolderPath,
                    IsOverridingFolder = true
                };
            }
            else
            {
                string userDataParentFolder;
                string assemblyLocation = Assembly.GetExecutingAssembly().Location;

                // On a removable drive, user data goes to the drive root. For an assembly at
                // E:\App\x.dll, GetPathRoot gives E:\ and the folder becomes the fixed versioned
                // subfolder directly under E:\.
                if (Path2.GetDriveType(assemblyLocation) == DriveType.Removable)
                {
                    Telemetry.TrackTrace("DriveType is removable.");

                    userDataParentFolder = Path.GetPathRoot(assemblyLocation);
                    Telemetry.TrackTrace("Setting userDataParentFolder to driveInfo.RootDirectory.FullName", SeverityLevel.Verbose, ("userDataParentFolder", userDataParentFolder));
                }
                else if (Environment.GetFolderPath(Environment.SpecialFolder.Personal).StartsWith("\\\\."))
                {
                    // A Documents path beginning with \\. is not used directly. Its parent folder
                    // becomes the base instead.
                    Telemetry.TrackTrace("UserDataFolderInfo, Invalid Parallels network drive path", SeverityLevel.Verbose, (" System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));
                    userDataParentFolder = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).FullName;
                    Telemetry.TrackTrace("Setting userDataParentFolder to the parent folder of MyDocuments which is", SeverityLevel.Verbose, ("userDataParentFolder", userDataParentFolder));
                }
                else if (EngineType == CitaviEngineType.WordAddIn)
                {
                    // GetRandomFileName gives a new name on every construction, so each WordAddIn
                    // first start gets a separate temporary user data folder.
                    userDataParentFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Telemetry.TrackTrace("Setting userDataParentFolder to temporary folder (Word AddIn)", SeverityLevel.Verbose, ("userDataParentFolder", userDataParentFolder));
                }
                else
                {
                    userDataParentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    Telemetry.TrackTrace("Setting userDataParentFolder to MyDocuments", SeverityLevel.Verbose, ("userDataParentFolder", userDataParentFolder));
                }

                // IsFirstStartDefaultFolder lets CreateOrEvaluateUserDataFolder create this folder
                // when it does not exist yet.
                _activePathSet = new StartupPathSet
                {
                    ApplicationFolderFullPath = ExecutingAssemblyFolder,
                    UserDataFolderFullPath = Path.Combine(userDataParentFolder, "Citavi 7"),
                    IsFirstStartDefaultFolder = true
                };
            }

            // Appended in both branches, so Save writes it and the next start can find it by
            // application folder.
            _startupPathSets.Add(_activePathSet);
        }

        private void CreateOrEvaluateUserDataFolder()
        {
            #region Create or Evaluate User Data Folder

            // A missing folder is created only when it is a first-start default or an override. A
            // folder stored for a known installation is reported missing and left uncreated.
            if (Directory.Exists(UserDataFolder) == false)
            {
                if (_activePathSet.IsFirstStartDefaultFolder || _activePathSet.IsOverridingFolder)
                {
                    try
                    {
                        Directory.CreateDirectory(UserDataFolder);
                        UserDataFolderState = UserDataFolderState.OK;
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                        // Creation errors do not escape. They show up only as UserDataFolderState
                        // and ErrorMessage.
                        UserDataFolderState = UserDataFolderState.CannotCreateDefaultFolder;
                        ErrorMessage = ex.Message;
                    }
                }
                else
                {
                    UserDataFolderState = UserDataFolderState.UserDataFolderForInstallationNotFound;
                }
            }
            else
            {
                // An existing folder on a \\. path is rejected before any write is attempted.
                if (UserDataFolder.StartsWith(@"\\."))
                {
                    UserDataFolderState = UserDataFolderState.IllegalUncPath;
                }
                else if (Path2.TryCreateFile(new DirectoryInfo(UserDataFolder)) == false)
                {
                    UserDataFolderState = UserDataFolderState.ExistsButCannotWrite;
                }
                else
                {
                    UserDataFolderState = UserDataFolderState.OK;
                }
            }

            #endregion
        }

        /// <summary>
        /// Ensures that the specified Citavi folder exists. If not, creates the folder.
        /// </summary>
        /// <param name="citaviFolder"></param>
        /// <param name="project"></param>
        public void EnsureFolderExists(CitaviFolder citaviFolder, Project project = null)
        {
            // For project-bound folders with a null project, GetFolderPath throws here, before the
            // try block, so that exception reaches the caller.
            var folderPath = GetFolderPath(citaviFolder, project);
            // An empty path means there is nothing to create, and the call returns quietly.
            if (string.IsNullOrEmpty(folderPath)) { return; }

            try
            {
                if (Directory.Exists(folderPath)) { return; }

                var directoryInfo = new DirectoryInfo(folderPath);
                directoryInfo.Create();
                // The probe result is ignored. The call only runs the write attempt after the
                // folder has been created.
                directoryInfo.TryCreateFile(withAccessControl: true);
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and swallowed, so callers cannot tell from this
                // method whether the folder now exists.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Abort, ("citaviFolder", citaviFolder), ("folderPath", folderPath));
            }
        }

        private void FindStartupSettings()
        {
            Telemetry.TrackTrace("Entering FindStartupSettingsFile()");

            var assemblyLocation = Assembly.GetExecutingAssembly().Location;

            // On a removable drive, the startup settings file sits beside the executing assembly.
            // That folder already exists, so nothing is created.
            if (Path2.GetDriveType(assemblyLocation) == DriveType.Removable)
            {
                Telemetry.TrackTrace("DriveType is Removable.");
                StartupSettingsFolder = ExecutingAssemblyFolder;
                Telemetry.TrackTrace("StartupSettingsFolder", SeverityLevel.Verbose, ("StartupSettingsFolder", StartupSettingsFolder));
            }
            else
            {
                Telemetry.TrackTrace("DriveType is default.");
                var applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Telemetry.TrackTrace("applicationData is", SeverityLevel.Verbose, ("applicationData", applicationData));
                StartupSettingsFolder = Path.Combine(applicationData, "ZenlaNia Software");
                Telemetry.TrackTrace("StartupSettingsFolder", SeverityLevel.Verbose, ("StartupSettingsFolder", StartupSettingsFolder));

                if (Directory.Exists(StartupSettingsFolder) == false)
                {
                    Telemetry.TrackTrace("Directory.Exists(StartupSettingsFolder) is false. Trying Directory.CreateDirectory(StartupSettingsFolder)");
                    // A failure here propagates to Initialize, which records it and rethrows.
                    Directory.CreateDirectory(StartupSettingsFolder);
                    Telemetry.TrackTrace("Directory.CreateDirectory(StartupSettingsFolder) was successful");
                }
            }

            // Only the path is fixed here. Initialize checks separately whether the file exists.
            StartupSettingsFile = Path.Combine(StartupSettingsFolder, StartupSettingsFileName);
            Telemetry.TrackTrace("StartupSettingsFilePath is", SeverityLevel.Verbose, ("StartupSettingsFile", StartupSettingsFile));
        }

        /// <summary>
        /// Gets the specified Citavi folder path.
        /// </summary>
        /// <param name="citaviFolder"></param>
        /// <param name="project"></param>
        /// <returns>The specified Citavi folder path (is not necessarily existing)</returns>
        public string GetFolderPath(CitaviFolder citaviFolder, Project project = null)
        {
            // Folders derive from UserDataFolder, SettingsCacheFolderPath, machine-wide special
            // folders or a project. Per-project cases throw ArgumentNullException when project is
            // null. For example, Covers resolves to the project's attachments folder plus Covers,
            // and RecycleBin uses the same base.
            switch (citaviFolder)
            {
                case CitaviFolder.Attachments:
                    {
                        if (project == null)
                        {
                            throw new ArgumentNullException("project", "You must specify a project when requesting the Attachments folder path");
                        }

                        return project.Addresses.AttachmentsFolderPath;
                    }
                case CitaviFolder.Archive:
                    // These cases rely on UserDataFolder. When the active set has no user data
                    // folder it is null, and Path.Combine throws on a null argument.
                    return Path.Combine(UserDataFolder, "Archive");

                case CitaviFolder.Backup:
                    return Path.Combine(UserDataFolder, "Backup");

                case CitaviFolder.CitationStyles:
                    // Goes through SettingsCacheFolderPath, which may read Engine.Settings, so
                    // this case may need an attached engine.
                    return Path.Combine(SettingsCacheFolderPath, SettingsFolderName, "CitationStyles");

                case CitaviFolder.CitaviUpdate:
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZenlaNia Software", "Citavi 7", "Update");

                case CitaviFolder.Covers:
                    {
                        if (project == null)
                        {
                            throw new ArgumentNullException("project", "You must specify a project when requesting the Covers folder path");
                        }

                        return Path.Combine(GetFolderPath(CitaviFolder.Attachments, project), "Covers");
                    }
                case CitaviFolder.CustomCitationStyles:
                    return Path.Combine(UserDataFolder, "Custom Citation Styles");

                case CitaviFolder.CustomHelp:
                    return Path.Combine(UserDataFolder, "Custom Help");

                case CitaviFolder.MacroCache:
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZenlaNia Software", "Citavi 7", "MacroCache");

                case CitaviFolder.Mappings:
                    return Path.Combine(SettingsCacheFolderPath, SettingsFolderName, "Mappings");

                case CitaviFolder.ProjectCache:
                    {
                        if (project == null)
                        {
                            throw new ArgumentNullException("project", "You must specify a project when requesting the ProjectCache folder path");
                        }

                        // Each project gets its own subfolder of the shared static cache, named by
                        // its CacheKey.
                        return Path.Combine(ProjectCacheFolder, project.CacheKey);
                    }
                case CitaviFolder.ProjectCacheRemoteAttachments:
                    {
                        if (project == null)
                        {
                            throw new ArgumentNullException("project", "You must specify a project when requesting the ProjectCacheRemoteAttachments folder path");
                        }

                        // Nests under the ProjectCache case, so the same project check applies
                        // twice.
                        return Path.Combine(GetFolderPath(CitaviFolder.ProjectCache, project), "Remote Attachments");
                    }
                case CitaviFolder.Projects:
                    return Path.Combine(UserDataFolder, "Projects");

                case CitaviFolder.Restore:
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZenlaNia Software", "Citavi 7", "Temp");

                case CitaviFolder.RestoreBackup:
                    {
                        if (project == null)
                        {
                            throw new ArgumentNullException("project", "You must specify a project when requesting the RestoreBackup folder path");
                        }

                        // Built from the Backup folder, a Changemap subfolder and the project's
                        // Key, not its CacheKey.
                        return Path.Combine(GetFolderPath(CitaviFolder.Backup), "Changemap", project.Key);
                    }
                case CitaviFolder.Restore_Old:
                    return Path.Combine(Path.GetTempPath(), "ZenlaNia Software");

                case CitaviFolder.RecycleBin:
                    {
                        if (project == null)
                        {
                            throw new ArgumentNullException("project", "You must specify a project when requesting the RecycleBin folder path");
                        }

                        return Path.Combine(GetFolderPath(CitaviFolder.Attachments, project), "RecycleBin");
                    }
                case CitaviFolder.UserData:
                    return UserDataFolder;

                case CitaviFolder.UserCustomProofingTools:
                    // Resolves through UserProofingTools, then UserSettings, with each step
                    // appending one folder under ApplicationData.
                    return Path.Combine(GetFolderPath(CitaviFolder.UserProofingTools), "Custom");

                case CitaviFolder.UserProofingTools:
                    return Path.Combine(GetFolderPath(CitaviFolder.UserSettings), "ProofingTools");

                case CitaviFolder.UserSettings:
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZenlaNia Software", "Citavi 7", SettingsFolderName);

                case CitaviFolder.PreviewCache:
                    return Path.Combine(Path.GetTempPath(), "Cache", "Preview");

                case CitaviFolder.Installation:
                    // Trailing separators are trimmed, so a base directory of C:\App\ becomes
                    // C:\App.
                    return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }

            // Reached only for enum values that no case above handles.
            throw new ArgumentException("Illegal enum value", "identifier");
        }

        /// <summary>
        /// Reads the root version attribute, then for each StartupPathSet element takes the next
        /// ApplicationFolder and UserDataFolder in document order. ApplicationFolder must come
        /// before UserDataFolder within each set.
        /// </summary>
        private void LoadStartupSettings()
        {
            Telemetry.TrackTrace("Entering LoadStartupSettings()");

            try
            {
                Telemetry.TrackTrace("Creating SettingsReader");

                using (XmlReader reader = XmlReader.Create(StartupSettingsFile))
                {
                    reader.MoveToContent();

                    // A file without a version attribute counts as 0.0. That is below the
                    // threshold below, so its paths get the legacy conversion.
                    var version = reader.MoveToAttribute("version") ?
                    new Version(reader.ReadContentAsString()) :
                    new Version(0, 0);

                    // Returns from the attribute to the root element, so the ReadToFollowing loop
                    // scans the children.
                    reader.MoveToElement();

                    while (reader.ReadToFollowing("StartupPathSet"))
                    {
                        Telemetry.TrackTrace("Entering StartupPathSet node");
                        // ReadToFollowing searches forward from the current position. It does not
                        // stop at the end of the current StartupPathSet element.
                        reader.ReadToFollowing("ApplicationFolder");

                        string applicationFolder = reader.ReadElementContentAsString();
                        Telemetry.TrackTrace("ApplicationFolder is", SeverityLevel.Verbose, ("applicationFolder", applicationFolder));

                        reader.ReadToFollowing("UserDataFolder");

                        string userDataFolder = reader.ReadElementContentAsString();
                        Telemetry.TrackTrace("UserDataFolder is", SeverityLevel.Verbose, ("userDataFolder", userDataFolder));

                        if (version < new Version(4, 1, 58, 1))
                        {
                            // Projects before this version did not necessarily use variables to store paths
                            // To avoid breaking compatibility with old startup settings files these paths
                            // will be expanded/collapsed manually.
                            if (!applicationFolder.StartsWith("%"))
                            {
                                applicationFolder = Environment.CollapseEnvironmentVariables(applicationFolder);
                            }

                            if (!userDataFolder.StartsWith("%"))
                            {
                                userDataFolder = Environment.CollapseEnvironmentVariables(userDataFolder);
                            }
                        }

                        // Only the with-variables forms are set. StartupPathSet derives the full
                        // paths that the matching in Initialize compares.
                        _startupPathSets.Add(
                            new StartupPathSet
                            {
                                ApplicationFolderWithVariables = applicationFolder,
                                UserDataFolderWithVariables = userDataFolder
                            }
                            );
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is swallowed. Sets read before it remain in the list, and
                // IsDamagedStartupSettingsFile makes Initialize build a fresh first-start set.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat, ("Description", "Error while loading StartupSettings. Setting IsDamagedStartupSettingsFile = true"));
                ErrorMessage = ex.Message;
                IsDamagedStartupSettingsFile = true;
            }
        }

        /// <summary>
        /// Sets the default WebProxy to use when handling web requests.
        /// </summary>
        public void SetDefaultWebProxy()
        {
            try
            {
                // Reads only the user settings file. When it is absent, the default proxy is left
                // unchanged.
                var engineSettingsPath = Path.Combine(GetFolderPath(CitaviFolder.UserSettings), "EngineSettings.cus");

                if (!File.Exists(engineSettingsPath))
                {
                    return;
                }

                // The provider reads the WebProxy value from the DataExchangeSettings group and
                // deserializes it from JSON as a CitaviWebProxy.
                var settingsStore = new XmlSettingsStore(engineSettingsPath, IdentityType.Windows);
                var settingsProvider = new CitaviSettingsProvider(settingsStore, SettingsFetchType.Eager);
                var property = new CitaviSettingsProperty("WebProxy", "DataExchangeSettings")
                {
                    PropertyType = typeof(CitaviWebProxy),
                    SerializeAs = CitaviSettingsSerializeAs.Json
                };

                var settingValue = settingsProvider.GetPropertyValue(property);

                // A missing value or one of another type ends the method without changing the
                // proxy.
                if (settingValue == null)
                {
                    return;
                }

                var webProxy = settingValue.PropertyValue as CitaviWebProxy;

                if (webProxy == null)
                {
                    return;
                }

                Telemetry.TrackTrace($"Set WebProxy: {webProxy.ProxyType}");
                webProxy.SetAsDefault();
            }
            catch (Exception ex)
            {
                // Any failure while reading or applying the proxy is logged and swallowed.
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Saves the startup settings.
        /// </summary>
        public void Save()
        {
            // Rewrites the whole file at the path chosen by FindStartupSettings, replacing what
            // was there.
            string settingsFile = StartupSettingsFile;

            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;

            using (var writer = System.Xml.XmlWriterSafe.Create(settingsFile, xmlSettings))
            {
                writer.WriteStartDocument(true);
                writer.WriteStartElement("StartupSettings");

                // LoadStartupSettings parses this version on the next start to decide whether the
                // legacy path conversion applies.
                writer.WriteAttributeString("version", Environment.InformationalVersion.ToString());

                foreach (var pathSet in _startupPathSets)
                {
                    writer.WriteStartElement("StartupPathSet");
                    writer.WriteElementString("ApplicationFolder", pathSet.ApplicationFolderWithVariables);

                    // Only the active set's entry is swapped, and only in the file. The in-memory
                    // set keeps the current folder, so this session is unchanged and the next
                    // Initialize reads the new folder. The temporary StartupPathSet turns the full
                    // path into its with-variables form.
                    if (pathSet == _activePathSet && string.IsNullOrEmpty(NewUserDataFolderForNextDefaultInitialization) == false)
                    {
                        var newPathSet = new StartupPathSet { UserDataFolderFullPath = NewUserDataFolderForNextDefaultInitialization };
                        writer.WriteElementString("UserDataFolder", newPathSet.UserDataFolderWithVariables);
                    }
                    else
                    {
                        writer.WriteElementString("UserDataFolder", pathSet.UserDataFolderWithVariables);
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                // Flushes buffered output before the using block disposes the writer.
                writer.Flush();
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// The subfolder name shared by the UserSettings, CitationStyles and Mappings paths in
        /// GetFolderPath.
        /// </summary>
        public static readonly string SettingsFolderName = "Settings";

        #endregion

        #region Static Fields

        /// <summary>
        /// Combined with StartupSettingsFolder by FindStartupSettings to form StartupSettingsFile.
        /// </summary>
        private static readonly string StartupSettingsFileName = "StartupSettings7.xml";

        #endregion
    }
}
