/*
 * Holds the process-wide state of a Citavi session and hands out the per-engine managers. Engines
 * come from CreateDesktopEngineAsync or CreateVolatileEngine. CreateDesktopEngineAsync runs
 * InitializeAsync, which loads settings and, depending on engine type, builds the citation style
 * and transformer managers and registers cloud callbacks. CreateVolatileEngine builds none of
 * these up front. Static members (license manager, background tasks, Ably client, installed
 * cultures, offline flag) are shared by every engine in the process. Settings, projects and the
 * database server connection belong to a single engine. Cloud messages arrive through the
 * registered callbacks, which update Settings.General.KnownProjects or apply broadcast setting
 * changes before raising the public events.
 */
using Aspose.Words;
using Azure.Storage.Blobs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Win32;
using ZenlaNia.Citavi.Licensing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Telemetry = ZenlaNia.ApplicationInsights.Telemetry;
using IO = System.IO;
using LicenseManager = ZenlaNia.Citavi.Licensing.LicenseManager;

namespace ZenlaNia.Citavi

{
	/// <summary>
	/// This is the core object for using Citavi's language independent classes.
	/// It holds users, projects, settings (General and Style).
	/// </summary>
	public sealed partial class CitaviEngine : IDisposable, ISerializable
	{
		#region Static constants

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly Version DBVersion = new Version("6.0.3");

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly int SQLiteServiceRelease = 2;
		public static readonly int SqlServerServiceRelease = 0;

		#endregion

		#region Static fields

		/// <summary>
		/// Because this field is static readonly, PDFNetLoader.Instance() runs once, when the type
		/// is initialized, before any engine instance exists.
		/// </summary>
		private static readonly PDFNetLoader loader = PDFNetLoader.Instance();

		private static List<CultureInfo> _installedUICultures;

		/// <summary>
		/// Used for getting the LicenseManager in different threads of a running application.
		/// </summary>
		private static LicenseManager _licenseManager;
		/// <summary>
		/// A single Ably client is shared by all engines; ActivateOfflineMode closes it and
		/// DeactivateOfflineMode reconnects it.
		/// </summary>
		static AblyClient _ablyClient = new AblyClient();

		#endregion

		#region Fields

		private static BackgroundTaskCollection _backgroundTasks;
		private DesktopCitationStyleManager _citationStyleManager;
		private string _id;
		private ProjectCollection _projects;
		private CitaviEngineSettings _settings;
		private DesktopTransformerManager _transformerManager;
		private static bool _thirdPartyLicensesSet;

		/// <summary>
		/// Null means no database server is configured. HasDbServerConfiguration reads this field
		/// directly, while the SqlServerInfo getter waits for initialization before returning it.
		/// </summary>
		internal SqlServerInfo _sqlServerInfo;

		public IPrincipal User;

		#endregion

		#region Init and Dispose

		private CitaviEngine() { }

		/// <summary>
		/// Runs only when Dispose was never called; Dispose(false) just sets IsDisposed and touches
		/// no managed members.
		/// </summary>
		~CitaviEngine()
		{
			Dispose(false);
		}

		#endregion

		#region Events

		public event SettingsEventHandler SettingsChanged;
		/// <summary>
		/// With no subscribers the method returns before tracing, so changes nobody listens to
		/// leave no telemetry. Otherwise the event is raised through Environment.SendEvent with a
		/// new SettingsEventArgs.
		/// </summary>
		internal void OnSettingsChanged(object sender, string name)
		{
			if (SettingsChanged == null)
			{
				return;
			}

			Telemetry.TrackTrace("CitaviEngine OnSettingsChanged", SeverityLevel.Information, ("sender", sender), ("name", name));
			Environment.SendEvent(d => SettingsChanged(sender, new SettingsEventArgs(name)));
		}

		public event EventHandler<string> CloudProjectDeleted;
		/// <summary>
		/// Subscribers are notified before the project is removed from KnownProjects, so their
		/// handlers can still find it there.
		/// </summary>
		private void OnCloudProjectDeleted(string projectKey)
		{
			CloudProjectDeleted?.Invoke(this, projectKey);
			Settings.General.KnownProjects.Remove(projectKey);
		}

		public event EventHandler<IDictionary<string, string>> CloudProjectPropertiesChanged;
		/// <summary>
		/// Expects "ProjectKey" and matches it against ConnectionIdentifier, ignoring case; an
		/// unknown project ends the call without raising the event. ProjectName and ProjectColor
		/// are applied only when present, and a color that does not parse as a
		/// ColorSchemeIdentifier (case ignored) is skipped.
		/// </summary>
		private void OnCloudProjectPropertiesChanged(IDictionary<string, string> properties)
		{
			if (properties is null) return;
			if (!properties.TryGetValue("ProjectKey", out var projectKey) || string.IsNullOrEmpty(projectKey))
			{
				return;
			}

			var project = Settings.General.KnownProjects.FirstOrDefault(p => p.ConnectionIdentifier.Equals(projectKey, StringComparison.OrdinalIgnoreCase));
			if (project is null) return;

			if (properties.TryGetValue("ProjectName", out var projectName) && projectName is not null)
			{
				project.Name = projectName;
			}

			if (properties.TryGetValue("ProjectColor", out var projectColor) && projectColor is not null && Enum.TryParse<Drawing.ColorSchemeIdentifier>(projectColor, true, out var colorIdentifier))
			{
				project.ColorSchemeIdentifier = colorIdentifier;
			}

			CloudProjectPropertiesChanged?.Invoke(this, properties);
		}
		/// <summary>
		/// A Key with an underscore names one property: for "General_Theme_1" the type is "General"
		/// and the property is "Theme". A Key without an underscore names only the type, and Value
		/// then holds a JSON array of property names. An unknown type returns silently. Any
		/// exception, such as a missing key or a Key with only one underscore, is tracked and not
		/// rethrown.
		/// </summary>
		private void OnCloudSettingsChanged(IDictionary<string, string> properties)
		{
			try
			{
				var type = properties["Key"];
				if (type.Contains("_"))
				{
					var propertyName = type.Substring(type.IndexOf("_") + 1);
					propertyName = propertyName.Substring(0, propertyName.IndexOf("_"));
					type = type.Substring(0, type.IndexOf("_"));

					var settings = Settings.GetSetting(type);
					if (settings is null)
						return;

					settings.ApplyBroadcastChanges(new List<string> { propertyName });
				}
				else
				{
					var propertyNames = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(properties["Value"]);

					var settings = Settings.GetSetting(type);
					if (settings is null)
						return;

					settings.ApplyBroadcastChanges(propertyNames);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unhandled, ("Description", properties.ToString("\r\n")));
			}
		}

		#endregion

		#region Properties

		public static AblyClient AblyClient
		{
			get { return _ablyClient; }
		}

		/// <summary>
		/// A true AllowCloudProjectFileLinks in AdminSettings takes precedence. Otherwise the
		/// per-user registry value decides, and a missing key or value reads as false. The setter
		/// writes only the registry, so setting false cannot override the admin setting.
		/// </summary>
		public static bool AllowCloudProjectFileLinks
		{
			get
			{
				if (AdminSettings.AllowCloudProjectFileLinks) return true;
				using (var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 7"))
				{
					if (key is null) return false;
					var value = key.GetValue("AllowCloudProjectFileLinks");
					if (value is not null)
						return Convert.ToBoolean(value);
					else
						return false;
				}
			}
			set
			{
				using (var key = Registry.CurrentUser.CreateSubKey(@"Software\ZenlaNia Software\Citavi 7"))
				{
					key.SetValue("AllowCloudProjectFileLinks", value);
				}
			}
		}

		/// <summary>
		/// Switch the background save project task to the old mechanism which can cause DeadLocks in SaveAsync method of the SqlUnitOfWork.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static bool AllowMultipleSaveProjectBackgroundTask { get; set; } = false;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool AdditionalHotKeys { get; set; }

		/// <summary>
		/// Created lazily and thread-safely; the collection is static, so all engines share it.
		/// </summary>
		public static BackgroundTaskCollection BackgroundTasks
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _backgroundTasks, () => new BackgroundTaskCollection());
			}
		}

		/// <summary>
		/// Desktop and WordAddIn engines build this during InitializeAsync; other engines get it on
		/// first access.
		/// </summary>
		public DesktopCitationStyleManager CitationStyleManager
		{
			get
			{
				if (_citationStyleManager == null)
				{
					_citationStyleManager = new DesktopCitationStyleManager(this);
				}
				return _citationStyleManager;
			}
		}


		/// <summary>
		/// Gets or sets the configuration of the CitaviEngine. This is not configurable after the engine is created.
		/// </summary>
		public CitaviDesktopEngineConfiguration DesktopEngineConfiguration { get; private set; }

		/// <summary>
		/// Gets or sets the type of the engine.
		/// </summary>
		public CitaviEngineType EngineType { get; internal set; }

		/// <summary>
		/// Gets if the CitaviEngine has a DB Server configuration
		/// </summary>
		public bool HasDbServerConfiguration
		{
			get
			{
				return _sqlServerInfo is not null;
			}
		}

		public string Id => _id;

		/// <summary>
		/// List of installed cultures. English is always included.
		/// </summary>
		public static ReadOnlyCollection<CultureInfo> InstalledUICultures
		{
			// Built on first access, and built again after
			// ResetUserDataFolderPathForWordAddInAsync clears the field.
			get
			{
				if (_installedUICultures is null)
				{
					FindInstalledCultures();
				}
				return _installedUICultures.AsReadOnly();
			}
		}

		/// <summary>
		/// This property gets the disposed state of the CitaviEngine
		/// </summary>
		public bool IsDisposed { get; private set; }

		public static bool IsOfflineModeActive { get; internal set; }

		/// <summary>
		/// The LicenseManager for the current engine.
		/// If possible use a singleton, because of a problem in the WordAddIn with a special memory handling.
		/// </summary>
		public static LicenseManager LicenseManager
		{
			get
			{
				// Created lazily and thread-safely; there is one LicenseManager per process,
				// however many engines exist.
				return LazyInitializer.EnsureInitialized(ref _licenseManager, () => new LicenseManager());
			}
		}

		/// <summary>
		/// The collection of projects within the CitaviEngine
		/// </summary>
		public ProjectCollection Projects
		{
			get
			{
				if (_projects is null)
				{
					_projects = new ProjectCollection(this);
				}

				return _projects;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool GarretraInternal { get; set; }

		/// <summary>
		/// Gets or sets the CitaviEngineSettings.
		/// </summary>
		public CitaviEngineSettings Settings
		{
			get
			{
				// The lazy fallback serves engines that skip InitializeAsync, such as volatile
				// ones; Desktop and WordAddIn engines load their settings during initialization.
				return LazyInitializer.EnsureInitialized(ref _settings, () => new CitaviEngineSettings(this));
			}
			// Desktop engines throw here, so they keep the settings instance loaded by
			// InitializeAsync.
			set
			{
				var engineType = EngineType;
				if (engineType is CitaviEngineType.Volatile or CitaviEngineType.WordAddIn)
				{
					_settings = value;
				}
				else
				{
					throw new InvalidOperationException($"Cannot set settings for {nameof(EngineType)}.{EngineType}");
				}
			}
		}

		/// <summary>
		/// Gets or sets the DBServer Service connection information. This is only for the DesktopEngine configuration available.
		/// </summary>
		public SqlServerInfo SqlServerInfo
		{
			get
			{
				// Polls every 50 ms until initialization finishes, blocking the calling thread
				// with no timeout.
				if (_sqlServerInfo is not null)
				{
					while (_sqlServerInfo.Initializing)
					{
						Thread.Sleep(50);
					}
				}
				return _sqlServerInfo;
			}
			set
			{
				SetSqlServerInfo(value);
			}
		}

		/// <summary>
		/// Only Desktop engines may call this. fromSettings marks calls made while applying stored
		/// settings; such calls do not write the string back into Settings.General.
		/// </summary>
		internal void SetSqlServerInfo(SqlServerInfo value, bool fromSettings = false)
		{
			if (EngineType != CitaviEngineType.Desktop) throw new InvalidOperationException("SqlServerInfo can only be set for Desktop Engines");

			// Setting a connection string equal to the current one, ignoring case, does nothing.
			if (_sqlServerInfo is not null && value is not null && value.ConnectionString is not null &&
				value.ConnectionString.Equals(_sqlServerInfo.ConnectionString, StringComparison.OrdinalIgnoreCase)) return;

			// When a user call replaces a working connection with a new one, every project must be
			// closed first.
			if (_sqlServerInfo is not null && _sqlServerInfo.Success && value is not null && !fromSettings && Projects.Any()) throw new NotAllProjectsClosedException(Resources.Strings.YouNeedToCloseAllProjectsToChangeConnectionString);

			_sqlServerInfo = value;
			CitaviSqlConnectionStringBuilder adminSettingsDbServerConnection = null;

			// The admin connection string is only consulted when the value comes from stored
			// settings. If parsing it fails, the failure is tracked and the call continues as if
			// no admin string existed.
			if (fromSettings == true && !string.IsNullOrEmpty(AdminSettings.DbServerConnectionString))
			{
				try
				{
					adminSettingsDbServerConnection = new CitaviSqlConnectionStringBuilder(AdminSettings.DbServerConnectionString);
					adminSettingsDbServerConnection.Schema = null;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Error);
				}
			}

			// If the admin string is present and the value is null, or the value's identifier
			// differs from the admin one (both compared with the schema cleared), the stored
			// setting and _sqlServerInfo are both replaced with the admin string.
			if (adminSettingsDbServerConnection is not null)
			{
				if (value is not null)
				{
					var settingsDbServerConnection = new CitaviSqlConnectionStringBuilder(value.ConnectionString);
					settingsDbServerConnection.Schema = null;
					if (adminSettingsDbServerConnection.Identifier.Equals(settingsDbServerConnection.Identifier, StringComparison.OrdinalIgnoreCase) == false)
					{
						Telemetry.TrackTrace("Set DBServerConnection from AdminSettings");
						this.Settings.General.DbServerConnectionString = AdminSettings.DbServerConnectionString;
						_sqlServerInfo = new SqlServerInfo(AdminSettings.DbServerConnectionString, true);						
					}
				}
				else
				{
					Telemetry.TrackTrace("Set DBServerConnection from AdminSettings");
					this.Settings.General.DbServerConnectionString = AdminSettings.DbServerConnectionString;
					_sqlServerInfo = new SqlServerInfo(AdminSettings.DbServerConnectionString, true);
				}
			}
			else
			{
				// Clearing the connection also clears the license manager's connection string and
				// removes every DbServerLicense.
				if (value is null)
				{
					if (fromSettings == false)
					{
						this.Settings.General.DbServerConnectionString = null;
					}
					LicenseManager.DbServerConnectionString = null;
					LicenseManager.Licenses.RemoveAllLicensesOfType<DbServerLicense>();
				}
				else
				{
					if (fromSettings == false)
					{
						this.Settings.General.DbServerConnectionString = value.ConnectionString;
					}
				}
			}
		}

		/// <summary>
		/// Gets the DesktopTransformerManager.
		/// </summary>
		public DesktopTransformerManager TransformerManager
		{
			get
			{
				return _transformerManager;
			}
			internal set
			{
				_transformerManager = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Idempotent; only the first call closes the shared Ably client.
		/// </summary>
		public static void ActivateOfflineMode()
		{
			if (IsOfflineModeActive == true) return;
			IsOfflineModeActive = true;
			AblyClient.Close();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void AddOrUpdatePathSet(string applicationFolderPath, string userDataFolderPath)
		{
			DesktopEngineConfiguration.AddOrUpdatePathSet(applicationFolderPath, userDataFolderPath);
		}

		/// <summary>
		/// The only public way to get a Desktop or WordAddIn engine. The constructor is private,
		/// and InitializeAsync must run before the engine is used.
		/// </summary>
		public static async Task<CitaviEngine> CreateDesktopEngineAsync(CitaviDesktopEngineConfiguration desktopEngineConfiguration, CancellationToken cancellationToken)
		{
			CitaviEngine citaviEngine = new CitaviEngine();
			citaviEngine._id = Guid.NewGuid().ToString();
			await citaviEngine.InitializeAsync(desktopEngineConfiguration, cancellationToken);
			return citaviEngine;
		}

		/// <summary>
		/// Creates a CitaviEngine for console apps, tests etc.
		/// </summary>
		/// <returns>CitaviEngine</returns>
		public static CitaviEngine CreateVolatileEngine()
		{
			return Create(CitaviEngineType.Volatile);
		}

		#region Private methods

		/// <summary>
		/// Only the Volatile type is supported here; any other type throws NotImplementedException.
		/// </summary>
		private static CitaviEngine Create(CitaviEngineType engineType, IPrincipal pricipal = null)
		{
			var citaviEngine = new CitaviEngine();
			citaviEngine._id = Guid.NewGuid().ToString();
			citaviEngine.User = pricipal;

			if (engineType == CitaviEngineType.Volatile)
			{
				citaviEngine.EngineType = engineType;
			}
			else
			{
				throw new NotImplementedException(string.Format("Cannot create a CitaviEngine of type {0}.", engineType));
			}

			return citaviEngine;
		}

		/// <summary>
		/// Idempotent; only a call made while offline reconnects the shared Ably client.
		/// </summary>
		public static void DeactivateOfflineMode()
		{
			if (IsOfflineModeActive == false) return;
			IsOfflineModeActive = false;
			AblyClient.Connect();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// IsDisposed is set first, so a second call, or the finalizer after Dispose, does nothing.
		/// Projects are iterated over a copied list while each is disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (IsDisposed) { return; }

			IsDisposed = true;

			if (disposing)
			{
				foreach (Project project in Projects.ToList()) { project.Dispose(); }
				if (_citationStyleManager is not null)
				{ _citationStyleManager.Dispose(); }
				if (Settings is not null)
				{ Settings.Dispose(); }
			}
		}

		/// <summary>
		/// English is always added first. A folder next to the assembly counts when its name
		/// matches the pattern (for example "de" or "pt-BR") and it contains
		/// ZenlaNia.Resources.resources.dll. A name the runtime rejects as a culture is tracked as
		/// a warning and skipped.
		/// </summary>
		private static void FindInstalledCultures()
		{
			//Always add English.
			_installedUICultures = new List<CultureInfo>();
			_installedUICultures.Add(CultureInfo.GetCultureInfo("en"));

			//Search all installed ui cultures
			DirectoryInfo[] directories = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Directory.GetDirectories();
			Regex regex = new Regex(@"^([A-Z][a-z]-)?[a-z]{2}(-[A-Z]{2,3})?$", RegexOptions.CultureInvariant);
			foreach (var directory in directories)
			{
				if (regex.IsMatch(directory.Name) && System.IO.Path2.GetFilesSafe(directory, "ZenlaNia.Resources.resources.dll", SearchOption.TopDirectoryOnly).Any())
				{
					try
					{
						//Throws an exception if the culture is not available
						CultureInfo cultureInfo = CultureInfo.GetCultureInfo(directory.Name);
						_installedUICultures.Add(cultureInfo);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Is called from the static CreateAsync method and must not be called by other consumers.
		/// </summary>
		private async Task InitializeAsync(CitaviDesktopEngineConfiguration desktopEngineConfiguration,	CancellationToken cancellationToken)
		{
			// Validates the configuration, links it to this engine, and loads settings before
			// building any managers. Desktop and WordAddIn engines load settings from
			// InitialSettingsPath when UseInitialSettings is set. Desktop engines also build the
			// transformer manager, point PersonTextParser at this engine, start batch license
			// collection and register three cloud callbacks. WordAddIn engines build only the
			// style manager.
			Task signalRConnectTask = null;

			if (desktopEngineConfiguration is null)
			{
				throw new ArgumentNullException("desktopEngineInfo");
			}
			if (desktopEngineConfiguration.UserDataFolderState != UserDataFolderState.OK)
			{
				throw new InvalidOperationException("desktopEngineInfo.UserDataFolderState is not OK. Check desktopEngineInfo.UserDataFolderState first.");
			}

			desktopEngineConfiguration.Engine = this;
			DesktopEngineConfiguration = desktopEngineConfiguration;

			EngineType = desktopEngineConfiguration.EngineType;

			switch (EngineType)
			{
				case CitaviEngineType.Desktop:
				case CitaviEngineType.WordAddIn:
					_settings = new CitaviEngineSettings(this, initialSettingsPath: desktopEngineConfiguration.UseInitialSettings ? desktopEngineConfiguration.InitialSettingsPath : null);
					await _settings.LoadAsync(cancellationToken);
					break;
				default:
					break;
			}

			switch (EngineType)
			{
				case CitaviEngineType.Desktop:
					_citationStyleManager = new DesktopCitationStyleManager(this);
					_transformerManager = new DesktopTransformerManager(this);
					PersonTextParser.CitaviEngine = this;

					LicenseManager.StartCollectingLicenses(LicenseCollectionType.Batch);
					GenericSignalRCallbackFactory.Register<string>("ProjectDeleted", OnCloudProjectDeleted);
					GenericSignalRCallbackFactory.Register<IDictionary<string, string>>("ProjectProperties", OnCloudProjectPropertiesChanged);
					GenericSignalRCallbackFactory.Register<IDictionary<string, string>>(
						"BroadcastSettingChange", OnCloudSettingsChanged, o => o is null);

					break;
				case CitaviEngineType.WordAddIn:
					_citationStyleManager = new DesktopCitationStyleManager(this);
					break;
				default:
					break;
			}

			if (signalRConnectTask is not null)
			{
				await signalRConnectTask;
			}

		}

		/// <summary>
		/// The path is changed first so that the new settings load from the new folder. The old
		/// style manager is disposed and replaced, cultures are found again on next access, and the
		/// transformer manager is left null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public async Task ResetUserDataFolderPathForWordAddInAsync(string path, CancellationToken cancellationToken)
		{
			if (EngineType != CitaviEngineType.WordAddIn)
			{
				throw new InvalidOperationException("The UserDataFolderPath can only be reset in the context of the Word Add-in");
			}

			DesktopEngineConfiguration._activePathSet.UserDataFolderFullPath = path;
			Settings = new CitaviEngineSettings(this);
			await Settings.LoadAsync(cancellationToken);

			if (_citationStyleManager is not null)
			{
				_citationStyleManager.Dispose();
			}
			_citationStyleManager = new DesktopCitationStyleManager(this);
			_installedUICultures = null; //will be initialized again at the next call						
			_transformerManager = null;
		}

		#endregion

		/// <summary>
		/// lockObj and a static flag ensure this runs at most once per process. The flag is set
		/// before SetLicense is called, so a failure there is not retried. The Aspose license is
		/// read from a resource embedded in this assembly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void D214981FAE84AF489AA7BF3DC17F500()
		{
			lock (lockObj)
			{
				//To load multiple times can cause a OutOfMemory exceptions
				if (_thirdPartyLicensesSet) { return; }
				_thirdPartyLicensesSet = true;
				//Aspose.Words License Initialization
				Aspose.Words.License license = new Aspose.Words.License();
				license.SetLicense(System.Reflection.Assembly.GetAssembly(typeof(CitaviEngine)).GetManifestResourceStream("ZenlaNia.Citavi.Resources.Aspose.Words.lic"));				
				Pdf.LicenseUtility.D214981Fae84Af489Aa7Bf3Dc17F500();
			}
		}
		/// <summary>
		/// Initialized during static type initialization, so the lock object exists before the
		/// method above uses it.
		/// </summary>
		private static object lockObj = new object();

		/// <summary>
		/// Only the id is written; SetType routes deserialization to
		/// CitaviEngineSerializationHelper.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(CitaviEngineSerializationHelper));
			info.AddValue("_id", _id);
		}

		#endregion
	}
}
