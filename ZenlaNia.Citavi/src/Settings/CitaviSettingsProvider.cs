/*
 * Reads and writes settings property values through two stores: a cloud table store that
 * GetWebStore builds on each call from the settings type, and a local store picked by the
 * constructors from the engine or project type. Properties marked DesktopOnly or not CloudSync
 * always go to the local store; the rest are read from the cloud first, and the local store is
 * used whenever the cloud store is missing, unavailable or fails. Every write also goes to the
 * local store when there is one. Cloud writes that fail or are skipped while offline are kept in
 * _failedWebStoreSettings and retried when the connectivity event reports Connected. A complete
 * cloud write of Engine, Project or ProjectUser settings can post a change broadcast through the
 * web API.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using static ZenlaNia.ApplicationInsights.Telemetry;
namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// Each instance owns one local store and one settings type. Only the engine and project
    /// constructors subscribe to connectivity changes, and Dispose removes that subscription.
    /// </summary>
    public class CitaviSettingsProvider : IDisposable
    {
        #region Constants

        ///<summary>
        ///The project (desktop) settings container name.
        ///</summary>
        public const string ProjectSettings = "ProjectSettings";
        /// <summary>
        /// Key under which the semicolon-joined property names are attached to trace entries.
        /// </summary>
        private const string PropertiesLogKey = "Properties";

        #endregion

        #region Properties
        private CitaviEngine Engine { get; set; }
        /// <summary>
        /// Lazy makes ReadSettings return without reading anything; ReadSettingsAsync does not
        /// check this value.
        /// </summary>
        internal SettingsFetchType FetchType { get; set; }

        /// <summary>
        /// Set by Dispose; it also stops a connectivity event that arrives later from starting a
        /// retry.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// True when the local store is an InMemorySettingsStore. It decides whether the
        /// connectivity retry is hooked and whether a missing TelemetryScope value keeps its
        /// current value.
        /// </summary>
        private bool _isVolalite;
        /// <summary>
        /// Ensures the connectivity handler is added at most once, even when a store is initialised
        /// again through ChangeUserSettingsStoreFilePath.
        /// </summary>
        private bool _connectivityHooked;

        public CitaviSettingsStore LocalStore { get; set; }

        /// <summary>
        /// Cloud-bound values whose last web write failed or was not attempted while offline. Each
        /// write outcome assigns a new list rather than changing this one, so
        /// RetryFailedWebStoreSettingsAsync can take a snapshot of it safely.
        /// </summary>
        private List<CitaviSettingsPropertyValue> _failedWebStoreSettings = new List<CitaviSettingsPropertyValue>();

        public bool HasFailedWebStoreSettings => _failedWebStoreSettings.Any();

        /// <summary>
        /// Calls GetWebStore, which builds a new store each time, so this check can cost more than
        /// a field read.
        /// </summary>
        public bool HasReadableStore => GetWebStore()?.IsAvailable == true || LocalStore?.IsAvailable == true;

        /// <summary>
        /// Gets the project.
        /// </summary>
        /// <value>The project.</value>
        public Project Project { get; private set; }

        /// <summary>
        /// Gets or sets the type of the settings.
        /// </summary>
        /// <value>The type of the settings.</value>
        protected CitaviSettingsType SettingsType { get; set; }
        /// <summary>
        /// When set, GetWebStore returns its result before any design-time or settings-type check.
        /// </summary>
        internal Func<TableStorageSettingsStore> WebStoreFactory { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// A null store is replaced by an in-memory one. SettingsType keeps its default value, and
        /// the connectivity retry is not hooked by this constructor or by the two below.
        /// </summary>
        public CitaviSettingsProvider(CitaviSettingsStore store, SettingsFetchType fetchType = SettingsFetchType.Eager)
        {
            if (store == null)
            {
                // Use a volatile store as a fallback.
                store = new InMemorySettingsStore(IdentityType.Windows);
            }

            LocalStore = store;
            FetchType = fetchType;
        }

#pragma warning disable 1591

        public CitaviSettingsProvider(CitaviSettingsStore store, CitaviSettingsType settingsType) : this(store, SettingsFetchType.Eager, settingsType) { }
        /// <summary>
        /// Setting SettingsType here lets GetWebStore pick a cloud container for this store-based
        /// provider.
        /// </summary>
        public CitaviSettingsProvider(CitaviSettingsStore store, SettingsFetchType fetchType, CitaviSettingsType settingsType)
        {
            if (store == null)
            {
                // Use a volatile store as a fallback.
                store = new InMemorySettingsStore(IdentityType.Windows);
            }
            LocalStore = store;
            FetchType = fetchType;
            SettingsType = settingsType;
        }

        /// <summary>
        /// Engine-level providers accept only non-project settings types.
        /// InitializeUserSettingsProvider chooses the local store and can hook the retry.
        /// </summary>
        public CitaviSettingsProvider(CitaviEngine engine, CitaviSettingsType settingsType)
        {
            if (settingsType == CitaviSettingsType.Project || settingsType == CitaviSettingsType.ProjectUser)
                throw new NotSupportedException();

            SettingsType = settingsType;
            InitializeUserSettingsProvider(engine, settingsType);
        }

        /// <summary>
        /// Project providers accept only Project or ProjectUser. Project is assigned before
        /// initialisation so that GetWebStore can later reach the project's access tokens.
        /// </summary>
        public CitaviSettingsProvider(Project project, CitaviSettingsType settingsType)
        {
            if (!(settingsType == CitaviSettingsType.Project || settingsType == CitaviSettingsType.ProjectUser))
                throw new NotSupportedException();

            Project = project;
            SettingsType = settingsType;

            InitializeProjectSettingsProvider(project, settingsType);
        }
        #endregion

        /// <summary>
        /// Keeps only CloudSync values and groups them by SettingName, then posts one message per
        /// group. For example, values A and B under setting "X" and C under "Y" give two posts
        /// whose Value fields hold the JSON arrays ["A","B"] and ["C"]. The messages carry names
        /// only, not values.
        /// </summary>
        public async Task BroadcastSettingChangeAsync(IEnumerable<CitaviSettingsPropertyValue> collection)
        {
            var groups = collection.Where(val => val.Property.CloudSync).GroupBy((group) => group.Property.SettingName).ToList();

            // An empty group list means no value in the collection was cloud-synced, so nothing is
            // posted.
            if (!groups.Any())
            {
                TrackTrace("Failed to obtain properties to sync with cloud", SeverityLevel.Warning);
                return;
            }

            TrackTrace("BroadcastSettingChangeAsync: " + collection.Select(p => p.Name).ToString(";"));
            // At this point every group contains only properties from the same category.

            foreach (var group in groups)
            {
                var message = new JObject();
                // Project is null for engine-level providers, so ProjectKey is then null in the
                // message.
                message["ProjectKey"] = Project?.Key;
                message["Key"] = group.Key;
                message["Value"] = JsonConvert.SerializeObject(group.Select(a => a.Name));
                message["Type"] = (int)SettingsType;
                message["ConnectionId"] = CitaviEngine.AblyClient.ConnectionId;

                try
                {
                    await CitaviAccount.WebApiClient.PostToCitaviApiAsJsonAsync("BroadcastSettingChange", message);
                }
                catch (Exception e)
                {
                    // A failed post is only tracked, and the loop goes on with the remaining
                    // groups.
                    TrackException(e);
                }
            }
        }

        /// <summary>
        /// Changes the user settings store file path.
        /// </summary>
        /// <param name="folder">The engine configuration folder.</param>
        public void ChangeUserSettingsStoreFilePath(CitaviEngine engine, string folder)
        {
            // Replaces LocalStore with an XML store inside the given folder. The values already in
            // the old store are not moved, and the retry hook is not added twice because of
            // _connectivityHooked.
            InitializeUserSettingsProvider(engine, SettingsType, Path.Combine(folder, CitaviDesktopEngineConfiguration.SettingsFolderName));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes a second Dispose call a no-op.
            if (_disposed) return;

            if (disposing)
            {
                // Dispose all managed resources.
                UnhookConnectivityRetry();
                Project = null;
                LocalStore = null;
            }

            _disposed = true;
        }

        /// <summary>
        /// Returns the value stored for the specified setting.
        /// </summary>
        /// <param name="settingsProperty"></param>
        /// <returns></returns>
        internal CitaviSettingsPropertyValue GetCustomPropertyValue(CitaviSettingsProperty settingsProperty)
        {
            // Prefers the cloud store. A null cloud read is retried against the local store, but a
            // null local read is returned as it is.
            var store = GetWebStore() ?? LocalStore;

            var value = store.Read(settingsProperty, CancellationToken.None);

            if (value == null && store is TableStorageSettingsStore && LocalStore != null)
            {
                store = LocalStore;
                value = store.Read(settingsProperty, CancellationToken.None);
            }

            // The result is never dirty, and SerializedValue stays null when no store holds the
            // setting.
            return new CitaviSettingsPropertyValue(settingsProperty)
            {
                SerializedValue = value,
                IsDirty = false
            };
        }
        /// <summary>
        /// Returns the value stored for the specified setting.
        /// </summary>
        /// <param name="settingsProperty"></param>
        /// <returns></returns>
        internal async Task<CitaviSettingsPropertyValue> GetCustomPropertyValueAsync(CitaviSettingsProperty settingsProperty)
        {
            var store = GetWebStore() ?? LocalStore;

            var value = await store.ReadAsync(settingsProperty);

            // A missing cloud value falls back to the local store, when there is one.
            if (value == null && store is TableStorageSettingsStore && LocalStore != null)
            {
                store = LocalStore;
                value = await store.ReadAsync(settingsProperty);
            }

            // As in the synchronous version, the result is marked clean and may carry a null
            // SerializedValue.
            var result = new CitaviSettingsPropertyValue(settingsProperty)
            {
                SerializedValue = value,
                IsDirty = false
            };

            return result;
        }

        internal CitaviSettingsPropertyValue GetPropertyValue(CitaviSettingsProperty settingsProperty)
        {
            // Returns null when neither store holds a value, because the readers add entries only
            // for keys that were found.
            return GetPropertyValues(new List<CitaviSettingsProperty>() { settingsProperty }).FirstOrDefault();
        }

        /// <summary>
        /// Gets the setting property values for the specified property collection.
        /// </summary>
        /// <param name="collection">The settings property collection.</param>
        /// <returns></returns>
        internal CitaviSettingsPropertyValueCollection GetPropertyValues(CitaviSettingsPropertyCollection collection)
        {
            // Copies the combined cloud and local results into the collection type that callers
            // expect.
            var properties = GetPropertyValues(collection.Cast<CitaviSettingsProperty>());
            var result = new CitaviSettingsPropertyValueCollection();

            foreach (var p in properties)
                result.Add(p);

            return result;
        }

        /// <summary>
        /// Gets the setting property values for the specified property collection.
        /// </summary>
        /// <param name="collection">The settings property collection.</param>
        /// <returns></returns>
        internal IEnumerable<CitaviSettingsPropertyValue> GetPropertyValues(IEnumerable<CitaviSettingsProperty> collection)
        {
            // Splits the read: cloud-synced properties come from the web store, and the local-only
            // ones from LocalStore. For example, with A (CloudSync) and B (DesktopOnly), a cloud
            // hit on A gives A from the cloud plus B read locally. If the web store is
            // unavailable, or its read fails or finds nothing, the whole collection, A included,
            // is read locally.
            if (collection == null) return null;

            // This is a deferred query, so it is evaluated again on each use below.
            var localOnly = collection.Where(property => property.DesktopOnly || !property.CloudSync);
            // The cloud result is returned directly only when there is nothing local-only left to
            // read.
            if (TryGetPropertyValuesFromWebStore(collection, localOnly, out var result) && !localOnly.Any())
            {
                return result;
            }

            if (LocalStore != null && LocalStore.IsAvailable)
            {
                // A non-empty cloud result is joined with the local-only values. Otherwise the
                // full collection is read locally, so cloud-synced properties fall back to their
                // local copies. Local errors are rethrown.
                result = result != null && result.Any()
                    ? result.Concat(GetPropertyValues(localOnly, LocalStore, true))
                    : GetPropertyValues(collection, LocalStore, true);

                if (result != null) return result;
            }

            TrackTrace("GetPropertyValues return null", SeverityLevel.Verbose, (PropertiesLogKey, collection?.Select((item) => item == null ? "" : item.Name)?.ToString(";")));

            // Reached when LocalStore is null or unavailable. Any cloud values are still returned;
            // otherwise the result is an empty sequence, not null.
            return result ?? Enumerable.Empty<CitaviSettingsPropertyValue>();
        }

        /// <summary>
        /// Returns false when there is no usable web store or no cloud-synced property. Cloud read
        /// errors are swallowed, so a failed read also gives false and the caller falls back to the
        /// local store.
        /// </summary>
        private bool TryGetPropertyValuesFromWebStore(IEnumerable<CitaviSettingsProperty> collection, IEnumerable<CitaviSettingsProperty> localOnly, out IEnumerable<CitaviSettingsPropertyValue> values)
        {
            values = null;
            var store = GetWebStore();
            if (store == null || !store.IsAvailable) return false;
            if (!collection.Except(localOnly).Any()) return false;

            values = GetPropertyValues(collection.Except(localOnly), store, false);

            return values != null;
        }

        /// <summary>
        /// Returns null for an empty collection, or for an error that is swallowed when
        /// throwOnError is false. Only properties whose Key appears in the store's dictionary get
        /// an entry, so SetPropertyValue later gives missing ones their default.
        /// </summary>
        private IEnumerable<CitaviSettingsPropertyValue> GetPropertyValues(IEnumerable<CitaviSettingsProperty> collection, CitaviSettingsStore store, bool throwOnError)
        {
            try
            {
                if (!collection.Any()) return null;

                var serializedValues = store.Read(collection);
                var result = new List<CitaviSettingsPropertyValue>();

                foreach (var property in collection)
                {
                    var settingsPropertyValue = new CitaviSettingsPropertyValue(property);

                    if (serializedValues.TryGetValue(property.Key, out var serializedValue))
                    {
                        settingsPropertyValue.SerializedValue = serializedValue;
                        result.Add(settingsPropertyValue);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                TrackException(e);
                if (throwOnError) throw;
            }
            return null;
        }

        internal async Task<CitaviSettingsPropertyValueCollection> GetPropertyValuesAsync(CitaviSettingsPropertyCollection collection)
        {
            // Same wrapper as the synchronous one, built on the asynchronous read path.
            var properties = await GetPropertyValuesAsync(collection.Cast<CitaviSettingsProperty>());
            var result = new CitaviSettingsPropertyValueCollection();

            foreach (var p in properties)
                result.Add(p);

            return result;
        }

        internal async Task<CitaviSettingsPropertyValue> GetPropertyValueAsync(CitaviSettingsProperty settingsProperty)
        {
            return (await GetPropertyValuesAsync(new List<CitaviSettingsProperty>() { settingsProperty })).FirstOrDefault();
        }

        /// <summary>
        /// Mirrors the synchronous split, but skips the cloud on the first desktop login. The
        /// private reader used here does not short-circuit an empty collection.
        /// </summary>
        internal async Task<IEnumerable<CitaviSettingsPropertyValue>> GetPropertyValuesAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken = default)
        {
            var result = new List<CitaviSettingsPropertyValue>();

            var localOnly = collection.Where(property => property.DesktopOnly || !property.CloudSync);

            // On the first desktop login every property, cloud-synced ones included, is read from
            // the local store.
            var store = CitaviAccount.IsFirstDesktopLogin ? null : GetWebStore();

            if (store != null && store.IsAvailable && collection.Except(localOnly).Any())
            {
                result = await GetPropertyValuesAsync(collection.Except(localOnly), store, false, cancellationToken);

                // A null cloud result, from a swallowed error, goes on to the local read. In that
                // case the full collection is read locally because result is null.
                if (result != null && localOnly.Count() == 0) return result;
            }

            if (LocalStore != null && LocalStore.IsAvailable)
            {
                // ToList turns the joined sequence into a List, so the method keeps returning the
                // List type it declares.
                result = result != null && result.Any()
                    ? result.Concat(await GetPropertyValuesAsync(localOnly, LocalStore, true, cancellationToken)).ToList()
                    : await GetPropertyValuesAsync(collection, LocalStore, true, cancellationToken);

                if (result != null) return result;
            }

            TrackTrace("GetPropertyValues return null", SeverityLevel.Verbose, (PropertiesLogKey, collection.Select((item) => item.Name).ToString(";")));

            // If the local store is missing, whatever the cloud gave is returned; otherwise the
            // result is an empty list.
            return result ?? new List<CitaviSettingsPropertyValue>();
        }

        /// <summary>
        /// Unlike the synchronous reader, this one calls the store even for an empty collection. It
        /// returns null only when an error is swallowed.
        /// </summary>
        private async Task<List<CitaviSettingsPropertyValue>> GetPropertyValuesAsync(IEnumerable<CitaviSettingsProperty> collection, CitaviSettingsStore store, bool throwOnError, CancellationToken cancellationToken)
        {
            try
            {
                var serializedValues = await store.ReadAsync(collection, cancellationToken);
                var result = new List<CitaviSettingsPropertyValue>();

                foreach (var property in collection)
                {
                    var settingsPropertyValue = new CitaviSettingsPropertyValue(property);

                    if (serializedValues.TryGetValue(property.Key, out var serializedValue))
                    {
                        settingsPropertyValue.SerializedValue = serializedValue;
                        result.Add(settingsPropertyValue);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                TrackException(e);
                if (throwOnError) throw;
            }
            return null;
        }

        /// <summary>
        /// Returns a remote setting data store, if possible.
        /// </summary>
        /// <returns></returns>
        public TableStorageSettingsStore GetWebStore()
        {
            try
            {
                if (WebStoreFactory != null)
                    return WebStoreFactory();

                if (Environment.DesignTime)
                    return null;

                switch (SettingsType)
                {
                    case CitaviSettingsType.Engine:
                    case CitaviSettingsType.UI:
                        if (LocalStore is InMemorySettingsStore)
                            return null;
                        if (CitaviAccount.UserInfo == null)
                            return null;

                        // Engine and UI settings share the "Settings" container. When the
                        // signature has to be renewed, the store calls the account's refresh
                        // method.
                        return new TableStorageSettingsStore(CitaviAccount.UserInfo.UserSettingsAccess.Uri, CitaviAccount.UserInfo.UserSettingsAccess.SharedAccessSignature, "Settings", (c) => CitaviAccount.RefreshUserSettingsAccessAsync(c));

                    case CitaviSettingsType.Project:
                        if (Project?.DesktopProjectConfiguration?.CloudProjectInfo?.AccessTokens == null)
                            return null;

                        // The refresh callback reloads the project's access tokens, then reads the
                        // ProjectSettings signature again, so the store receives the reloaded
                        // value.
                        return new TableStorageSettingsStore(Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.ProjectSettings.Uri, Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.ProjectSettings.SharedAccessSignature, ProjectSettings, async (c) =>
                            {
                                await Project.DesktopProjectConfiguration.CloudProjectInfo.LoadAccessTokensAsync(c);
                                return Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.ProjectSettings.SharedAccessSignature;
                            });
                    case CitaviSettingsType.ProjectUser:
                        if (Project?.DesktopProjectConfiguration?.CloudProjectInfo?.AccessTokens == null)
                            return null;

                        // ProjectUser settings are scoped by the signed-in contact's key and use
                        // their own token pair and refresh path.
                        return new TableStorageSettingsStore(Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.ProjectUserSettings.Uri, Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.ProjectUserSettings.SharedAccessSignature, CitaviAccount.ContactKey, async (c) =>
                            {
                                await Project.DesktopProjectConfiguration.CloudProjectInfo.LoadAccessTokensAsync(c);
                                return Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.ProjectUserSettings.SharedAccessSignature;
                            });
                }
            }
            catch (Exception e)
            {
                TrackException(e, SeverityLevel.Warning);
            }

            return null;
        }
        #region Private methods
        /// <summary>
        /// Desktop-type engines get an XML file named after the settings type; for example, UI
        /// gives "UISettings.cus". The file goes in the given folder, or in the configured
        /// user-settings folder when none is given. Volatile engines, or a missing desktop
        /// configuration, get an in-memory store. Any other engine type throws.
        /// </summary>
        private void InitializeUserSettingsProvider(CitaviEngine engine, CitaviSettingsType settingsType, string folder = null)
        {
            SettingsType = settingsType;
            Engine = engine;

            switch (engine.EngineType)
            {
                case CitaviEngineType.Desktop:
                case CitaviEngineType.DesktopCloud:
                case CitaviEngineType.DbServerManager:
                    {
                        var fileName = settingsType.ToString() + "Settings.cus";

                        if (engine.DesktopEngineConfiguration == null)
                        {
                            TrackTrace("InitializeUserSettingsProvider: engine.DesktopEngineConfiguration == null", SeverityLevel.Warning);
                            LocalStore = new InMemorySettingsStore(IdentityType.Windows);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(folder))
                                folder = engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings);

                            var path = Path.Combine(folder, fileName);
                            LocalStore = new XmlSettingsStore(path, IdentityType.Windows);
                            TrackTrace("InitializeUserSettingsProvider (XmlSettingsStore)", SeverityLevel.Verbose, ("Type", SettingsType), ("path", path));
                        }
                    }
                    break;
                case CitaviEngineType.Volatile:
                case CitaviEngineType.DesktopCloudVolatile:
                    LocalStore = new InMemorySettingsStore(IdentityType.Windows);
                    break;

                default:
                    throw new NotImplementedException(
                    $"{nameof(InitializeUserSettingsProvider)} is not implemented for {nameof(CitaviEngineType)}.{engine.EngineType}");
            }

            // Recomputed on every initialisation, so replacing the store through
            // ChangeUserSettingsStoreFilePath updates it.
            _isVolalite = LocalStore is InMemorySettingsStore;
            if (!_isVolalite)
            {
                HookConnectivityRetry();
            }
        }

        /// <summary>
        /// Chooses the project's local store. SQLite and SQL Server use a table named from the
        /// settings type, for example "ProjectUserSettings". Word add-in and volatile projects use
        /// memory. DesktopCloud projects keep no local store, so they depend on the web store.
        /// </summary>
        private void InitializeProjectSettingsProvider(Project project, CitaviSettingsType settingsType)
        {
            switch (project.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                    if (project.DesktopProjectConfiguration == null || project.DesktopProjectConfiguration.SQLiteProjectInfo == null)
                    {
                        LocalStore = new InMemorySettingsStore(IdentityType.Windows);
                    }
                    else
                    {
                        string databaseFilePath = project.DesktopProjectConfiguration.SQLiteProjectInfo.FilePath;
                        LocalStore = new SQLiteSettingsStore(databaseFilePath, settingsType + "Settings");
                        TrackTrace("InitializeProjectSettingsProvider (SQLiteSettingsStore)", SeverityLevel.Verbose, ("Type", SettingsType), ("Path", databaseFilePath));
                    }
                    break;
                case ProjectType.DesktopSqlServer:
                    // The store gets the original connection string. The copy built below is used
                    // only for the trace.
                    var connectionString = project.DesktopProjectConfiguration.SqlServerProjectInfo.ConnectionString;
                    var display = connectionString;
                    try
                    {
                        // The string is normalised, then its Password key is removed before
                        // logging. If parsing fails, an empty string is logged instead of the raw
                        // text.
                        display = new CitaviSqlConnectionStringBuilder(display).ToString(true, Microsoft.Data.SqlClient.PasswordHandling.IncludeForSqlAuthentication);
                        var logBuilder = new SqlConnectionStringBuilder(display);
                        logBuilder.Remove("Password");
                        display = logBuilder.ToString();
                    }
                    catch
                    {
                        // do not log an unparsed connection string, it may contain a password
                        display = string.Empty;
                    }
                    TrackTrace("InitializeProjectSettingsProvider (SqlServerSettingsStore)", SeverityLevel.Verbose, ("Type", SettingsType), ("ConnectionString", display));
                    LocalStore = new SqlServerSettingsStore(connectionString, settingsType + "Settings");
                    break;
                case ProjectType.WordAddIn:
                case ProjectType.Volatile:
                    LocalStore = new InMemorySettingsStore(IdentityType.Windows);
                    break;
                case ProjectType.DesktopCloud:
                    // LocalStore stays null here. Null is not an InMemorySettingsStore, so
                    // _isVolalite becomes false and the connectivity retry is hooked.
                    break;

                default:
                    throw new NotImplementedException(
                    $"{nameof(InitializeProjectSettingsProvider)} is not implemented for {nameof(ProjectType)}.{project.ProjectType}");
            }

            _isVolalite = LocalStore is InMemorySettingsStore;
            if (!_isVolalite)
            {
                HookConnectivityRetry();
            }
        }
        /// <summary>
        /// A loaded value for the property, matched by reference, always wins. Without one, the
        /// current value is kept only if it has already been deserialized; otherwise
        /// SetPropertyValue resets it to the default.
        /// </summary>
        private static bool ShouldKeepDeserializedValue(CitaviSettingsBase setting, CitaviSettingsProperty property, IEnumerable<CitaviSettingsPropertyValue> values)
        {
            if (values.Any((item) => ReferenceEquals(item.Property, property)))
                return false;

            var settingsPropertyvalue = setting.PropertyValues[property.Name];
            return settingsPropertyvalue != null && settingsPropertyvalue.Deserialized;
        }
        /// <summary>
        /// Writes the loaded value or the default into each property, unless the current value is
        /// kept. It then clears every IsDirty flag, so the values just loaded do not count as
        /// pending changes.
        /// </summary>
        private void ApplyLoadedValues(CitaviSettingsBase setting, IEnumerable<CitaviSettingsPropertyValue> values)
        {
            foreach (CitaviSettingsProperty property in setting.Properties)
            {
                if (!ShouldKeepDeserializedValue(setting, property, values))
                {
                    var propertyValue = values.FirstOrDefault((item) => ReferenceEquals(item.Property, property));
                    SetPropertyValue(setting, propertyValue, property);
                }
            }
            foreach (CitaviSettingsPropertyValue propertyValue in setting.PropertyValues)
            {
                propertyValue.IsDirty = false;
            }
        }

        /// <summary>
        /// Gathers the properties of all non-null settings objects into one batch read. This lets
        /// cloud and local stores be queried once instead of once per object. Broadcasting is
        /// suspended while values are applied.
        /// </summary>
        public void ReadSettings(params CitaviSettingsBase[] settings)
        {
            if (FetchType == SettingsFetchType.Lazy)
                return;

            try
            {
                var collection = new List<CitaviSettingsProperty>();

                foreach (var setting in settings)
                {
                    if (setting != null)
                    {
                        setting.SuspendBroadcasting();
                        foreach (CitaviSettingsProperty property in setting.Properties)
                            collection.Add(property);
                    }
                }

                var values = GetPropertyValues(collection);

                foreach (var setting in settings)
                {
                    if (setting != null)
                    {
                        ApplyLoadedValues(setting, values);
                    }
                }
            }
            finally
            {
                // Runs even when the read throws, so no settings object is left with broadcasting
                // suspended.
                settings.ForEach((setting) => setting?.ResumeBroadcasting());
            }
        }
        /// <summary>
        /// Reads only the given properties into one settings object. Broadcasting is not suspended,
        /// and only these properties have their dirty flags cleared.
        /// </summary>
        public void ReadProperties(CitaviSettingsBase setting, params CitaviSettingsProperty[] collection)
        {
            var values = GetPropertyValues(collection);
            foreach (CitaviSettingsProperty property in collection)
            {
                if (!ShouldKeepDeserializedValue(setting, property, values))
                {
                    var propertyValue = values.FirstOrDefault((item) => ReferenceEquals(item.Property, property));
                    SetPropertyValue(setting, propertyValue, property);
                }
            }

            foreach (CitaviSettingsProperty property in collection)
            {
                // The setting's own entry may be missing from PropertyValues, hence the null
                // check.
                var propertyValue = setting.PropertyValues[property.Name];

                if (propertyValue != null)
                    propertyValue.IsDirty = false;
            }
        }

        /// <summary>
        /// Same flow as ReadSettings, but it always reads, whatever the FetchType, and it honours
        /// cancellation.
        /// </summary>
        public async Task ReadSettingsAsync(CancellationToken cancellationToken, params CitaviSettingsBase[] settings)
        {
            try
            {
                var collection = new List<CitaviSettingsProperty>();

                foreach (var setting in settings)
                {
                    if (setting != null)
                    {
                        setting.SuspendBroadcasting();
                        foreach (CitaviSettingsProperty property in setting.Properties)
                            collection.Add(property);
                    }
                }

                var values = await GetPropertyValuesAsync(collection, cancellationToken);

                foreach (var setting in settings)
                {
                    if (setting != null)
                    {
                        ApplyLoadedValues(setting, values);
                    }
                }
            }
            finally
            {
                settings.ForEach((setting) => setting?.ResumeBroadcasting());
            }
        }
        /// <summary>
        /// Asynchronous counterpart of ReadProperties, with the same rules for keeping values and
        /// clearing dirty flags.
        /// </summary>
        public async Task ReadPropertiesAsync(CancellationToken cancellationToken, CitaviSettingsBase setting, params CitaviSettingsProperty[] collection)
        {
            var values = await GetPropertyValuesAsync(collection, cancellationToken);

            foreach (CitaviSettingsProperty property in collection)
            {
                if (!ShouldKeepDeserializedValue(setting, property, values))
                {
                    var propertyValue = values.FirstOrDefault((item) => ReferenceEquals(item.Property, property));
                    SetPropertyValue(setting, propertyValue, property);
                }
            }

            foreach (CitaviSettingsProperty property in collection)
            {
                var propertyValue = setting.PropertyValues[property.Name];

                if (propertyValue != null)
                    propertyValue.IsDirty = false;
            }
        }

        /// <summary>
        /// A writable CLR property is set by reflection; any other property goes through the
        /// settings indexer. A missing loaded value gives the default, except for TelemetryScope on
        /// an in-memory provider. After a loaded value is applied, its SerializedValue is copied
        /// onto the setting's own entry as well.
        /// </summary>
        private void SetPropertyValue(CitaviSettingsBase setting, CitaviSettingsPropertyValue settingsPropertyValue, CitaviSettingsProperty property)
        {
            if (property == null) return;
            if (property.PropertyInfo != null && property.PropertyInfo.CanWrite)
            {
                try
                {
                    if (settingsPropertyValue == null)
                    {
                        if (_isVolalite && property.Name == "TelemetryScope")
                        {
                            // the scope setting and applied config is missing, prefer what is already applied
                            return;
                        }
                        property.PropertyInfo.SetValue(setting, property.DefaultValue);
                    }
                    else
                    {
                        property.PropertyInfo.SetValue(setting, settingsPropertyValue.PropertyValue);
                        var settingValue = setting.PropertyValues[property.Name];
                        if (settingValue != null)
                        {
                            settingValue.SerializedValue = settingsPropertyValue.SerializedValue;
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed reflection set is tracked and handled here, and the property falls
                    // back to its default through the indexer.
                    TrackException(e, SeverityLevel.Error, ExceptionFlow.Eat, ("property", property.Name));
                    setting[property.Name] = property.DefaultValue;
                }
            }
            else
            {
                // The TelemetryScope exception applies only to the reflection path; here a missing
                // value always gives the default.
                if (settingsPropertyValue == null)
                    setting[property.Name] = property.DefaultValue;
                else
                {
                    setting[property.Name] = settingsPropertyValue.PropertyValue;
                    var settingValue = setting.PropertyValues[property.Name];
                    if (settingValue != null)
                    {
                        settingValue.SerializedValue = settingsPropertyValue.SerializedValue;
                    }
                }
            }
        }
        /// <summary>
        /// The cloud batch is the cloud-synced values plus earlier failures. Grouping by
        /// Property.Key keeps the first value per key, so a new value replaces an older failed one.
        /// For example, failed [X(old)] plus new [X(new), Y] gives [X(new), Y]. Then the whole
        /// collection is written locally, and local errors are rethrown.
        /// </summary>
        internal void WritePropertyValues(IEnumerable<CitaviSettingsPropertyValue> collection)
        {
            var localOnly = collection.Where(propertyValue => propertyValue.Property.DesktopOnly || !propertyValue.Property.CloudSync);

            var store = GetWebStore();

            if (store != null)
            {
                var dirty = collection.Except(localOnly).Union(_failedWebStoreSettings).GroupBy(value => value.Property.Key).Select(group => group.First()).ToList();
                // When no network is available, the cloud write is not attempted; the batch is
                // kept for retry.
                if (!NetworkInformation.IsNetworkAvailable || !WritePropertyValues(dirty, store, false))
                {
                    _failedWebStoreSettings = dirty;
                }
                else
                {
                    _failedWebStoreSettings = new List<CitaviSettingsPropertyValue>();
                }
            }

            WritePropertyValues(collection, LocalStore, true);
        }
        /// <summary>
        /// Asynchronous version of the split write, with the same retry bookkeeping and the same
        /// local write of the full collection at the end.
        /// </summary>
        internal async Task WritePropertyValuesAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
        {
            var localOnly = collection.Where(propertyValue => propertyValue.Property.DesktopOnly || !propertyValue.Property.CloudSync);

            var store = GetWebStore();

            if (store != null)
            {
                var dirty = collection.Except(localOnly).Union(_failedWebStoreSettings).GroupBy(value => value.Property.Key).Select(group => group.First()).ToList();
                if (!NetworkInformation.IsNetworkAvailable || !(await WritePropertyValuesAsync(dirty, store, false, cancellationToken)))
                {
                    _failedWebStoreSettings = dirty;
                }
                else
                {
                    _failedWebStoreSettings = new List<CitaviSettingsPropertyValue>();
                }
            }

            await WritePropertyValuesAsync(collection, LocalStore, true, cancellationToken);
        }

        /// <summary>
        /// A null store or an empty collection counts as success. For the table store, a short
        /// write gives false, and a complete write may broadcast. Cancellation gives false even
        /// when throwOnError is true. Other errors are rethrown only when throwOnError is true.
        /// </summary>
        internal async Task<bool> WritePropertyValuesAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CitaviSettingsStore store, bool throwOnError, CancellationToken cancellationToken)
        {
            if (store == null || !collection.Any()) return true;
            try
            {
                var written = await store.WriteAsync(collection);
                if (store is TableStorageSettingsStore)
                {
                    switch (EvaluateTableStorageWrite(written, collection))
                    {
                        case PostWriteAction.Failed:
                            return false;
                        case PostWriteAction.Broadcast:
                            await BroadcastSettingChangeAsync(collection);
                            break;
                    }
                }
                return true;
            }
            catch (TaskCanceledException e)
            {
                TrackException(e, severity: SeverityLevel.Information);
                return false;
            }
            catch (Exception e)
            {
                TrackException(e, SeverityLevel.Warning);
                if (throwOnError) throw;
            }
            return false;
        }

        /// <summary>
        /// Synchronous version of the write. It starts the broadcast without waiting for it, so
        /// this method can return while posts are still being sent.
        /// </summary>
        internal bool WritePropertyValues(IEnumerable<CitaviSettingsPropertyValue> collection, CitaviSettingsStore store, bool throwOnError)
        {
            if (store == null || !collection.Any()) return true;
            try
            {
                var written = store.Write(collection);
                if (store is TableStorageSettingsStore)
                {
                    switch (EvaluateTableStorageWrite(written, collection))
                    {
                        case PostWriteAction.Failed:
                            return false;
                        case PostWriteAction.Broadcast:
                            BroadcastSettingChangeAsync(collection);
                            break;
                    }
                }
                return true;
            }
            catch (TaskCanceledException e)
            {
                TrackException(e, severity: SeverityLevel.Information);
                return false;
            }
            catch (Exception e)
            {
                TrackException(e, SeverityLevel.Warning);
                if (throwOnError) throw;
            }
            return false;
        }

        /// <summary>
        /// A write counts as complete when the reported count reaches the number of values. For
        /// example, 2 written out of 3 logs a warning naming all three properties and returns
        /// false.
        /// </summary>
        private bool IsCompleteTableStorageWrite(int written, IEnumerable<CitaviSettingsPropertyValue> collection)
        {
            var expected = collection.Count();
            if (written >= expected) return true;

            TrackTrace($"TableStorage settings write short: {written}/{expected}", SeverityLevel.Warning,
                ("SettingsType", SettingsType),
                (PropertiesLogKey, collection.Select((item) => item.Name).ToString(";")));
            return false;
        }

        /// <summary>
        /// Checks are made in order: a short write fails; a UI provider skips; a project with an
        /// empty key or a non-cloud project skips; otherwise it broadcasts. Engine providers have
        /// no Project, so a complete Engine write always broadcasts.
        /// </summary>
        private PostWriteAction EvaluateTableStorageWrite(int written, IEnumerable<CitaviSettingsPropertyValue> collection)
        {
            if (!IsCompleteTableStorageWrite(written, collection))
                return PostWriteAction.Failed;

            if (SettingsType != CitaviSettingsType.Engine && SettingsType != CitaviSettingsType.ProjectUser && SettingsType != CitaviSettingsType.Project)
                return PostWriteAction.Skip;

            if (Project != null && string.IsNullOrEmpty(Project.Key))
                return PostWriteAction.Skip;

            if (Project != null && Project.ProjectType != ProjectType.DesktopCloud)
                return PostWriteAction.Skip;

            return PostWriteAction.Broadcast;
        }

        private void HookConnectivityRetry()
        {
            if (_connectivityHooked) return;
            _connectivityHooked = true;
            AblyConnectivity.ConnectivityChanged += OnConnectivityChangedRetryFailed;
        }

        private void UnhookConnectivityRetry()
        {
            if (!_connectivityHooked) return;
            _connectivityHooked = false;
            AblyConnectivity.ConnectivityChanged -= OnConnectivityChangedRetryFailed;
        }

        /// <summary>
        /// Retries only after the connection comes back, and only while values are pending. The
        /// retry task is started without waiting for it.
        /// </summary>
        private void OnConnectivityChangedRetryFailed(object sender, CloudConnectivityChangedEventArgs e)
        {
            if (_disposed) return;
            if (e.NewState != CloudConnectivityState.Connected) return;
            if (_failedWebStoreSettings.Count == 0) return;

            RetryFailedWebStoreSettingsAsync(CancellationToken.None);
        }

        /// <summary>
        /// Takes a snapshot of the pending list before the write. On success, only the snapshot's
        /// entries are removed from the current list, so values added by a write that replaced the
        /// list in the meantime stay queued. A failure or a missing web store leaves everything
        /// pending.
        /// </summary>
        internal async Task RetryFailedWebStoreSettingsAsync(CancellationToken cancellationToken)
        {
            var pending = _failedWebStoreSettings;
            if (pending == null || pending.Count == 0) return;
            var store = GetWebStore();
            if (store == null) return;
            var written = await WritePropertyValuesAsync(pending, store, false, cancellationToken);
            if (written)
            {
                _failedWebStoreSettings = _failedWebStoreSettings.Except(pending).ToList();
            }
        }

        /// <summary>
        /// Copies a local boolean value to the cloud only when both stores are available, the
        /// property is CloudSync, and the cloud holds no entry for it. For example, local true with
        /// no cloud row gets written; local false or a non-boolean value is left alone. All errors
        /// are tracked as warnings.
        /// </summary>
        internal async Task MigrateLocalValueToCloudIfMissingAsync(CitaviSettingsBase setting, string propertyName, CancellationToken cancellationToken)
        {
            try
            {
                var store = GetWebStore();
                if (store == null || !store.IsAvailable) return;
                if (LocalStore == null || !LocalStore.IsAvailable) return;

                var property = setting?.Properties[propertyName];
                if (property == null || !property.CloudSync) return;

                var properties = new[] { property };
                var cloudValues = await store.ReadOrThrowAsync(properties, cancellationToken);
                // Null or any existing cloud entry ends the migration, so a value already in the
                // cloud is never overwritten.
                if (cloudValues == null || cloudValues.Count > 0) return;

                var localValues = await GetPropertyValuesAsync(properties, LocalStore, false, cancellationToken);
                var localValue = localValues?.FirstOrDefault();
                if (localValue == null) return;
                if (!(localValue.PropertyValue is bool on) || !on) return;

                localValue.IsDirty = true;
                // Marked dirty and written through the normal split path, so the value reaches
                // both the cloud and the local store.
                await WritePropertyValuesAsync(new List<CitaviSettingsPropertyValue>() { localValue }, cancellationToken);

                setting.SuspendBroadcasting();
                try
                {
                    // The property is read back with broadcasting suspended, so that reloading the
                    // migrated value does not set off a broadcast.
                    await ReadPropertiesAsync(cancellationToken, setting, property);
                }
                finally
                {
                    setting.ResumeBroadcasting();
                }
            }
            catch (Exception e)
            {
                TrackException(e, severity: SeverityLevel.Warning);
            }
        }

        /// <summary>
        /// Stores the setting property values.
        /// </summary>
        /// <remarks>
        ///  For internal purposes only.
        /// </remarks>
        /// <param name="store">The setting store.</param>
        /// <param name="ignoreDirtyState">If set to <c>true</c> [ignore dirty state].</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task WriteSettingsAsync(CitaviSettingsStore store, bool ignoreDirtyState, CancellationToken cancellationToken, params CitaviSettingsBase[] settings) 
        {
            // A deferred query over all property values of the non-null settings. The IsDirty
            // filter below is evaluated again on each enumeration.
            var values = settings.Where((setting) => setting != null).SelectMany((setting) => setting.PropertyValues, (setting, propertyValue) => propertyValue);

            if (!ignoreDirtyState)
            {
                // Refreshes each dirty state before filtering, so that only values that really
                // changed are written.
                foreach (var value in values)
                    value.RefreshDirtyState(skipIfDirty: false);

                values = values.Where((propertyValue) => propertyValue.IsDirty);
            }

            // Without an explicit store, the normal split write with its retry bookkeeping is
            // used. An explicit store gets every value, and its errors are rethrown.
            if (store == null)
                await WritePropertyValuesAsync(values, cancellationToken);
            else
                await WritePropertyValuesAsync(values, store, true, cancellationToken);

            // Runs only after a successful write. If a write throws, the dirty flags stay set.
            foreach (var value in values)
                value.IsDirty = false;
        }

        /// <summary>
        /// Outcome of a table-store write: Failed makes the writer return false, Skip counts as
        /// success without a broadcast, and Broadcast posts the change.
        /// </summary>
        private enum PostWriteAction
        {
            Failed,
            Skip,
            Broadcast
        }

        #endregion
    }
}
