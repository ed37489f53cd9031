/*
 * Holds the client-side state of one cloud project and talks to the project's web API over HTTP.
 * The constructor parses the connection string. InitializeAsync then creates the project and
 * search HTTP clients; the data center is resolved first because both clients are built from it.
 * It reads role, permissions, project info, size and search version online, or falls back to the
 * local cache info when offline or disconnected. Access tokens and a temporary blob container are
 * fetched on demand and reused until they age out. Push-style callbacks keep chat messages, the
 * active user list and the save-lock state current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
    public class CloudProjectInfo
    {
        /// <summary>
        /// Guarded by _accessTokensLock. Replacing it through AccessTokens also drops _container,
        /// so the blob client is rebuilt with the new shared access signature.
        /// </summary>
        private AzureProjectAccess _accessTokens;
        /// <summary>
        /// Built lazily by Container from the current access tokens; null means it is rebuilt on
        /// the next read.
        /// </summary>
        private BlobContainerClient _container;
        private HttpClient _coudSearchWebApiClient;
        /// <summary>
        /// Registry subkey path under the current user where the date of the last fair-use warning
        /// is kept.
        /// </summary>
        private const string LastFairUseViolationWarningKey = @"Software\ZenlaNia Software\Citavi 7\";
        private HttpClient _webClient;

        /// <summary>
        /// Null until CheckProjectMinClientVersion has a server answer; after that the first result
        /// is returned without asking again.
        /// </summary>
        private bool? checkProjectMinClientVersionResult;

        /// <summary>
        /// Reused for 12 hours after _containerCreationDate; both fields are read and written only
        /// while _semaphoreSlim is held.
        /// </summary>
        private AzureBlobAccess _tempContainerAccess;
        private DateTime _containerCreationDate;

        /// <summary>
        /// Tokens older than this many hours are reloaded by EnsureAccessTokenIsValidAsync.
        /// </summary>
        private const int _accessTokenLifeTimeInHours = 10;
        private readonly object _accessTokensLock = new object();
        /// <summary>
        /// Set only after a successful LoadAccessTokensAsync; null means tokens were never loaded.
        /// </summary>
        private DateTime? _accessTokenTimeStamp;

        /// <summary>
        /// The list of chat messages.
        /// </summary>
        public List<ChatMessage> ChatMessages { get; } = new List<ChatMessage>();

        /// <summary>
        /// The user infos.
        /// </summary>
        public CloudUserInfos UserInfos { get; } = new CloudUserInfos();
        
        #region Constructor

        internal CloudProjectInfo(DesktopProjectConfiguration configuration, string connectionString)
        {
            // The configuration is stored before validation, so it is available even when the
            // connection string is rejected.
            DesktopProjectConfiguration = configuration;
            // Success stays false on both failure paths, and ErrorMessage carries the reason shown
            // to the user.
            if (string.IsNullOrEmpty(connectionString))
            {
                ErrorMessage = Strings.SqlServerInfo_IllegalConnectionString;
                return;
            }
            try
            {
                // CloudCSBuilder parses the string; the normalized string and its key are stored,
                // and the key identifies the project in all later API calls.
                var scb = new CloudCSBuilder(connectionString);
                ConnectionString = scb.ConnectionString;
                ConnectionIdentifier = scb.Key;
                Success = true;
            }
            catch (Exception ex)
            {
                // A parse failure is tracked here and not thrown, so callers must check Success.
                ex.Track(HandledAt.TopOfStack);
                ErrorMessage = Strings.SqlServerInfo_IllegalConnectionString;
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The cloud project access tokens.
        /// </summary>
        public AzureProjectAccess AccessTokens
        {
            get
            {
                lock (_accessTokensLock)
                {
                    return _accessTokens;
                }
            }
            internal set
            {
                lock (_accessTokensLock)
                {
                    _accessTokens = value;
                    // Clearing the cached blob client inside the same lock keeps it from outliving
                    // the tokens whose signature it was built with.
                    _container = null;
                }
            }
        }

        /// <summary>
        /// Contains the contact key of the user that has blocked the project.
        /// </summary>
        internal string BlockedByContactKey { get; set; }

        /// <summary>
        /// The metadata container client.
        /// </summary>
        public BlobContainerClient Container => LazyInitializer.EnsureInitialized(ref _container, () => new BlobContainerClient(new Uri(AccessTokens.Container.Uri + AccessTokens.Container.SharedAccessSignature)));

        /// <summary>
        /// Contains the inforamtion of the Connection of the cloud project entry.
        /// </summary>
        public string ConnectionIdentifier { get; private set; }
        /// <summary>
        /// The connection string as re-emitted by CloudCSBuilder, not the raw input.
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Filled from the server's project info in UpdateProjectInfoAsync.
        /// </summary>
        public string CloudDbName { get; internal set; }

        /// <summary>
        /// The client to the Citavi Web API.
        /// </summary>
        public HttpClient CloudSearchWebApiClient => _coudSearchWebApiClient;

        /// <summary>
        /// The data center for the cloud project.
        /// </summary>
        public DataCenter DataCenter { get; private set; }

        /// <summary>
        /// The data cloud project data center short name.
        /// </summary>
        public string DataCenterShortName { get; private set; }

        /// <summary>
        /// The cloud project configuration.
        /// </summary>
        public DesktopProjectConfiguration DesktopProjectConfiguration { get; internal set; }

        /// <summary>
        /// Contains the human readable error message.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// If true the cloud project data should not be cached. The previous shared cache will be deleted.
        /// </summary>
        public bool DontCache { get; set; } = false;

        /// <summary>
        /// Indicates that the project is an empty project in the cloud.
        /// </summary>
        public bool IsEmptyProject { get; internal set; } = false;

        /// <summary>
        /// True only when a size is known and exceeds 5000 MB. For example, 5000.5 gives true,
        /// exactly 5000 gives false, and an unknown (null) size gives false.
        /// </summary>
        internal bool IsFairUseVialotation
        {
            get
            {
                if (ProjectSizeInMb != null)
                {
                    return ProjectSizeInMb > 5000d;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates if other creating a user is blocking the saving of the project.
        /// </summary>
        public bool IsSaveDisabledByAnotherUser { get; internal set; }

        private DateTime? LastFairUseViolationWarning
        {
            // Yields null when the registry value is absent, which
            // NeedDisplayFairUseVialotationWarning treats as "never warned".
            get => RegistryUtility.GetFromRegistryOrDefault<DateTime?>(LastFairUseViolationWarningKey, "LastFairUseViolationWarning", null);
            set
            {
                using (var ky = Registry.CurrentUser.CreateSubKey(LastFairUseViolationWarningKey))
                {
                    // The setter requires a non-null value and stores the date as an
                    // invariant-culture string, so it reads back the same under any UI culture.
                    ky.SetValue("LastFairUseViolationWarning", value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.String);
                }
            }
        }


        /// <summary>
        /// Reading this has a side effect: a true result records today as the last warning date. It
        /// therefore answers true at most once per seven days.
        /// </summary>
        public bool NeedDisplayFairUseVialotationWarning
        {
            get
            {
                // For example, if the last warning was on the 1st, reads on the 2nd through the
                // 7th give false, and the first read on the 8th or later gives true and resets the
                // date.
                if (LastFairUseViolationWarning == null || LastFairUseViolationWarning.Value.AddDays(7) <= DateTime.Today)
                {
                    LastFairUseViolationWarning = DateTime.Today;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The user info of the user that cloud projected has blocked.
        /// </summary>
        public DesktopCloudUserInfo SaveDisabledBy => UserInfos.FirstOrDefault((i) => i.ContactKey == BlockedByContactKey);

        /// <summary>
        /// Indicates if this project info is valid.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// The client to the Citavi Web API.
        /// </summary>
        public HttpClient WebApiClient => _webClient;

        /// <summary>
        /// Set from the server's project info; UpdateProjectInfoAsync sets it to true when that
        /// request fails.
        /// </summary>
        public bool AllowShareWithNVivo { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds the current client to the cloud project. You have to connect to Ably for project first!
        /// </summary>
        public async Task AddAsProjectUser()
        {
            // Returns without posting when disconnected; CheckConnectedToCloud has already set
            // ErrorMessage.
            if (!CheckConnectedToCloud()) return;
            try
            {
                // Sends the realtime connection id with editing status; the server answers with
                // the project's current user list.
                var usersResponse = await CitaviWebApiClient.PostToCitaviApiAsJsonAsync(WebApiClient, "addCloudProjectUser", JObject.FromObject(new
                {
                    connectionId = CitaviEngine.AblyClient.ConnectionId,
                    isEditing = true,
                }), true);

                var updatedUsers = await usersResponse.Content.ReadAsAsync<IEnumerable<DesktopCloudUserInfo>>();
                // Each returned user is added through AddInternal, so UserInfos picks up the whole
                // list the server returned.
                updatedUsers.ForEach(i => UserInfos.AddInternal(i));
            }
            catch (NotConnectedToCloudException error)
            {
                error.Track();
            }
        }

        /// <summary>
        /// Checks the cloud search version.
        /// </summary>
        /// <returns></returns>
        public async Task CheckCloudSearchVersionAsync()
        {
            try
            {
                // EnsureSuccessStatusCode turns a non-success status into an exception, which the
                // general handler below tracks.
                var response = await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, "CheckCloudSearchVersion", true).ConfigureAwait(true);
                response.EnsureSuccessStatusCode();
            }
            catch (NotConnectedToCloudException ex)
            {
                // Not being connected is tracked and swallowed here, so the version check is
                // skipped silently while offline.
                ex.Track();
                return;
            }
            catch (Exception ex)
            {
                ex.Track(HandledAt.ReThrow);
            }
        }

        /// <summary>
        /// Updates the Cloud Project info.
        /// </summary>
        public async Task UpdateProjectInfoAsync()
        {
            try
            {
                // The response is read as the server-side project info type, which shares this
                // class's name but lives in another namespace.
                var response = await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, "GetProjectInfo", true);
                var cloudProjectInfo = await response.Content.ReadAsAsync<ZenlaNia.Azure.CloudProjectInfo>();
                IsSaveDisabledByAnotherUser = cloudProjectInfo.IsProjectSaveLocked;
                BlockedByContactKey = cloudProjectInfo.ProjectSaveLockedBy;
                CloudDbName = cloudProjectInfo.CloudDbName;
                AllowShareWithNVivo = cloudProjectInfo.AllowShareWithNVivo;
                // The server's changeset goes to the persistence manager only when a project is
                // loaded; the null-conditional skips it otherwise.
                DesktopProjectConfiguration.Project?.PersistenceManager.UpdateLocalRepositoryCallback(cloudProjectInfo.Changeset);
            }
            catch (Exception ex) 
            {
                // The sharing permission flag is set to true before the error is tracked, so a
                // failed lookup leaves sharing enabled.
                AllowShareWithNVivo = true;
                ex.Track(HandledAt.ReThrow);
            }
        }

        public bool CheckOfflineMode()
        {
            // ErrorMessage is set only when offline mode is active; the result simply mirrors the
            // engine flag.
            if (CitaviEngine.IsOfflineModeActive) ErrorMessage = Strings.OpenCloudProjectDisableOfflineMode;
            return CitaviEngine.IsOfflineModeActive;
        }

        public bool CheckConnectedToCloud()
        {
            // Anything other than Connected, including transitional states, counts as not
            // connected; the state is traced for diagnostics.
            if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected)
            {
                $"CloudConnectivity.CurrentConnectivityState: {AblyConnectivity.CurrentConnectivityState}".TrackTrace();
                ErrorMessage = Strings.OpenCloudProjectNotConnectedToCloudErrorMessage;
                return false;
            }
            return true;
        }

        public bool CheckCacheAvailable()
        {
            // The cache counts as available when the entry for this project differs from the Empty
            // sentinel.
            var renew = LocalCacheInfo.Instance[ConnectionIdentifier] != LocalProjectCacheInfo.Empty;
            if (!renew) ErrorMessage = Strings.OpenCloudProjectOfflineNotCached;
            return renew;
        }

        public Task EnsureAccessTokenIsValidAsync(CancellationToken cancellationToken = default)
        {
            // Example: tokens loaded at 08:00 are reloaded by any call at 18:00 or later, and
            // calls before that return a completed task without a request.
            if(_accessTokenTimeStamp == null || _accessTokenTimeStamp.Value.AddHours(_accessTokenLifeTimeInHours) <= DateTime.Now)
            {
                return LoadAccessTokensAsync(cancellationToken);
            }
            return Task.CompletedTask;
        }

        public async Task<bool> CheckProjectMinClientVersion()
        {
            try
            {
                // A cached answer is returned without a request, so the server is asked at most
                // once per successful check.
                if (checkProjectMinClientVersionResult != null)
                    return (bool)checkProjectMinClientVersionResult;

                // The web client may not exist yet when this runs before InitializeAsync, so it is
                // created on demand.
                if (WebApiClient == null)
                    await CreateWebClientAsync();
                var response = await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, "GetProjectMinClientVersion", true);
                var version = await response.Content.ReadAsStringAsync();
                // The server returns the version as a JSON string, so quotes are stripped first.
                // For example, "7.1.0" in quotes becomes 7.1.0; the result is true when that is
                // not newer than this client.
                checkProjectMinClientVersionResult = Version.Parse(version.Replace("\"", "")) <= Environment.InformationalVersion;

                if (!(bool)checkProjectMinClientVersionResult) ErrorMessage = Strings.ProjectIsFromNewerVersion;
                return (bool)checkProjectMinClientVersionResult;
            }
            catch (NotConnectedToCloudException)
            {
                // Connectivity and other errors report true, so a failed check never blocks
                // opening the project; the result is not cached in that case.
                return true;
            }
            catch (Exception ex)
            {
                ex.Track();
                return true;
            }
        }

        private async Task CreateWebClientAsync()
        {
            await CreateWebClientAsync(ConnectionIdentifier);
        }

        public async Task CreateWebClientAsync(string projectKey)
        {
            // The client is created once; later calls return at once, even with a different key.
            if (_webClient != null) return;
            // The data center short name must be known first because the client's address is built
            // from it.
            if (string.IsNullOrEmpty(DataCenterShortName))
            {
                await UpdateProjectEntryDataCenter();
            }

            _webClient = CitaviWebApiClient.CreateProjectClient(ConnectionIdentifier, DataCenterShortName);
            $"Project-Authority: {_webClient.BaseAddress.ToString()}".TrackTrace();
        }

        private async Task CreateCloudSearchWebApiClientAsync()
        {
            // Same pattern as the project client: created once, and only after the data center is
            // resolved.
            if (_coudSearchWebApiClient != null) return;
            if (string.IsNullOrEmpty(DataCenterShortName))
            {
                await UpdateProjectEntryDataCenter();
            }

            _coudSearchWebApiClient = CitaviWebApiClient.CreateSearchClient(ConnectionIdentifier, DataCenterShortName);
            $"Search-Authority: {_coudSearchWebApiClient.BaseAddress.ToString()}".TrackTrace();
        }

        /// <summary>
        /// Retrieves the connectionstring to a cloud project from a *.ctau or *.ctauc file.
        /// </summary>
        /// <param name="input">A stream to the *.ctau or *.ctauc file.</param>
        /// <returns></returns>
        public static string GetConnectionStringFromFile(System.IO.Stream input)
        {
            // Scans the XML for the first element named ConnectionString and returns its value
            // attribute; other attributes on that element are skipped.
            using (var reader = System.Xml.XmlReader.Create(input))
            {
                while (System.Xml.XmlReaderUtility.ReadToElement(reader))
                {
                    if (reader.Name != "ConnectionString") continue;
                    while (reader.MoveToNextAttribute())
                    {
                        if (reader.Name == "value")
                        {
                            return reader.ReadContentAsString();
                        }
                    }
                }
            }
            // An empty string, not null, signals that no matching element or attribute was found.
            return string.Empty;
        }

        /// <summary>
        /// Updates data center for cloud project entry.
        /// </summary>
        public async Task UpdateProjectEntryDataCenter()
        {
            try
            {
                // The lookup goes through the account's own data center because the project's data
                // center is what is being resolved.
                using (var client = CitaviWebApiClient.CreateProjectClient(ConnectionIdentifier, CitaviAccount.DataCenterShortName))
                {
                    var response = await client.GetAsync("GetProjectDataCenter");
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsStringAsync();
                        var jObject = JsonConvert.DeserializeObject<JObject>(content);
                        if (jObject["DataCenterShortName"] != null)
                        {
                            // Each field is taken only when present; a missing DataCenter or an
                            // unknown enum name leaves the previous DataCenter value.
                            DataCenterShortName = jObject["DataCenterShortName"].Value<string>();
                        }
                        if (jObject["DataCenter"] != null && Enum.TryParse(jObject["DataCenter"].Value<string>(), out DataCenter dataCenter))
                        {
                            DataCenter = dataCenter;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Track(HandledAt.ReThrow);
            }

            //Fallback / Default
            if (string.IsNullOrEmpty(DataCenterShortName))
            {
                this.DataCenterShortName = "euw";
                this.DataCenter = DataCenter.WestEurope;
            }
           
            $"DataCenter: {DataCenter}".TrackTrace();
            $"DataCenterShortName: {DataCenterShortName}".TrackTrace();
        }

        public async Task GetProjectSizeInMbAsync(bool forceRefresh = false)
        {
            try
            {
                // forceRefresh is passed through as a query parameter for the server to handle.
                var response = await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, $"GetProjectSize?forceRefresh={forceRefresh}", true);
                var projectSizeInMb = await response.Content.ReadAsAsync<double>();
                ProjectSizeInMb = projectSizeInMb;
            }
            catch (NotConnectedToCloudException error)
            {
                // A connectivity failure keeps the previously known size.
                error.Track(HandledAt.UI);
            }
            catch (Exception ex)
            {
                ex.Track();
                // Any other failure resets the size to unknown, which makes IsFairUseVialotation
                // false.
                ProjectSizeInMb = null;
            }
        }

        public async Task<long> GetCloudSpaceUserStatistic(bool forceRefresh = false)
        {
            // Instance wrapper over the static method; it uses the account-wide client, not this
            // project's.
            return await GetCloudSpaceUserStatisticAsync(forceRefresh);
        }

        public static async Task<long> GetCloudSpaceUserStatisticAsync(bool forceRefresh = false)
        {
            try
            {
                var response = await CitaviWebApiClient.GetFromCitaviApiAsync(CitaviAccount.WebApiClient, $"GetCloudSpaceUserStatistic?forceRefresh={forceRefresh}", true);
                var bytes = response.Content.ReadAsStringAsync();
                JToken config = JToken.Parse(await bytes);
                // Returns the FreeBytes value, or 0 when the field is absent; callers cannot tell
                // this 0 from a real zero or from the error paths below.
                return config["FreeBytes"] != null ? JsonConvert.DeserializeObject<long>(config["FreeBytes"].ToString()) : 0;
            }
            catch (NotConnectedToCloudException error)
            {
                error.Track(HandledAt.UI);
                return 0;
            }
            catch (Exception ex)
            {
                ex.Track();
                return 0;
            }
        }

        public void CloudSpaceExceeded()
        {
            // Requires a loaded project in the configuration; the project is passed to its own
            // handler as the sender.
            DesktopProjectConfiguration.Project.OnCloudSpaceExceeded(DesktopProjectConfiguration.Project);
        }

        /// <summary>
        /// Gets the cloud project's project size in MB.
        /// </summary>
        public double? ProjectSizeInMb { get; private set; }

        /// <summary>
        /// Allows one caller at a time into GetTemporaryContainerAsync, so concurrent callers never
        /// request two containers.
        /// </summary>
        private SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);

        internal async Task<AzureBlobAccess> GetTemporaryContainerAsync()
        {
            await _semaphoreSlim.WaitAsync();
            try
            {
                // A new container is requested when none is cached or the cached one is more than
                // 12 hours old. For example, one fetched at 06:00 is reused until 18:00.
                if (_tempContainerAccess == null || DateTime.Now.AddHours(-12) > _containerCreationDate)
                {
                    _tempContainerAccess = await (await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, "getTemporaryContainer", true)).Content.ReadAsAsync<AzureBlobAccess>();
                    _containerCreationDate = DateTime.Now;
                }

                return _tempContainerAccess;
            }
            finally
            {
                // Released in finally so a failed request does not leave later callers waiting
                // forever.
                _semaphoreSlim.Release();
            }
        }

        public async Task InitializeAsync(CancellationToken cancellationToken, bool loadAccessTokens = false)
        {
            // Both HTTP clients are created before the connectivity check, so they exist even for
            // projects opened offline.
            if (WebApiClient == null)
                await CreateWebClientAsync();

            if (CloudSearchWebApiClient == null)
                await CreateCloudSearchWebApiClientAsync();

            // Short-circuit order matters: when offline mode is active, CheckConnectedToCloud is
            // not called, and ErrorMessage keeps the offline message.
            if (!CheckOfflineMode() && CheckConnectedToCloud())
            {
                // A new empty cloud project has no role on the server yet, so its creator is
                // treated as owner without a request.
                if (!IsEmptyProject)
                {
                    var client = WebApiClient;
                    var response = await CitaviWebApiClient.GetFromCitaviApiAsync(client, "GetProjectRole", true);
                    var cloudProjectRole = await response.Content.ReadAsAsync<CloudProjectRole>();
                    // A missing role from the server becomes the enum's default value.
                    DesktopProjectConfiguration.ProjectRoleType = cloudProjectRole.ProjectRoleType.GetValueOrDefault();
                }
                else
                {
                    DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Owner;
                }

                // Readers get read access, the three editing roles write access.
                switch (DesktopProjectConfiguration.ProjectRoleType)
                {
                    case ProjectRoleType.Reader:
                        DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.Read;
                        break;
                    case ProjectRoleType.Author:
                    case ProjectRoleType.Manager:
                    case ProjectRoleType.Owner:
                        {
                            DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.Write;
                            break;
                        }
                }
                
                // Trial restrictions are applied after the role-based permission, so they act on
                // the permission just set.
                CitaviEngine.LicenseManager.ApplyTrialLicenseRestrictions(DesktopProjectConfiguration);

                if (loadAccessTokens)
                    await LoadAccessTokensAsync(cancellationToken);

                if (!IsEmptyProject)
                {
                    // Project info is fetched for both new and existing projects, but size and
                    // search version only for existing ones; a new project's size is set to 0
                    // directly.
                    await UpdateProjectInfoAsync();
                    await GetProjectSizeInMbAsync();
                    await CheckCloudSearchVersionAsync();
                }
                else
                {
                    await UpdateProjectInfoAsync();
                    ProjectSizeInMb = 0;
                }
            }
            else
            {
                // Offline or disconnected, the project can open only from a local cache. Without
                // one, the ErrorMessage set by the failed check becomes the exception message.
                var cacheInfo = LocalCacheInfo.Instance[DesktopProjectConfiguration.Project];
                if (cacheInfo == LocalProjectCacheInfo.Empty)
                {
                    throw new Exception(ErrorMessage);
                }
                else
                {
                    // The permission saved with the cache is used in place of a server role.
                    DesktopProjectConfiguration.Permissions.DbPermission = cacheInfo.DbPermission;
                }
            }
            
            try
            {
                // A failure while setting license permissions ends the method silently and leaves
                // IsEmptyProject unchanged.
                await CitaviEngine.LicenseManager.SetLicensePermissionAsync(DesktopProjectConfiguration, cancellationToken);
            }
            catch
            {
                return;
            }
            // Reached only after a full initialization; the project is no longer treated as new on
            // later calls.
            IsEmptyProject = false;
        }

        public async Task LoadAccessTokensAsync(CancellationToken cancellationToken)
        {
            // Assigning through AccessTokens also invalidates the cached blob container client.
            AccessTokens = await (await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, "ProjectAccessTokens", cancellationToken, true)).Content.ReadAsAsync<AzureProjectAccess>(cancellationToken);
            // The timestamp is taken only after the tokens were read, so a failed load leaves the
            // old timestamp in place.
            _accessTokenTimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Occurs when the a <see cref="ChatMessage"/> is received.
        /// </summary>
        public event EventHandler<ReceivedChatMessageEventArgs> ReceivedChatMessage;

        protected virtual void OnReceivedChatMessage(ChatMessage chatMessage)
        {
            // The handler is copied to a local so a subscriber removed in between cannot cause a
            // null call; it runs through Environment.SendEvent and not directly.
            var handler = ReceivedChatMessage;
            if (handler != null)
            {
                Environment.SendEvent((data) =>
                {
                    handler(this, new ReceivedChatMessageEventArgs(chatMessage));
                });
            }
        }

        internal void ReceivedChatMessageCallback(ChatMessage chatMessage)
        {
            // Typing notifications are neither stored nor raised.
            if (chatMessage.Type == ChatMessage.ChatMessageType.Typing) return;

            // SingleOrDefault throws if more than one stored message has this Id.
            var existingMessage = ChatMessages.SingleOrDefault(i => i.Id == chatMessage.Id);

            //message sent from another user.
            if (chatMessage.ContactKey != CitaviAccount.ContactKey)
            {
                // Messages from other contacts are appended without a duplicate check and raised
                // as received.
                ChatMessages.Add(chatMessage);
                OnReceivedChatMessage(chatMessage);
                return;
            }

            //message sent from another instance of our user.
            if (existingMessage == null)
            {
                // A message from our own contact that is not in the list was sent by another
                // instance of this user, so it is stored already marked as read.
                existingMessage = chatMessage;
                ChatMessages.Add(existingMessage);
                existingMessage.DidRead = true;
                existingMessage.Origin = ChatMessage.ChatMessageOrigin.ReceivedSentFromOtherInstance;
            }
            else
            {
                // A message already in the list is the echo of one sent by SendChatMessageAsync;
                // it is only marked read and received, not added again.
                existingMessage.DidRead = true;
                existingMessage.Origin = ChatMessage.ChatMessageOrigin.Received;
            }

            //raise event
            OnReceivedChatMessage(existingMessage);
        }

        public Task<ChatMessage> SendChatMessageAsync(string message)
        {
            var chatMessage = new ChatMessage(CitaviAccount.ContactKey, CitaviAccount.UserInfo.FirstName, CitaviAccount.UserInfo.LastName, message, DateTime.Now);
            // The message is added locally before the post, so the sender sees it at once and its
            // server echo later updates this same entry.
            ChatMessages.Add(chatMessage);
            // The post is started without awaiting it, and the returned task completes at once
            // with the local message.
            _ = CitaviWebApiClient.PostToCitaviApiAsJsonAsync(WebApiClient, "sendChatMessage", chatMessage, true).ConfigureAwait(false);
            return Task.FromResult(chatMessage);
        }

        internal void ToggleSaveEnabledDisabledCallback(KeyValuePair<string, bool> pair)
        {
            // Value true means saving is enabled. For example, ("abc", false) disables saving with
            // abc as the blocker, and ("abc", true) enables it and clears the key.
            BlockedByContactKey = pair.Key;
            IsSaveDisabledByAnotherUser = !pair.Value;

            if (!IsSaveDisabledByAnotherUser)
            {
                BlockedByContactKey = null;
            }
        }

        internal void UpdateProjectUsersCallback(IEnumerable<DesktopCloudUserInfo> newUsers)
        {
            // The incoming list becomes authoritative: missing users are added first, then users
            // absent from it are removed.
            foreach (var newUser in newUsers)
            {
                if (!UserInfos.Contains(newUser))
                {
                    UserInfos.AddInternal(newUser);
                }
            }

            foreach (var existingUser in UserInfos)
            {
                if (!newUsers.Contains(existingUser))
                {
                    UserInfos.RemoveInternal(existingUser);
                }
            }
            // A save lock held by a user who is no longer active is released.
            if(IsSaveDisabledByAnotherUser && !UserInfos.ContainsUser(BlockedByContactKey))
            {
                IsSaveDisabledByAnotherUser = false;
                BlockedByContactKey = null;
            }
            if(AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
            {
                // If our own contact dropped out of the list while connected, this client
                // registers itself again through AddAsProjectUser.
                if (UserInfos.SingleOrDefault(i => i.ContactKey == CitaviAccount.ContactKey) == null) AddAsProjectUser();
            }
        }

        internal async Task UpdateProjectUsersCallback(string projectKey)
        {
            try
            {
                // Fetches the current active users and hands them to the merging overload; any
                // failure is tracked and the user list is left as it was.
                var response = await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, "GetActiveUsers", true);
                var newUsers = await response.Content.ReadAsAsync<IEnumerable<DesktopCloudUserInfo>>();
                UpdateProjectUsersCallback(newUsers);
            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        /// <summary>
        /// Checks if the cache is valid for the current project.
        /// </summary>
        /// <param name="changeSetNumber">The changeset number in the cache.</param>
        /// <param name="cacheVersion">The cache version in the cache.</param>
        /// <param name="cacheTime">The time the cache was created in the cache.</param>
        /// <param name="cancellationToken">The Cancellation Token.</param>
        /// <returns></returns>
        public async Task<bool> ValidateCache(long changeSetNumber, string cacheVersion, DateTime cacheTime, CancellationToken cancellationToken)
        {
            // A cache 29 days old or more is rejected without asking the server. For example, one
            // created on the 1st is rejected from the 30th at the same time of day.
            if (DateTime.Now >= cacheTime.AddDays(29))
            {
                return false;
            }

			var response = await CitaviWebApiClient.GetFromCitaviApiAsync(WebApiClient, $"validateCache?changeSet={changeSetNumber}&cacheVersion={cacheVersion}", cancellationToken, true);
			// A non-success status throws here, so only a successful server answer decides
			// validity.
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsAsync<bool>();
		}
		#endregion Methods
	}
}
