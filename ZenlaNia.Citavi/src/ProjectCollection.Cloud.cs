/*
 * Creates, deletes, leaves, exports and opens cloud projects on behalf of the project collection.
 * Creation runs the "createProject" web job and writes a cloud connection string back into the
 * creation options. If the job's completion notification times out and the caller has not
 * cancelled, the code polls GetProjectRoles with a time-budgeted, doubling backoff and adopts the
 * first project with the same name. Opening first prepares the web client, access tokens and cloud
 * info. It then loads the data either from the local cache, which is checked against the server
 * when connected, or from a downloaded project.xml blob. Finally it adds the project to the inner
 * list and registers per-project callbacks filtered by project key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Azure;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi;

public sealed partial class ProjectCollection
{
	#region Methods

	/// <summary>
	/// The total time budget for polling whether a cloud project was created after
	/// <see cref="AddCloudProjectAsync"/> timed out waiting for the completion notification.
	/// Once the budget is exhausted the original <c>TimeoutException</c> is propagated.
	/// </summary>
	internal const int ReconcilePollBudgetMilliseconds = 120000;

	/// <summary>
	/// First delay (ms) between reconciliation polls; subsequent delays double up to
	/// <see cref="ReconcilePollMaxIntervalMilliseconds"/>.
	/// </summary>
	private const int ReconcilePollFirstIntervalMilliseconds = 3000;

	/// <summary>
	/// Upper bound (ms) on the per-poll delay inside
	/// <see cref="PollForCreatedCloudProjectKeyAsync"/>. Caps the exponential backoff.
	/// </summary>
	private const int ReconcilePollMaxIntervalMilliseconds = 30000;

	/// <summary>
	/// Emits a single diagnostic trace record.
	/// </summary>
	private static void AblyDiag(string message, SeverityLevel severityLevel = SeverityLevel.Verbose,
		(string Key, object Value) property1 = default,
		(string Key, object Value) property2 = default,
		[System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
		[System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null)
	{
		// The third property slot is always left default, and the caller attributes are filled in
		// at each call site, so traces record the calling file and member without callers passing
		// them.
		Telemetry.TrackTrace(message, severityLevel, property1, property2, default, callerFilePath, callerMemberName);
	}

	/// <summary>
	/// Leaves its result only in options.ConnectionString; AddAsync opens the new project from that
	/// string afterwards. options.ProjectName and options.DataCenter are also overwritten, so the
	/// caller's object is changed in place.
	/// </summary>
	private async Task AddCloudProjectAsync(ProjectCreationOptions options, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
	{
		var cloudJob = new CitaviWebJob(CitaviAccount.WebApiClient, "createProject");
		// From here on the adjusted unique name is used everywhere, including as the match target
		// for the reconcile fallback; the caller's original name is not kept.
		options.ProjectName = await CitaviAccount.GetUniqueCloudProjectName(options.ProjectName);

		// DataCenter is nullable and is read with .Value below, so an unset value is replaced by
		// the account's data center first.
		if (options.DataCenter == null)
		{
			options.DataCenter = CitaviAccount.UserInfo.DataCenter;
		}

		// The web job takes its controller properties as strings.
		var createProjectParams = new Dictionary<string, string>
		{
			["DataCenter"] = options.DataCenter.Value.ToString(),
			["ProjectName"] = options.ProjectName,
			["IsDemoProject"] = options.InitializeWithDemoData ? "true" : "false"
		};

		// Set on both paths: from the job result on success, or from the reconcile poll after a
		// timeout; every other path leaves by throwing.
		string projectKey;
		// If the completion notification times out, the job may still have created the project
		// server-side. In that case poll GetProjectRoles and adopt the first project whose name
		// matches options.ProjectName.
		try
		{
			var result = await cloudJob.RunAsync(createProjectParams, cancellationToken, progress);
			projectKey = result["ProjectKey"];
		}
		catch (TimeoutException)
		{
			// A timeout can coincide with a cancel request; the bare throw rethrows the original
			// TimeoutException with its stack rather than an OperationCanceledException.
			if (cancellationToken.IsCancellationRequested)
			{
				// The user cancelled - don't adopt a project they no longer want.
				AblyDiag("AddCloudProjectAsync: create cancelled after the completion notification timed out; skipping reconcile. The server may still finish the job and leave an orphaned project.", SeverityLevel.Warning, (nameof(options.ProjectName), options.ProjectName));
				throw;
			}
			AblyDiag("AddCloudProjectAsync: timed out waiting for the CreateProject completion notification; polling to see whether the project was created.", SeverityLevel.Warning, (nameof(options.ProjectName), options.ProjectName), (nameof(ReconcilePollBudgetMilliseconds), ReconcilePollBudgetMilliseconds));
			// Null or empty means the polling budget ran out or the caller cancelled during
			// polling; both lead to rethrowing the timeout below.
			projectKey = await PollForCreatedCloudProjectKeyAsync(options.ProjectName, cancellationToken);
			if (string.IsNullOrEmpty(projectKey))
			{
				AblyDiag("AddCloudProjectAsync: reconcile polling found no matching project; propagating the timeout. An orphaned cloud project may remain if the job finishes later.", SeverityLevel.Warning, (nameof(options.ProjectName), options.ProjectName));
				throw;
			}

			AblyDiag("AddCloudProjectAsync: adopted the created project after a lost or late CreateProject completion notification.", SeverityLevel.Warning, (nameof(options.ProjectName), options.ProjectName), ("ProjectKey", projectKey));
		}

		// Runs on both the notified and the reconciled path, before the connection string is
		// produced.
		await CitaviEngine.AblyClient.RefreshAccessTokenAsync();

		// The connection string carries only the server key and the adjusted name. For example, a
		// key "K1" and the name "Thesis" are all AddAsync later needs to open the project.
		var csBuilder = new CloudCSBuilder();
		csBuilder.Key = projectKey;
		csBuilder.Name = options.ProjectName;

		options.ConnectionString = csBuilder.ConnectionString;
	}

	/// <summary>
	/// Polls <c>GetProjectRoles</c> until a project with the given name shows up, the cancel
	/// token is signalled, or the total polling budget (<see cref="ReconcilePollBudgetMilliseconds"/>)
	/// is exhausted. Used as a fallback when <c>AddCloudProjectAsync</c> times out waiting for
	/// the <c>CreateProject</c> completion notification.
	/// </summary>
	private static async Task<string> PollForCreatedCloudProjectKeyAsync(string projectName, CancellationToken cancellationToken)
	{
		// Measures the whole reconcile, lookups and sleeps together, against
		// ReconcilePollBudgetMilliseconds (120000 ms).
		var stopwatch = Stopwatch.StartNew();
		var attempt = 0;
		while (true)
		{
			// Attempt is 1-based and feeds both the backoff and the telemetry properties.
			attempt++;
			// Recomputed each round. On the first attempt almost the full 120000 ms remain, and
			// the cast to int cannot overflow because the value is at most the budget.
			var remainingMilliseconds = ReconcilePollBudgetMilliseconds - stopwatch.ElapsedMilliseconds;
			if (remainingMilliseconds <= 0)
			{
				AblyDiag("Reconcile gave up: the polling budget was exhausted before this lookup could start.", SeverityLevel.Warning, (nameof(attempt), attempt), (nameof(stopwatch.ElapsedMilliseconds), stopwatch.ElapsedMilliseconds));
				return null;
			}

			string createdProjectKey;
			{
				// Cap the in-flight GetProjectRoles request by the remaining budget, so a hung
				// request cannot run past the budget.
				using (var budgetSource = new CancellationTokenSource((int) remainingMilliseconds))
				using (var lookupSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, budgetSource.Token))
				{
					// The linked token fires on a caller cancel or when the remaining budget
					// elapses. TryReconcile turns either into null, so the checks below decide
					// what happens next.
					createdProjectKey = await TryReconcileCreatedCloudProjectKeyAsync(projectName, attempt, lookupSource.Token);
				}
			}

			// Checked before cancellation, so a match found in the same round as a cancel is still
			// returned.
			if (!string.IsNullOrEmpty(createdProjectKey))
			{
				AblyDiag("Reconcile found the created project.", SeverityLevel.Warning, (nameof(attempt), attempt), (nameof(stopwatch.ElapsedMilliseconds), stopwatch.ElapsedMilliseconds));
				return createdProjectKey;
			}

			// Only the caller's token is checked here. A budget-timer cancel falls through to the
			// delay check, which then stops because the elapsed time has reached the budget.
			if (cancellationToken.IsCancellationRequested)
			{
				AblyDiag("Reconcile cancelled by the user during a lookup.", SeverityLevel.Warning, (nameof(attempt), attempt), (nameof(stopwatch.ElapsedMilliseconds), stopwatch.ElapsedMilliseconds));
				return null;
			}

			// Backoff per attempt: 1 → 3000, 2 → 6000, 3 → 12000, 4 → 24000, 5 and later → 30000
			// ms. After four misses the sleeps alone add up to 45000 ms.
			var delayMilliseconds = GetReconcilePollDelayMilliseconds(attempt);
			// Stops instead of sleeping when the wake-up would fall at or past the budget, since
			// no lookup could then start. For example, 100000 ms elapsed plus a 30000 ms delay
			// gives 130000 ≥ 120000, so polling ends.
			if (stopwatch.ElapsedMilliseconds + delayMilliseconds >= ReconcilePollBudgetMilliseconds)
			{
				AblyDiag("Reconcile gave up: the project did not appear within the polling budget.", SeverityLevel.Warning, (nameof(attempt), attempt), (nameof(stopwatch.ElapsedMilliseconds), stopwatch.ElapsedMilliseconds));
				return null;
			}

			try
			{
				// Only the caller's token can interrupt the sleep. Task.Delay reports cancellation
				// as TaskCanceledException, which this OperationCanceledException catch also
				// covers.
				await Task.Delay(delayMilliseconds, cancellationToken);
			}
			catch (OperationCanceledException)
			{
				AblyDiag("Reconcile cancelled by the user while waiting to retry.", SeverityLevel.Warning, (nameof(attempt), attempt), (nameof(stopwatch.ElapsedMilliseconds), stopwatch.ElapsedMilliseconds));
				return null;
			}
		}
	}

	/// <summary>
	/// Gives the delay after a 1-based attempt: 3000 ms doubled once per earlier attempt and capped
	/// at 30000 ms; attempts below 1 give 0. For attempt 3 it doubles twice to 12000. For attempt 5
	/// it doubles four times to 48000, which is clamped to 30000.
	/// </summary>
	internal static int GetReconcilePollDelayMilliseconds(int attempt)
	{
		if (attempt < 1)
		{
			return 0;
		}

		var delayMilliseconds = ReconcilePollFirstIntervalMilliseconds;
		for (var completedAttempt = 1; completedAttempt < attempt; completedAttempt++)
		{
			// Stops doubling once the cap is reached, so very large attempt counts cannot overflow
			// int and the loop ends early.
			if (delayMilliseconds >= ReconcilePollMaxIntervalMilliseconds)
			{
				break;
			}

			delayMilliseconds *= 2;
		}

		// Clamps the one overshoot the last doubling can produce (24000 → 48000 → 30000).
		return Math.Min(delayMilliseconds, ReconcilePollMaxIntervalMilliseconds);
	}

	/// <summary>
	/// One reconcile attempt: queries <c>GetProjectRoles</c> and returns the cloud-side project key
	/// when a project with the target name is visible to the calling contact, or null on mismatch,
	/// cancellation or error. Errors are tracked via telemetry and treated as a non-match.
	/// </summary>
	private static async Task<string> TryReconcileCreatedCloudProjectKeyAsync(string projectName, int attempt, CancellationToken cancellationToken)
	{
		try
		{
			// The budget-linked token reaches the HTTP call, so a hung request is cut off when the
			// poll budget runs out.
			var response = await CitaviWebApiClient.GetFromCitaviApiAsync(CitaviAccount.WebApiClient, "GetProjectRoles", cancellationToken);
			var roles = await response.Content.ReadAsAsync<IEnumerable<CloudProjectRole>>(cancellationToken);
			// A successful response without a matching name returns null, which the poller treats
			// like any other miss.
			return FindCloudProjectKeyByName(roles, projectName);
		}
		catch (OperationCanceledException)
		{
			// Covers both the caller's cancel and the budget timer; the poller tells them apart by
			// checking only the caller's token.
			return null;
		}
		catch (Exception ex)
		{
			// Logged with the attempt number and suppressed, so a failed lookup counts as a miss
			// and polling continues until the budget or a cancel stops it.
			Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Suppress, (nameof(attempt), attempt));
			return null;
		}
	}

	/// <summary>
	/// Picks the cloud-side <c>ProjectEntry.Key</c> of the first project whose name
	/// matches the requested one, ignoring case.
	/// </summary>
	internal static string FindCloudProjectKeyByName(IEnumerable<CloudProjectRole> roles, string projectName)
	{
		// A null role list counts as no match.
		if (roles == null)
		{
			return null;
		}

		// Uses an invariant-culture, case-insensitive comparison, so "Thesis" matches "THESIS".
		// The ?. chain returns null when nothing matches or the matched role has no entry.
		return roles.FirstOrDefault(role => string.Equals(role.ProjectEntry?.Name, projectName, StringComparison.InvariantCultureIgnoreCase))?.ProjectEntry?.Key;
	}

	/// <summary>
	/// EnsureSuccessStatusCode throws before KnownProjects is touched, so a failed server delete
	/// leaves the known-projects list and the local cache as they were.
	/// </summary>
	public async Task DeleteCloudProjectAsync(string projectKey, IProgress<PercentageAndTextProgressInfo> progress)
	{
		using (var client = CitaviWebApiClient.CreateProjectClient(projectKey, CitaviAccount.DataCenterShortName))
		{
			var response = await client.GetAsync("deleteProject");
			response.EnsureSuccessStatusCode();
			Engine.Settings.General.KnownProjects.Remove(projectKey);
		}

		// The local cache is removed only when LocalCacheInfo holds a non-empty entry for the key.
		if (LocalCacheInfo.Instance[projectKey] == LocalProjectCacheInfo.Empty) return;
		LocalProjectCache.Remove(projectKey);
	}

	/// <summary>
	/// The handler is registered before the POST so the server's reply, routed by connection id and
	/// callback id, has a receiver. The filter only passes messages whose payload equals
	/// projectKey.
	/// </summary>
	public async Task ExportCommonAsync(string projectKey, Action<string> callbackHandler)
	{
		using (var client = CitaviWebApiClient.CreateProjectClient(projectKey, CitaviAccount.DataCenterShortName))
		{
			const string ablyChannelName = "ExportCommon";
			var callbackId = GenericSignalRCallbackFactory.Register(ablyChannelName, callbackHandler, o => (string) o == projectKey);
			var param = new
			{
				projectKey = projectKey,
				connectionId = CitaviEngine.AblyClient.ConnectionId,
				callbackId = callbackId.ToString()
			};
			// Sends the key, the current connection id and the callback id as UTF-8 JSON to the
			// "ExportCommon" endpoint, the same name used as the callback channel.
			var content = new StringContent(JsonConvert.SerializeObject(param), Encoding.UTF8, "application/json");
			var response = await client.PostAsync(ablyChannelName, content);
			response.EnsureSuccessStatusCode();
		}
	}

	public async Task LeaveCloudProjectAsync(string projectKey, IProgress<PercentageAndTextProgressInfo> progress)
	{
		using (var client = CitaviWebApiClient.CreateProjectClient(projectKey, CitaviAccount.DataCenterShortName))
		{
			// Removes the current contact, identified by CitaviAccount.ContactKey, from the
			// project. Local state is cleared only after the server call succeeds, as in
			// DeleteCloudProjectAsync.
			var response = await client.GetAsync($"RemoveUserFromProject?projectKey={projectKey}&contactKey={CitaviAccount.ContactKey}");
			response.EnsureSuccessStatusCode();
			Engine.Settings.General.KnownProjects.Remove(projectKey);
		}

		if (LocalCacheInfo.Instance[projectKey] == LocalProjectCacheInfo.Empty) return;
		LocalProjectCache.Remove(projectKey);
	}

	/// <summary>
	/// Runs on the thread pool. loadFromCache becomes true only when a cache entry exists, no
	/// restore change map exists, and the client is either offline or the server accepts the cache.
	/// In every other case, and on any exception in the cache path, the "download" web job fetches
	/// the full project.
	/// </summary>
	private Task LoadProjectAsync(Project project, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
	{
		return Task.Run(
			async () =>
			{
				bool loadFromCache = false;
				try
				{
					// Moves a restore change map from its old location to the current one: it
					// copies only if no current map exists, then deletes the old file. Failures
					// are logged and do not stop the load.
					if (project.PersistenceManager.RestoreManager.RestoreChangeMapExists_Old)
					{
						try
						{
							if (!project.PersistenceManager.RestoreManager.RestoreChangeMapExists)
							{
								File.Copy(project.PersistenceManager.RestoreManager.RestoreChangeMapFullFileName_Old, project.PersistenceManager.RestoreManager.RestoreChangeMapFullFileName);
							}
							File.Delete(project.PersistenceManager.RestoreManager.RestoreChangeMapFullFileName_Old);
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
					}

					var cacheInfo = LocalCacheInfo.Instance[project];
					AblyDiag($"LoadProjectAsync: CacheInfo={cacheInfo != LocalProjectCacheInfo.Empty}, RestoreMapExists={project.RestoreChangeMapExists}");

					if (cacheInfo != LocalProjectCacheInfo.Empty)
					{
						AblyDiag($"LoadProjectAsync: CacheChangeset={cacheInfo.ChangesetNumber}, CacheVersion={cacheInfo.CacheVersion}, CacheTime={cacheInfo.CacheTime}, CacheName={cacheInfo.Name}");
						// A restore change map takes precedence over the cached zip: the zip is
						// removed and loadFromCache stays false, so the project is downloaded.
						if (!project.RestoreChangeMapExists)
						{
							bool isConnected = project.DesktopProjectConfiguration.CloudProjectInfo.CheckConnectedToCloud();
							AblyDiag($"LoadProjectAsync: CheckConnectedToCloud={isConnected}");
							// Offline, the cache is used without validation; online, the cached
							// changeset, version and time are passed to the server-side check.
							if (isConnected)
							{
								AblyDiag("LoadProjectAsync: ValidateCache START...");
								loadFromCache = await project.DesktopProjectConfiguration.CloudProjectInfo.ValidateCache(cacheInfo.ChangesetNumber, cacheInfo.CacheVersion, cacheInfo.CacheTime, cancellationToken);
								AblyDiag($"LoadProjectAsync: ValidateCache returned {loadFromCache}");
							}
							else
							{
								loadFromCache = true;
								AblyDiag("LoadProjectAsync: Not connected, using cache");
							}
						}
						else
						{
							AblyDiag("LoadProjectAsync: RestoreMap exists, removing zip");
							LocalProjectCache.RemoveZip(project);
						}
					}

					AblyDiag($"LoadProjectAsync: loadFromCache={loadFromCache}");
					if (loadFromCache)
					{
						progress.ReportSafe(Strings.LoadingProjectFromCache, 20);
						// Order matters: the cache is opened, then the changeset is set to the
						// cached number, then the cached change map is added to LiveMap, so the
						// save below has the pending changes to send.
						await LocalProjectCache.OpenAsync(project, cancellationToken);
						project.PersistenceManager.Changeset = cacheInfo.ChangesetNumber;
						progress.ReportSafe(Strings.SynchronizingText, 50);
						project.PersistenceManager.LiveMap.AddRange(LocalProjectCache.GetChangeMap(project));

						if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
						{
							// Send the cached changes to the server, enforcing the multi-user update.
							var hadRestoreChangeMap = project.PersistenceManager.RestoreManager.RestoreChangeMapExists;
							try
							{
								await project.SaveAsync(new DesktopDatabaseSaveOptions { ForceMultiUserUpdate = true }, cancellationToken);
							}
							finally
							{
								// A restore change map written by this save is not kept.
								if (!hadRestoreChangeMap && project.PersistenceManager.RestoreManager.RestoreChangeMapExists)
								{
									project.PersistenceManager.RestoreManager.DeleteRestoreChangeMap();
								}
							}
						}

						// Reports completion at 100 using the name stored in the cache entry.
						progress.ReportSafe(System.StringUtility.FormatString(Strings.OpeningProject, cacheInfo.Name), 100);
					}
					else if (cacheInfo != LocalProjectCacheInfo.Empty)
					{
						// The cache was rejected: its change map JSON is written as the restore
						// change map before the full download, unless a map already exists.
						// FileMode.CreateNew throws if the file exists, and the catch below then
						// falls back to the download.
						var json = LocalProjectCache.GetChangeMapJson(project);
						if (json != null && !project.RestoreChangeMapExists)
						{
							using (var stream = new FileStream(project.PersistenceManager.RestoreManager.RestoreChangeMapFullFileName, FileMode.CreateNew, FileAccess.ReadWrite))
							using (var sw = new StreamWriter(stream))
							{
								await sw.WriteAsync(json.ToString());
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception from the cache path, for example from ValidateCache, OpenAsync
					// or the save, resets loadFromCache so the full download runs.
					AblyDiag("LoadProjectAsync: Cache loading EXCEPTION: " + ex.GetType().Name + ": " + ex.Message);
					loadFromCache = false;
				}

				if (!loadFromCache)
				{
					AblyDiag($"LoadProjectAsync: Full download via CitaviWebJob START - AblyState={AblyConnectivity.CurrentConnectivityState}, AblyConnectionId={CitaviEngine.AblyClient?.ConnectionId}");
					var cloudJob = new CitaviWebJob(project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient, "download");
					// The job's properties must include TemporaryContainerAccess (a
					// JSON-serialised AzureBlobAccess) and may include Changeset.
					var properties = await cloudJob.RunAsync(null, cancellationToken, progress);
					AblyDiag("LoadProjectAsync: CitaviWebJob DONE");
					progress.ReportSafe(Strings.DownloadingProject, 0);

					var baci = JsonConvert.DeserializeObject<AzureBlobAccess>(properties["TemporaryContainerAccess"]);
					// The container URI is built by appending the shared access signature to the
					// container address.
					var blobContainerClient = new BlobContainerClient(new Uri(baci.Uri + baci.SharedAccessSignature));
					var projectXmlBlob = blobContainerClient.GetBlockBlobClient("project.xml");

					// If project.xml is absent, nothing is loaded and no error is raised.
					if (await projectXmlBlob.ExistsAsync())
					{
						// The blob's ContentLength sizes the progress stream so DownloadToAsync
						// can report percentages.
						var props = projectXmlBlob.GetProperties().Value;
						progress.ReportSafe(Strings.OpenProjectFromCloud_LoadingProject);
						var projectLoaderFromXml = new XmlToProject(project);
						// The whole XML is buffered in memory before parsing.
						var outerStream = new MemoryStream();

						using (var progressStream = new ProgressStream(outerStream, new Progress<int>(percentage =>
						{
							progress.ReportSafe(Strings.DownloadingProject, percentage);
						})))
						{
							progressStream.SetLength(props.ContentLength);

							await projectXmlBlob.DownloadToAsync(progressStream);

							// Don't try to move the position back to 0 - the position is already beyond the end of the file here! Directly set the position to 0.
							progressStream.ParentStream.Position = 0;
							projectLoaderFromXml.Load(progressStream.ParentStream, null);
						}
						// The static-id fix runs only when its backing field is already set.
						if (project.DesktopProjectConfiguration._staticIdFix != null)
						{
							await project.DesktopProjectConfiguration.StaticIdFix.ExecuteForCloud(cancellationToken);
						}

						if (properties.TryGetValue("Changeset", out var changeset))
						{
							// When no Changeset is returned, the project's changeset keeps its
							// previous value.
							project.PersistenceManager.Changeset = Convert.ToInt64(changeset);
						}
					}
				}
			});
	}

	/// <summary>
	/// Failures are logged, not thrown, and leave AccessTokens unchanged. Not being connected is
	/// logged at Verbose level, while other errors are logged as Warning.
	/// </summary>
	private async Task LoadAccessTokenAsync(Project project, CancellationToken cancellationToken)
	{
		try
		{
			var response = await CitaviWebApiClient.GetFromCitaviApiAsync(project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient, "ProjectAccessTokens", cancellationToken);
			response.EnsureSuccessStatusCode();
			project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens = await response.Content.ReadAsAsync<AzureProjectAccess>(cancellationToken);
		}
		catch (NotConnectedToCloudException ex)
		{
			Telemetry.TrackException(ex, SeverityLevel.Verbose);
		}
		catch (Exception ex)
		{
			Telemetry.TrackException(ex, SeverityLevel.Warning);
		}
	}

	private async Task LoadProjectSettingsAsync(Project project, CancellationToken cancellationToken)
	{
		// When offline, the settings keep whatever they held before.
		if (!NetworkInformation.IsNetworkAvailable) return;

		try
		{
			var projectSettingsTask = project.ProjectSettings.LoadAsync(cancellationToken);
			var projectUserSettingsTask = project.ProjectUserSettings.LoadAsync(cancellationToken);
			// Both settings loads run concurrently. Any failure from either is swallowed, so
			// opening continues.
			await Task.WhenAll(projectSettingsTask, projectUserSettingsTask);
		}
		catch (Exception)
		{ }
	}

	/// <summary>
	/// Steps run in a fixed order: web client, access tokens, cloud-info initialisation, data load,
	/// list registration, known projects, channel entry, callbacks, and finally AddAsProjectUser.
	/// LoadAccessTokenAsync and LoadProjectAsync use the web client created here.
	/// </summary>
	private async Task<Project> OpenCloudProjectAsync(DesktopProjectConfiguration desktopConfiguration, OpenProjectOptions options, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
	{
		AblyDiag($"OpenCloudProjectAsync START - NetworkAvailable={Net.NetworkInformation.IsNetworkAvailable}, AblyState={AblyConnectivity.CurrentConnectivityState}");
		// Waits for a connection only when the network is up but the cloud connection is
		// disconnected; when offline it continues straight away.
		if (Net.NetworkInformation.IsNetworkAvailable && AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Disconnected)
		{
			//only in offline state, wait for ably connection to be available
			AblyDiag("Ably is Disconnected, calling CheckAblyConnectionAsync...");
			await AblyConnectivity.CheckAblyConnectionAsync();
			AblyDiag($"CheckAblyConnectionAsync returned, AblyState={AblyConnectivity.CurrentConnectivityState}");
		}

		var project = new Project(Engine, desktopConfiguration);
		var csBuilder = new CloudCSBuilder(desktopConfiguration.ConnectionString);
		AblyDiag($"ProjectKey={project.Key}, ConnectionString={csBuilder}");
		// Must come before LoadAccessTokenAsync and LoadProjectAsync, which call through
		// CloudProjectInfo.WebApiClient.
		await project.DesktopProjectConfiguration.CloudProjectInfo.CreateWebClientAsync(project.Key);
		AblyDiag($"WebClient created, BaseAddress={project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient?.BaseAddress}");

		progress.ReportSafe(Strings.LoadingSettings);
		if (NetworkInformation.IsNetworkAvailable)
		{
			AblyDiag("LoadAccessTokenAsync START...");
			await LoadAccessTokenAsync(project, cancellationToken);
			AblyDiag($"LoadAccessTokenAsync DONE, HasAccessTokens={project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens != null}");
		}
		else
		{
			AblyDiag("Network not available, skipping LoadAccessTokenAsync");
		}

		AblyDiag($"InitializeAsync START - AblyState={AblyConnectivity.CurrentConnectivityState}");
		await project.DesktopProjectConfiguration.CloudProjectInfo.InitializeAsync(
			cancellationToken: cancellationToken);
		AblyDiag($"InitializeAsync DONE - RoleType={desktopConfiguration.ProjectRoleType}, DbPermission={desktopConfiguration.Permissions.DbPermission}");

		if (project.DesktopProjectConfiguration.CloudProjectInfo.IsEmptyProject) //even if user has access rights this is an empty project
		{
			project.DesktopProjectConfiguration.IsLoaded = true; //so whenever succeeding code checks IsLoaded we return true
			progress.ReportSafe(Strings.OpeningProjectText, 95);
		}
		else
		{
			// Settings load after the data; for an empty project both steps are skipped.
			await LoadProjectAsync(project, cancellationToken, progress);
			await LoadProjectSettingsAsync(project, cancellationToken);
		}

		// Subscribing to Disposed makes Project_Disposed remove the project from the list when it
		// is disposed.
		ObserveProject(project, true);
		_innerList.Add(project);
		// Null options count as adding to known projects. The entry goes to the front, and a
		// failed settings save propagates here, unlike in the local-project path.
		if (options is null || options.AddToKnownProjects)
		{
			var knownProject = new Citavi.Settings.KnownProject(ProjectType.DesktopCloud, project.ProjectSettings.ColorSchemeIdentifier, csBuilder.ToString(), project.Name);
			Engine.Settings.General.KnownProjects.Insert(0, knownProject);

			await Engine.Settings.General.SaveAsync();
		}

		await CitaviEngine.AblyClient.EnterProjectChannelAsync(project);

		// Each callback's filter compares the message payload with project.Key, so with several
		// cloud projects open each receives only its own messages.
		GenericSignalRCallbackFactory.Register(
			"UpdateLocalRepository",
			(Action<long>) project.PersistenceManager.UpdateLocalRepositoryCallback,
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"OnlineUsersChanged",
			(Action<string>) (async key => await project.DesktopProjectConfiguration.CloudProjectInfo.UpdateProjectUsersCallback(key)),
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"ToggleProjectSaveEnabledDisabled",
			(Action<KeyValuePair<string, bool>>) project.DesktopProjectConfiguration.CloudProjectInfo.ToggleSaveEnabledDisabledCallback,
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"ReceivedChatMessage",
			(Action<ChatMessage>) project.DesktopProjectConfiguration.CloudProjectInfo.ReceivedChatMessageCallback,
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"ProjectMemberRemoved",
			(Action<string>) project.Contacts.RemoveMember,
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"ProjectMemberInvited",
			(Action<string>) (async rawData =>
			{
				await project.Contacts.AddMemberAsync(rawData);
			}),
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"ProjectMemberAdded",
			(Action<string>) (async rawData =>
			{
				await project.Contacts.AddMemberAsync(rawData);
			}),
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"ProjectRoleChanged",
			(Action<IDictionary<string, string>>) (async rawData =>
			{
				await project.Contacts.OnCloudProjectRoleChanged(rawData);
			}),
			o => (string) o == project.Key);

		GenericSignalRCallbackFactory.Register(
			"BroadcastSettingChange",
			(Action<IDictionary<string, string>>)
			(rawData => { project.OnCloudSettingsChanged(rawData); }),
			o => (string) o == project.Key);

		// Project color changed on another machine: apply it locally without broadcasting it again.
		GenericSignalRCallbackFactory.Register(
			"ProjectProperties",
			(Action<IDictionary<string, string>>)
			(props =>
			{
				if (props.TryGetValue("ProjectColor", out var colorRaw) && colorRaw != null
				    && Enum.TryParse<Drawing.ColorSchemeIdentifier>(colorRaw, true, out var id))
				{
					// Broadcasting is suspended while the color is set and resumed in finally, so
					// a throwing setter cannot leave it suspended.
					project.ProjectSettings.SuspendBroadcasting();
					try
					{
						project.ProjectSettings.ColorSchemeIdentifier = id;
					}
					finally
					{
						project.ProjectSettings.ResumeBroadcasting();
					}
				}
			}),
			o => (string) o == project.Key);

		// Runs last, after the project is in the list and all callbacks are registered.
		await project.DesktopProjectConfiguration.CloudProjectInfo.AddAsProjectUser();
		return project;
	}
	#endregion
}
