/*
 * Keeps a per-project cache of ContactInfo objects keyed by contact key, turns the keys stored on
 * project entities (creator, modifier, task assignee) into contacts, and loads project membership
 * from the cloud web API or from SQL Server and Active Directory, depending on the project type.
 * LoadAsync is the central resolver. It first puts Unknown placeholders into the cache, then
 * builds contacts locally for keys starting with "*", "+" or "_", and sends the remaining keys to
 * the web API in batches of 20. Keys it cannot resolve are kept in _failedLookups and retried on
 * the next LoadAsync call. InitializeAsync loads members before resolving referenced keys, so
 * members already in the cache are not fetched again. The invite, role-change, remove and resend
 * operations post JSON to the web API, update the cached contacts and report changes through
 * ProjectMembersChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Net;
using System.Transactions;
using System.Data;
using System.Data.Common;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using Microsoft.Extensions.DependencyInjection;

namespace ZenlaNia.Citavi
{
    public class DesktopProjectContactCollection 
    {

        /// <summary>
        /// Raised through ZenlaNia.Environment.SendEvent, so handlers do not run on the thread that
        /// made the change.
        /// </summary>
        public event EventHandler<ProjectMemberChangedEvent> ProjectMembersChanged;
        /// <summary>
        /// Does nothing when nobody is subscribed, so no dispatch through SendEvent is scheduled
        /// without a handler.
        /// </summary>
        private void OnProjectMemberChanged(ContactInfo contact, ProjectMemberChangedType changedType)
        {
            if(ProjectMembersChanged == null) return;
            // The handler runs inside the SendEvent callback, and the event object is created
            // there from the contact and change type captured here.
            ZenlaNia.Environment.SendEvent((d) =>
            {
                ProjectMembersChanged.Invoke(this, new ProjectMemberChangedEvent(contact, changedType));
            });
        }
        
        #region Properties

        /// <summary>
        /// Maps each contact key to one ContactInfo. Add overwrites entries in place, so an Unknown
        /// placeholder is replaced when the real contact arrives, and GetMembers derives membership
        /// from the entries' ProjectRoleType.
        /// </summary>
        internal ConcurrentDictionary<string, ContactInfo> _cache = new ConcurrentDictionary<string, ContactInfo>();

        /// <summary>
        /// Keys that could not be resolved online because the user was logged out, the network was
        /// down, or a batch failed. LoadAsync appends them to its next lookup list, which makes
        /// them a retry queue.
        /// </summary>
        private List<string> _failedLookups = new List<string>();

        /// <summary>
        /// Holds the result of GetCurrentContactKey after the first successful cloud or SQL Server
        /// resolution. The local project types and the cloud fallback without an account key never
        /// set it, so they are recomputed on every call.
        /// </summary>
        private string _currentContactKey;

        private CitaviEngine Engine { get; set; }

        private string CloudProjectKey { get; set; }

        private KnownProject KnownProject { get; set; }

        private IUserPrincipalService _userPrincipalService = null;
        /// <summary>
        /// Resolved lazily from the service provider on first use. The Microsoft DI GetService
        /// returns null for an unregistered service, and in that case the ??= assignment tries
        /// again on the next access.
        /// </summary>
        private IUserPrincipalService UserPrincipalService
        {
            get {

                _userPrincipalService ??= Environment.ServiceProvider.GetService<IUserPrincipalService>();
                return _userPrincipalService; 
            }
        }


        private Project Project { get; set; }

        private ProjectType ProjectType { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Creates a collection with no project, engine or cloud key, and ProjectType keeps its
        /// default value.
        /// </summary>
        internal DesktopProjectContactCollection() { }

        /// <summary>
        /// Takes the engine and type from an open project. The cloud key is set only for
        /// DesktopCloud projects, so the cloud web API calls send a null ProjectKey for other
        /// types.
        /// </summary>
        public DesktopProjectContactCollection(Project project)
        {
            Engine = project.Engine;
            Project = project;
            ProjectType = project.ProjectType;

            if (ProjectType == ProjectType.DesktopCloud) CloudProjectKey = Project.Key;
        }
        /// <summary>
        /// Used when only the project's registration is known. Project stays null, so
        /// CollectEntities yields nothing and SQL Server member loading takes the schema name from
        /// KnownProject.
        /// </summary>
        public DesktopProjectContactCollection(KnownProject knownProject, CitaviEngine engine)
        {
            Engine = engine;
            KnownProject = knownProject;
            ProjectType = knownProject.ProjectType;
            if (knownProject.ProjectType == ProjectType.DesktopCloud)
            {
                // For a cloud project, the project key is parsed out of the stored connection
                // string instead of being read from an open Project.
                var cscBuilder = new CloudCSBuilder(KnownProject.ConnectionString);
                CloudProjectKey = cscBuilder.Key;
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Inserts or replaces the cache entry for key and returns the same contact instance it was
        /// given.
        /// </summary>
        internal ContactInfo Add(string key, ContactInfo contact)
        {
            // Display names of Active Directory contacts can collide. When another AD contact in
            // the cache has the same full name, compared case-insensitively under the current
            // culture, the new contact and every match are flagged HasUniqueName = false. For
            // example, adding a second AD contact named "Sales Team" clears the flag on both.
            if (contact.ContactInfoType == ContactInfoType.SQLServer_AD)
            {
                var items = _cache.Where(i => i.Value.ContactInfoType == ContactInfoType.SQLServer_AD && i.Value.FullName.Equals(contact.FullName, StringComparison.CurrentCultureIgnoreCase)).ToList();
                if (items.Any())
                {                   
                    contact.HasUniqueName = false;
                    items.ForEach(i => { i.Value.HasUniqueName = false; });
                }
            }
            // If the key exists, its value is swapped. TryUpdate only succeeds when the entry
            // still holds the value just read, and the passed contact is returned either way.
            if (_cache.TryGetValue(key, out ContactInfo value))
            {
                _cache.TryUpdate(key, contact, value);
                return contact;
            }

            _cache.TryAdd(key, contact);
            return contact;
        }
        private void AddRange(IEnumerable<ContactInfo> contactInfos)
        {
            foreach (var info in contactInfos)
            {
                Add(info.Key, info);
            }
        }

        /// <summary>
        /// Fetches a single cloud member and caches it. LoadCloudMemberAsync returns null on a web
        /// API error, and then nothing is cached and no event is raised.
        /// </summary>
        internal async Task AddMemberAsync(string contactKey)
        {
            var contact = await LoadCloudMemberAsync(contactKey);
            if (contact == null) return;
            Add(contact.Key, contact);
            // A pending invitation is reported as Invited and an accepted one as Joined, so
            // subscribers can tell invitees from active members.
            if (contact.InvitationPending)
                OnProjectMemberChanged(contact, ProjectMemberChangedType.Invited);
            else
                OnProjectMemberChanged(contact, ProjectMemberChangedType.Joined);
            
        }

        /// <summary>
        /// Sends one role change for several project-role keys. These are ProjectRoleKey values,
        /// not contact keys. Only DesktopCloud projects are accepted.
        /// </summary>
        public async Task<Dictionary<string, ChangeProjectRoleResult>> ChangeCloudProjectRoles(ProjectRoleType newProjectRole, IEnumerable<string> projectRoleKeys)
        {
            if (ProjectType != ProjectType.DesktopCloud) throw new NotSupportedException();

            var postObject = new JObject();
            postObject.Add("ProjectKey", CloudProjectKey);
            postObject.Add("ProjectRoleType", newProjectRole.ToString());
            postObject.Add("ProjectRoleKeys", JArray.FromObject(projectRoleKeys));
            // The server answers with a JSON object that maps each project-role key to a
            // ChangeProjectRoleResult, and this is deserialized directly into the returned
            // dictionary.
            var response = await CitaviWebApiClient.PostToCitaviApiAsJsonAsync(CitaviAccount.WebApiClient, "ChangeProjectRoles", postObject);

            var json = await response.Content.ReadAsStringAsync();

            var changeProjectRoleResults = JsonConvert.DeserializeObject<Dictionary<string, ChangeProjectRoleResult>>(json);
            foreach (var projectRole in changeProjectRoleResults)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackTrace($"Change ProjectRole {projectRole.Key}: {projectRole.Value}");
                // Results are matched to cached contacts through ProjectRoleKey. Keys with no
                // cached contact are traced as NOT FOUND and skipped.
                var contact = _cache.Where(c => c.Value.ProjectRoleKey == projectRole.Key).Select(i=>i.Value).FirstOrDefault();
                if(contact == null)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackTrace($"Change ProjectRole {projectRole.Key}: {projectRole.Value} - NOT FOUND");
                    continue;
                }
                // The cached role is set to newProjectRole for each returned key that is found,
                // whatever result value it carries. If the contact is the current user, the
                // project configuration is updated too, so the local permission state follows.
                contact.ProjectRoleType = newProjectRole;
                if(contact.Key == Project?.CurrentUserContactKey) 
                {
                    Project.DesktopProjectConfiguration.ProjectRoleType = newProjectRole;
                }
                OnProjectMemberChanged(contact, ProjectMemberChangedType.ProjectRoleChanged);
            }

            return changeProjectRoleResults;
        }


        /// <summary>
        /// Concatenates every entity collection of the open project into one lazy sequence of
        /// CitaviEntity, which GetContributors and MapContactKeyWithEntites scan for contact keys.
        /// It is empty when there is no open Project.
        /// </summary>
        internal IEnumerable<CitaviEntity> CollectEntities()
        {
            if (Project == null) return Enumerable.Empty<CitaviEntity>();
            var result = Project.AllAnnotations.Cast<CitaviEntity>()
                .Concat(Project.AllCategories)
                .Concat(Project.Groups)
                .Concat(Project.ImportGroups)
                .Concat(Project.AllKnowledgeItems)
                .Concat(Project.AllLocations)
                .Concat(Project.Keywords)
                .Concat(Project.Libraries)
                .Concat(Project.Periodicals)
                .Concat(Project.Persons)
                .Concat(Project.Publishers)
                .Concat(Project.References)
                .Concat(Project.SeriesTitles)
                .Concat(Project.AllTaskItems)
                .Concat(Project.EntityLinks);
            return result;
        }

        /// <summary>
        /// Returns the cached contact when there is one. Otherwise it builds desktop ("_") contacts
        /// on the spot, or starts a background lookup and returns a temporary placeholder.
        /// </summary>
        public ContactInfo Get(string contactKey)
        {
            try
            {
                if (_cache.TryGetValue(contactKey, out ContactInfo contact)) return contact;

                // Keys starting with "_" are desktop contacts whose full name is built from the
                // key itself, so no lookup is needed and the result is cached at once.
                if (contactKey.StartsWith("_"))
                {
                    contact = new ContactInfo(contactKey, ContactInfoType.Desktop);
                    contact.BuildFullName();
                    Add(contactKey, contact);
                    return contact;
                }

                // The task is not awaited. LoadAsync runs synchronously up to its first await, so
                // an Unknown placeholder is already cached when this returns. The caller receives
                // a separate placeholder and sees the resolved contact only on a later Get.
                LoadAsync(new List<string> { contactKey });
                return new ContactInfo(contactKey);
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning, and the caller still receives a placeholder
                // contact for the key.
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unexpected);
                return new ContactInfo(contactKey);
            }
        }

        public ContactInfo GetCurrentContact()
        {
            // Combines key resolution with Get, so the current user may come back as a placeholder
            // until LoadAsync has resolved it.
            return Get(GetCurrentContactKey());
        }
        /// <summary>
        /// Works out the contact key of the person using the project. How it does so depends on the
        /// project type, and the cloud and SQL Server results are memoized in _currentContactKey.
        /// </summary>
        public string GetCurrentContactKey()
        {
            if (!string.IsNullOrEmpty(_currentContactKey)) return _currentContactKey;

            switch (ProjectType)
            {
                case ProjectType.DesktopCloud:
                    // A cloud project uses the signed-in account's contact key. Without one, a
                    // desktop key is built from the configured user name and returned without
                    // caching, so the account is checked again on the next call.
                    _currentContactKey = CitaviAccount.ContactKey;
                    if (string.IsNullOrEmpty(_currentContactKey)) return ContactInfo.BuildKey(Project.Engine.Settings.General.UserName, ContactInfoType.Desktop);
                    break;
                case ProjectType.DesktopSqlServer:
                    try
                    {
                        // A new snapshot-isolated scope keeps this lookup out of any ambient
                        // transaction.
                        using (var scope = GarretraTransaction.CreateTransactionScope(DatabaseType.SqlServer, TransactionScopeOption.RequiresNew, System.Transactions.IsolationLevel.Snapshot))
                        {
                            using (var con = Project.DesktopProjectConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnection())
                            {
                                using (DbCommand cmd = con.CreateCommand())
                                {
                                    // Looks up the database principal of the current session's
                                    // SID. In sys.database_principals the type "S" means a SQL
                                    // user.
                                    cmd.CommandText = "SELECT name, type FROM sys.database_principals WHERE sid = USER_SID()";
                                    using (var reader = cmd.ExecuteReader())
                                    {
                                        while (reader.Read())
                                        {
                                            var name = reader.GetValue(0).ToString();
                                            if (string.IsNullOrEmpty(name)) continue;
                                            // A Windows user or group principal ends the loop with
                                            // no key set, which leads into the Active Directory
                                            // branch below.
                                            if (!reader.GetValue(1).ToString().Equals("S"))
                                                break; // WINDOWS_USER or WINDOWS_GROUP => Exit 

                                            _currentContactKey = ContactInfo.BuildKey(name, ContactInfoType.SQLServer_SSU);
                                            break;
                                        }
                                    }
                                }
                                // Reached for Windows-authenticated sessions, and also when no
                                // principal row was returned.
                                if (string.IsNullOrEmpty(_currentContactKey))
                                {
                                    using (DbCommand cmd = con.CreateCommand())
                                    {
                                        // SUSER_SNAME returns the login name, which the principal
                                        // service turns into a display name. Without a display
                                        // name, the login name becomes a desktop-type key.
                                        // Otherwise the AD key is built from the display name,
                                        // which matches how LoadDesktopSqlServerMembersAsync keys
                                        // AD members.
                                        cmd.CommandText = "SELECT SUSER_SNAME(USER_SID())";
                                        var loginName = cmd.ExecuteScalar().ToString();
                                        var fullName = UserPrincipalService.GetPrincipalDisplayName(loginName);
                                        if(string.IsNullOrEmpty(fullName))
                                        {
                                            Telemetry.TrackTrace("ADLookup failed. Build ContactKey with loginName.");
                                            _currentContactKey = ContactInfo.BuildKey(loginName, ContactInfoType.Desktop);
                                        }
                                        else                                        
                                            _currentContactKey = ContactInfo.BuildKey(fullName, ContactInfoType.SQLServer_AD);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any database or directory failure falls back to a desktop key from the
                        // configured user name. This fallback is cached, so the lookup is not
                        // tried again.
                        _currentContactKey = ContactInfo.BuildKey(Project.Engine.Settings.General.UserName, ContactInfoType.Desktop);
                        Telemetry.TrackException(ex, SeverityLevel.Verbose, ExceptionFlow.Unexpected);
                    }
                    break;
                case ProjectType.DesktopSQLite:
                case ProjectType.WordAddIn:
                case ProjectType.Volatile:
                    // Local project types have no server identity. The key is built from the
                    // settings user name on every call and never cached.
                    return ContactInfo.BuildKey(Project.Engine.Settings.General.UserName, ContactInfoType.Desktop);
                default:
                    throw new ProjectTypeNotImplementedException();
            }
            return _currentContactKey;
        }		

        public IEnumerable<ContactInfo> GetContributors(ContactInfoContributorType contributorType = ContactInfoContributorType.ModifiedBy)
        {
            // Collects the keys from all entities of the open project. The default flag considers
            // only modifiers.
            return GetContributors(CollectEntities().ToList(), contributorType);
        }

        /// <summary>
        /// Collects one contact per distinct key. The HashSet is shared across creator, modifier
        /// and assignee, so a key used in several roles or on many entities is added only once, at
        /// its first occurrence.
        /// </summary>
        public IEnumerable<ContactInfo> GetContributors(IEnumerable<CitaviEntity> list, ContactInfoContributorType contributorType = ContactInfoContributorType.ModifiedBy)
        {
            var contacts = new List<ContactInfo>();
            var keyList = new HashSet<string>();
            foreach (var entity in list)
            {
                // contributorType is a flags value, so CreatedBy | ModifiedBy checks both
                // properties.
                if (contributorType.HasFlag(ContactInfoContributorType.CreatedBy) && !keyList.Contains(entity.CreatedBy))
                {
                    keyList.Add(entity.CreatedBy);
                    contacts.Add(entity.Created);
                }
                if (contributorType.HasFlag(ContactInfoContributorType.ModifiedBy) && !keyList.Contains(entity.ModifiedBy))
                {
                    keyList.Add(entity.ModifiedBy);
                    contacts.Add(entity.Modified);
                }
                // Task assignees are always included, whatever contributorType is.
                if (entity is TaskItem)
                {
                    var taskItem = entity as TaskItem;
                    if (!keyList.Contains(taskItem.AssignedTo))
                    {
                        keyList.Add(taskItem.AssignedTo);
                        contacts.Add(taskItem.GetAssigned());
                    }
                }
            }
            // The result is sorted by FullName with culture-sensitive string comparison.
            contacts.Sort((a, b) => { return a.FullName.CompareTo(b.FullName); });
            return contacts;
        }

        /// <summary>
        /// For cloud and SQL Server projects, members are the cached contacts with a non-null
        /// ProjectRoleType and a matching contact type. RemoveMember clears that role to drop
        /// someone. Local projects have no membership list, so their contributors stand in for it.
        /// </summary>
        public IEnumerable<ContactInfo> GetMembers()
        {
            switch (ProjectType)
            {
                case ProjectType.DesktopCloud:
                    return _cache.Where(i => (i.Value.ProjectRoleType != null) && i.Value.IsCloudContact).Select(i => i.Value).ToList();
                case ProjectType.DesktopSqlServer:
                    return _cache.Where(i => i.Value.ProjectRoleType != null && (i.Value.IsSQLServerADContact || i.Value.IsSQLServerSSUContact)).Select(i=>i.Value).ToList();                    
                case ProjectType.DesktopSQLite:
                case ProjectType.WordAddIn:
                case ProjectType.Volatile:
                    {  
                        var contributors = GetContributors().ToList();
                        var currentKey = GetCurrentContactKey();
                        // The current user is added when missing, so a new local project with no
                        // entities still lists one member.
                        if(!contributors.Any(i=> string.Equals(i.Key, currentKey, StringComparison.InvariantCulture)))
                        {
                            contributors.Add(new ContactInfo(currentKey));
                        }
                        return contributors;
                       
                    }
                default:
                    throw new ProjectTypeNotImplementedException();
            }
        }

        /// <summary>
        /// Loads members before resolving the keys referenced by entities plus the current user.
        /// Because LoadAsync skips keys already cached, member contacts that carry roles are not
        /// overwritten by plain lookups.
        /// </summary>
        public async Task InitializeAsync()
        {
            var contactInfos = MapContactKeyWithEntites().Select(i => i.Key).ToList();
            var currentUserContactKey = GetCurrentContactKey();
            if (!contactInfos.Contains(currentUserContactKey)) contactInfos.Add(currentUserContactKey);

            try
            {
                await LoadMembersAsync();
                await LoadAsync(contactInfos);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so project opening continues with whatever
                // is already cached.
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unexpected);
            }
        }

        /// <summary>
        /// Invites e-mail addresses to a cloud project with one role and an optional description.
        /// Each invitation that returns Ok is then loaded as a member and reported through
        /// ProjectMembersChanged.
        /// </summary>
        public async Task<IEnumerable<InviteUserToProjectInfo>> InviteUsersToCloudProject(IEnumerable<string> emails, ProjectRoleType role, string description = null)
        {
            if (ProjectType != ProjectType.DesktopCloud) throw new NotSupportedException();

            var postObject = new JObject();
            postObject.Add("ProjectKey", CloudProjectKey);
            postObject.Add("Role", role.ToString());
            postObject.Add("Emails", JArray.FromObject(emails));
            postObject.Add("Description", description);

            var response = await CitaviWebApiClient.PostToCitaviApiAsJsonAsync(CitaviAccount.WebApiClient,"InviteUsersToProject", postObject);
            var invitedUsers = await response.Content.ReadAsAsync<IEnumerable<InviteUserToProjectInfo>>();
            foreach (var projectInvitation in invitedUsers)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackTrace($"Invite {projectInvitation.ContactKey} to project: {projectInvitation.Result}");

                if(projectInvitation.Result == InviteUserToProjectResult.Ok)
                {
                    await AddMemberAsync(projectInvitation.ContactKey);
                }
            }
            return invitedUsers;
        }

        /// <summary>
        /// Convenience overload that forwards the keys to the IEnumerable version.
        /// </summary>
        public Task LoadAsync(params string[] contactKeys)
        {
            return LoadAsync(contactKeys.AsEnumerable());
        }
        /// <summary>
        /// Resolves keys not yet cached into contacts and stores them. Local key formats are built
        /// offline, the rest come from the web API, and failures are queued in _failedLookups for
        /// the next call.
        /// </summary>
        public async Task LoadAsync(IEnumerable<string> contactKeys)
        {
            // Empty and null keys are dropped and duplicates are collapsed before any lookup.
            contactKeys = contactKeys.Where(i => !string.IsNullOrEmpty(i)).Distinct();
            var newContacts = new List<ContactInfo>();

            // Left anti-join against the cache. A key with no cache match gets a default
            // KeyValuePair, whose Key is null, so only uncached keys remain. For example, keys
            // {"_a", "x"} with "_a" already cached give the list ["x"].
            var lookups = contactKeys
            .GroupJoin(
                _cache,
                newKey => newKey,
                cacheKey => cacheKey.Key,
                (newKey, j) =>
                new
                {
                    newKey,
                    j = j.DefaultIfEmpty()
                }
            )
            .SelectMany(a => from x in a.j
                             where x.Key == null
                             select a.newKey)
            .ToList();

            // Previously failed keys are merged in and de-duplicated, even when they now appear in
            // the cache as placeholders.
            if (_failedLookups.Any())
            {
                lookups.AddRange(_failedLookups);
                lookups = lookups.Distinct().ToList();
            }
            // Unknown placeholders go into the cache before any resolution, so Get returns an
            // entry during loading and a concurrent LoadAsync treats these keys as cached.
            foreach (var search in lookups)
            {
                Add(search, new ContactInfo(search, ContactInfoType.Unknown));
            }

            // offline, Active Directory
            var sqlAuthenticatedUsers = lookups.Where(i => i.StartsWith("*"));
            // Keys starting with "*" are Active Directory users whose name can be built from the
            // key, so they never reach the web API.
            if (sqlAuthenticatedUsers.Any())
            {
                foreach (var key in sqlAuthenticatedUsers)
                {
                    var contact = new ContactInfo(key, ContactInfoType.SQLServer_AD);
                    contact.BuildFullName();
                    newContacts.Add(contact);
                }
                lookups = lookups.Except(sqlAuthenticatedUsers).ToList();
            }

            // offline, SQL user
            var sqlUsers = lookups.Where(i => i.StartsWith("+"));
            // Keys starting with "+" are SQL Server users and are also built locally from the key.
            if (sqlUsers.Any())
            {
                foreach (var key in sqlUsers)
                {
                    var contact = new ContactInfo(key, ContactInfoType.SQLServer_SSU);
                    contact.BuildFullName();
                    newContacts.Add(contact);
                }
                lookups = lookups.Except(sqlUsers).ToList();
            }

            // offline, Desktop
            var desktopUser = lookups.Where(i => i.StartsWith("_"));
            // Keys starting with "_" are desktop users. After these three passes, only keys with
            // no local prefix remain for the web API.
            if (desktopUser.Any())
            {
                foreach (var key in desktopUser)
                {
                    var contact = new ContactInfo(key, ContactInfoType.Desktop);
                    contact.BuildFullName();
                    newContacts.Add(contact);
                }
                lookups = lookups.Except(desktopUser).ToList();
            }

            if (lookups.Any())
            {
                // Without a signed-in account or a network connection, the remaining keys are
                // queued for retry, and their Unknown placeholders stay in the cache.
                if (!CitaviAccount.IsLoggedIn || !NetworkInformation.IsNetworkAvailable)
                {
                    _failedLookups.AddRange(lookups);
                }
                else
                {
                    List<Task<IEnumerable<ContactInfo>>> tasks = new List<Task<IEnumerable<ContactInfo>>>();
                    var total = lookups.Count;
                    // The keys are sent in batches of at most 20. For example, 45 keys give three
                    // requests covering 0–19, 20–39 and 40–44. nToSelect is 20, 20 and then 45 −
                    // 40 = 5.
                    var maxPerTransaction = 20;
                    int from = 0;
                    while (from < total)
                    {
                        var nToSelect = total - from > maxPerTransaction ? maxPerTransaction : total - from;
                        var list = lookups.Skip(from).Take(nToSelect);
                        var task = CitaviWebApiClient.PostToCitaviApiAsJsonAsync(CitaviAccount.WebApiClient, "GetContactInfos", list);
                        // Each batch's post is followed by a continuation. A completed response is
                        // read as a list of contacts, and a faulted or cancelled post yields
                        // Unknown contacts for that batch's keys.
                        tasks.Add(task.ContinueWith((t) =>
                        {
                            if (t.Status == TaskStatus.RanToCompletion)
                            {
                                var readTask = t.Result.Content.ReadAsAsync<IEnumerable<ContactInfo>>();
                                Task.WaitAll(readTask);
                                return readTask.Result;
                            }
                            else
                            {
                                return list.Select(c => new ContactInfo(c, ContactInfoType.Unknown));
                            }
                        }));

                        from += maxPerTransaction;
                    }
                    // The batches run in parallel. Their results are collected only after all of
                    // them have finished.
                    await Task.WhenAll(tasks);
                    foreach (var task in tasks)
                    {
                        if (task.Status == TaskStatus.RanToCompletion)
                            newContacts.AddRange(task.Result);
                        else
                            _failedLookups.AddRange(task.Result.Select(i => i.Key));
                    }

                }
            }

            // Resolved contacts overwrite the Unknown placeholders through Add, which also
            // reapplies the duplicate-name check for AD contacts.
            foreach (var contact in newContacts)
            {
                Add(contact.Key, contact);
            }

        }



        /// <summary>
        /// Fetches one cloud project member by contact key. Only DesktopCloud projects are
        /// accepted, and any CitaviWebApiException turns into null.
        /// </summary>
        private async Task<ContactInfo> LoadCloudMemberAsync(string contactKey)
        {
            if (ProjectType != ProjectType.DesktopCloud) throw new NotSupportedException();
            try
            {
                using (var client = CitaviWebApiClient.CreateProjectClient(CloudProjectKey, CitaviAccount.DataCenterShortName))
                {
                    var response = await CitaviWebApiClient.GetFromCitaviApiAsync(client, $"GetProjectMember?contactKey={contactKey}");
                    return await response.Content.ReadAsAsync<ContactInfo>();
                }
            }
            catch (CitaviWebApiException)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads members from the backend that matches the project type and merges them into the
        /// cache. Local types return an empty list and leave the cache unchanged.
        /// </summary>
        public async Task<IEnumerable<ContactInfo>> LoadMembersAsync()
        {
            List<ContactInfo> members;
            switch (ProjectType)
            {
                case ProjectType.DesktopCloud:
                    members = await LoadDesktopCloudMembersAsync();
                    break;
                case ProjectType.DesktopSqlServer:
                    members = await LoadDesktopSqlServerMembersAsync();
                    break;
                case ProjectType.DesktopSQLite:
                case ProjectType.WordAddIn:
                case ProjectType.Volatile:
                    return new List<ContactInfo>();
                default:
                    throw new ProjectTypeNotImplementedException();
            }
            AddRange(members);
            return members;
        }


        /// <summary>
        /// Returns an empty list when offline or not connected to the cloud, so opening a project
        /// offline does not fail.
        /// </summary>
        private async Task<List<ContactInfo>> LoadDesktopCloudMembersAsync()
        {
            var members = new List<ContactInfo>();
            if (!NetworkInformation.IsNetworkAvailable)
            {
                return members;
            }
            JToken json;
            try
            {
                using (var client = CitaviWebApiClient.CreateProjectClient(CloudProjectKey, CitaviAccount.DataCenterShortName))
                {
                    var response = await CitaviWebApiClient.GetFromCitaviApiAsync(client, $"GetProjectMembers");
                    json = JToken.Parse(await response.Content.ReadAsStringAsync());
                }
            }
            catch (NotConnectedToCloudException)
            {
                return members;
            }
            catch (CitaviWebApiException ex)
            {
                // HTTP 410 Gone is mapped to CloudProjectNotFoundException for this project key,
                // and every other API error is rethrown unchanged.
                if (ex.StatusCode == System.Net.HttpStatusCode.Gone)
                    throw new CloudProjectNotFoundException(CloudProjectKey);
                else
                    throw;
            }
            ParseMembersFromJson(json, members);
            return members;
        }

        /// <summary>
        /// The response lists members in one array per role name. Arrays that are missing are
        /// skipped, and the rest are appended in the order Authors, Readers, Managers, Owners.
        /// </summary>
        private static void ParseMembersFromJson(JToken json, List<ContactInfo> members)
        {
            string[] roleTypes = { "Authors", "Readers", "Managers", "Owners" };
            foreach (var roleType in roleTypes)
            {
                if (json[roleType] != null)
                    members.AddRange(JsonConvert.DeserializeObject<List<ContactInfo>>(json[roleType].ToString()));
            }
        }

        /// <summary>
        /// Reads the project's users from SQL Server and converts them into contacts with roles.
        /// SQL logins become "+"-style SSU keys, and Windows users and groups are resolved through
        /// Active Directory. Errors are logged, and whatever was collected so far is returned.
        /// </summary>
        private async Task<List<ContactInfo>> LoadDesktopSqlServerMembersAsync()
        {
            var members = new List<ContactInfo>();
            try
            {
                // The schema is set to the project name, because each SQL Server project lives in
                // its own schema.
                var connectionStringBuilder = new CitaviSqlConnectionStringBuilder(Engine.SqlServerInfo.ConnectionString)
                {
                    Schema = Project != null ? Project.Name : KnownProject.Name
                };

                var connectionString = connectionStringBuilder.ToString(passwordHandling: PasswordHandling.DecryptPassword);

                var projectName = Project != null ? Project.Name : KnownProject.Name;

                var (sqlServerUsers, windowsUsers, windowsGroups, showSUserSNameWarning) = await ReadProjectUsersFromDatabaseAsync(connectionString, projectName);

                // When the stored procedure failed on SUSER_SNAME, a warning flag is set on the
                // open project's configuration. A KnownProject has no configuration to update.
                if (showSUserSNameWarning && Project != null)
                {
                    Project.DesktopProjectConfiguration.SqlServerProjectInfo.ShowSUserSNameWarning = true;
                }

                foreach (var sqlUser in sqlServerUsers)
                {
                    var key = ContactInfo.BuildKey(sqlUser.Item1, ContactInfoType.SQLServer_SSU);
                    var contactInfo = new ContactInfo(key) { ProjectRoleType = sqlUser.Item2 };
                    members.Add(contactInfo);
                }

                ResolveActiveDirectoryMembers(windowsUsers, windowsGroups, members, UserPrincipalService);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unexpected);
            }
            return members;
        }

        /// <summary>
        /// Runs the ListUsers stored procedure for one project and sorts its rows by principal
        /// type. Each row holds a principal name, a type and a role name.
        /// </summary>
        private static async Task<(List<Tuple<string, ProjectRoleType>> SqlServerUsers, List<Tuple<string, ProjectRoleType>> WindowsUsers, List<Tuple<string, ProjectRoleType>> WindowsGroups, bool ShowSUserSNameWarning)> ReadProjectUsersFromDatabaseAsync(string connectionString, string projectName)
        {
            var sqlServerUsers = new List<Tuple<string, ProjectRoleType>>();
            var windowsUsers = new List<Tuple<string, ProjectRoleType>>();
            var windowsGroups = new List<Tuple<string, ProjectRoleType>>();
            var showSUserSNameWarning = false;

            using (var scope = GarretraTransaction.CreateTransactionScope(DatabaseType.SqlServer, TransactionScopeOption.RequiresNew, System.Transactions.IsolationLevel.Snapshot))
            {
                using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(connectionString, CancellationToken.None))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "Citavi6.ListUsers";
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(new SqlParameter("@ProjectName", projectName));

                        using (var reader = await command.ExecuteReaderAsync())
                        {
                            try
                            {
                                while (reader.Read())
                                {
                                    var principal = reader.GetString(0);
                                    var type = reader.GetString(1);
                                    var roleType = StringUtility.ParseEnum<ProjectRoleType>(reader.GetString(2));
                                    // Principal types other than these three are ignored.
                                    switch (type)
                                    {
                                        case "SQL_USER":
                                            sqlServerUsers.Add(Tuple.Create(principal, roleType));
                                            break;
                                        case "WINDOWS_USER":
                                            windowsUsers.Add(Tuple.Create(principal, roleType));
                                            break;
                                        case "WINDOWS_GROUP":
                                            windowsGroups.Add(Tuple.Create(principal, roleType));
                                            break;
                                    }
                                }
                            }
                            catch (SqlException ex) when (ex.Message.Contains("suser_sname", StringComparison.OrdinalIgnoreCase))
                            {
                                showSUserSNameWarning = true;
                            }
                        }
                    }
                }
            }

            return (sqlServerUsers, windowsUsers, windowsGroups, showSUserSNameWarning);
        }

        /// <summary>
        /// Resolves Windows users to display names and expands Windows groups into their enabled
        /// users, all through one domain PrincipalContext.
        /// </summary>
        private static void ResolveActiveDirectoryMembers(List<Tuple<string, ProjectRoleType>> windowsUsers, List<Tuple<string, ProjectRoleType>> windowsGroups, List<ContactInfo> members, IUserPrincipalService userPrincipalService)
        {
            try
            {
                using (var principalContext = new PrincipalContext(ContextType.Domain))
                {
                    foreach (var user in windowsUsers)
                    {
                        var name = userPrincipalService.GetPrincipalDisplayName(user.Item1, null, principalContext);
                        // When no display name is found, the raw account name is used for both the
                        // key and FullName.
                        var fullName = string.IsNullOrEmpty(name) ? user.Item1 : name;
                        var contactInfo = new ContactInfo(ContactInfo.BuildKey(fullName, ContactInfoType.SQLServer_AD)) { ProjectRoleType = user.Item2, FullName = fullName };
                        members.Add(contactInfo);
                    }

                    foreach (var group in windowsGroups)
                    {
                        // Groups that cannot be found in the directory are logged and skipped, and
                        // the remaining groups are still processed.
                        var adGroup = GroupPrincipal.FindByIdentity(principalContext, group.Item1);
                        if (adGroup == null)
                        {
                            Telemetry.TrackTrace($"AD group not found: {group.Item1}", SeverityLevel.Warning);
                            continue;
                        }

                        AddGroupMembersAsContacts(adGroup, group.Item2, members, userPrincipalService);
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unexpected);
            }
        }

        /// <summary>
        /// Expands the group recursively (GetMembers(true)) and adds each enabled user. A null
        /// Enabled value counts as disabled.
        /// </summary>
        private static void AddGroupMembersAsContacts(GroupPrincipal group, ProjectRoleType roleType, List<ContactInfo> members, IUserPrincipalService userPrincipalService)
        {
            foreach (var principal in group.GetMembers(true))
            {
                string name;
                if (principal is UserPrincipal user && user.Enabled.GetValueOrDefault() == true)
                {
                    name = userPrincipalService.GetPrincipalDisplayName(principal as UserPrincipal);
                    var key = ContactInfo.BuildKey(name, ContactInfoType.SQLServer_AD);
                    // Users already in members keep their first entry. Direct Windows users are
                    // processed before groups, so their direct role wins, and among groups the
                    // first one processed sets the role.
                    if (!members.Any(i => i.Key == key))
                    {
                        var contactInfo = new ContactInfo(key) { ProjectRoleType = roleType, FullName = name };
                        members.Add(contactInfo);
                    }
                }
            }
        }



        /// <summary>
        /// Builds an index from each contact key to the entity/property pairs that reference it.
        /// Every entity adds one CreatedBy and one ModifiedBy pair, so an entity created and
        /// modified by the same key appears twice under that key. ReplaceAsync uses these pairs to
        /// rewrite keys.
        /// </summary>
        private IDictionary<string, List<Tuple<CitaviEntity, Enum>>> MapContactKeyWithEntites()
        {
            var result = new Dictionary<string, List<Tuple<CitaviEntity, Enum>>>();
            var allEntities = CollectEntities().ToList();
            foreach (var entity in allEntities)
            {
                if (!result.ContainsKey(entity.CreatedBy)) result[entity.CreatedBy] = new List<Tuple<CitaviEntity, Enum>>();
                if (!result.ContainsKey(entity.ModifiedBy)) result[entity.ModifiedBy] = new List<Tuple<CitaviEntity, Enum>>();
                result[entity.CreatedBy].Add(Tuple.Create<CitaviEntity, Enum>(entity, CitaviEntityPropertyId.CreatedBy));
                result[entity.ModifiedBy].Add(Tuple.Create<CitaviEntity, Enum>(entity, CitaviEntityPropertyId.ModifiedBy));


                if (entity is TaskItem)
                {
                    var taskItem = entity as TaskItem;
                    if (!result.ContainsKey(taskItem.AssignedTo)) result[taskItem.AssignedTo] = new List<Tuple<CitaviEntity, Enum>>();
                    result[taskItem.AssignedTo].Add(Tuple.Create<CitaviEntity, Enum>(entity, TaskItemPropertyId.AssignedTo));
                }
            }
            return result;
        }

        /// <summary>
        /// Applies a role change reported for a cloud project. It expects "ContactKey" and
        /// "ProjectRoleType" entries, loads the contact if needed and updates its cached role.
        /// </summary>
        internal async Task OnCloudProjectRoleChanged(IDictionary<string, string> properties)
        {
            var contactKey = properties["ContactKey"];
            if (!_cache.ContainsKey(contactKey)) await LoadAsync(new List<string> { contactKey });
            var projectRole = StringUtility.ParseEnum<ProjectRoleType>(properties["ProjectRoleType"]);
            var contact = Get(contactKey);
            // A contact that is still Unknown, for example because the lookup was queued as
            // failed, gets no role update and raises no event.
            if (contact.IsUnknown) return;
            // An unchanged role raises no event, so repeated notifications cause no extra updates.
            if (contact.ProjectRoleType == projectRole) return;
            if (contact.Key == Project.CurrentUserContactKey)
            {
                Project.DesktopProjectConfiguration.ProjectRoleType = projectRole;
            }
            contact.ProjectRoleType = projectRole;

            OnProjectMemberChanged(contact, ProjectMemberChangedType.ProjectRoleChanged);
        }

        /// <summary>
        /// Rewrites every CreatedBy, ModifiedBy and AssignedTo reference from oldKey to newKey. It
        /// returns the number of rewritten references, not the number of entities, so an entity
        /// created and modified by oldKey counts twice.
        /// </summary>
        public async Task<int> ReplaceAsync(string oldKey, string newKey)
        {
            if (string.Equals(oldKey, newKey, StringComparison.InvariantCulture)) return 0;
            var contactRecords = MapContactKeyWithEntites();
            if (!contactRecords.TryGetValue(oldKey, out List<Tuple<CitaviEntity, Enum>> replace)) return 0;

            foreach (var obj in replace)
            {
                switch (obj.Item2)
                {
                    case TaskItemPropertyId taskItemPropertyId:
                        (obj.Item1 as TaskItem)._valueData.AssignedTo = newKey;
                        break;
                    case CitaviEntityPropertyId citaviEntityPropertyId:
                        switch (citaviEntityPropertyId)
                        {
                            case CitaviEntityPropertyId.CreatedBy:
                                obj.Item1.CreatedBy = newKey;
                                break;
                            case CitaviEntityPropertyId.ModifiedBy:
                                obj.Item1.ModifiedBy = newKey;
                                break;
                        }
                        break;
                }

                // Every rewritten property is reported to the persistence manager, when there is
                // one, so the change is saved.
                if (Project.PersistenceManager != null) Project.PersistenceManager.TrackModified(obj.Item1, obj.Item2);
            }

            // The new key is resolved so that its contact is cached for display.
            await LoadAsync(new string[] { newKey });

            return replace.Count;
        }

        /// <summary>
        /// Marks a cached contact as no longer a member by clearing its role, which removes it from
        /// GetMembers. The entry stays in the cache for display, and the event fires only when the
        /// contact previously had a role.
        /// </summary>
        internal void RemoveMember(string contactKey)
        {
            if (!_cache.TryGetValue(contactKey, out ContactInfo contact)) return;
            if (contact.ProjectRoleType == null) return;
            contact.ProjectRoleType = null;

            OnProjectMemberChanged(contact, ProjectMemberChangedType.Removed);
        }

        public async Task<RemoveUserFromProjectResult> RemoveMemberFromCloudProject(string contactKey)
        {
            // Wraps the batch call for one key and returns the result of the first entry in the
            // response dictionary.
            var results = await RemoveMembersFromCloudProject(new[] { contactKey });
            return results.First().Value;
        }

        /// <summary>
        /// Removes contacts from the cloud project. The server returns a result for each contact
        /// key, and only keys whose result is Ok are removed locally.
        /// </summary>
        public async Task<Dictionary<string, RemoveUserFromProjectResult>> RemoveMembersFromCloudProject(IEnumerable<string> contactKeys)
        {
            var postObject = new JObject();
            postObject.Add("ProjectKey", CloudProjectKey);
            postObject.Add("ContactKeys", JArray.FromObject(contactKeys));
            var response = await CitaviWebApiClient.PostToCitaviApiAsJsonAsync(CitaviAccount.WebApiClient, "RemoveUsersFromProject", postObject);

            var jsonResult = await response.Content.ReadAsStringAsync();

            var removeUserFromProjectResults = JsonConvert.DeserializeObject<Dictionary<string, RemoveUserFromProjectResult>>(jsonResult);
            foreach (var projectInvitation in removeUserFromProjectResults)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackTrace($"Remove {projectInvitation.Key} from project: {projectInvitation.Value}");

                if(projectInvitation.Value == RemoveUserFromProjectResult.Ok)
                {
                    RemoveMember(projectInvitation.Key);
                }
            }

            return removeUserFromProjectResults;
        }

        /// <summary>
        /// Asks the cloud service to resend invitation e-mails. Only DesktopCloud projects are
        /// accepted, and the results are traced and returned without changing the cache.
        /// </summary>
        public async Task<IEnumerable<InviteUserToProjectInfo>> ResendCloudProjectConfirmationEmails(IEnumerable<string> contactKeys)
        {
            if (ProjectType != ProjectType.DesktopCloud) throw new NotSupportedException();

            var postObject = new JObject();
            postObject.Add("ProjectKey", CloudProjectKey);
            postObject.Add("ContactKeys", JArray.FromObject(contactKeys));

            var response = await CitaviWebApiClient.PostToCitaviApiAsJsonAsync(CitaviAccount.WebApiClient,"ResendProjectInvitationEMails", postObject);
            var invitedUsers = await response.Content.ReadAsAsync<IEnumerable<InviteUserToProjectInfo>>();
            foreach (var projectInvitation in invitedUsers)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackTrace($"Invite {projectInvitation.ContactKey} to project: {projectInvitation.Result}");
            }

            return invitedUsers;
        }
        #endregion Methods
    }
}
