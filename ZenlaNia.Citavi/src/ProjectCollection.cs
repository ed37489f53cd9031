/*
 * Holds the projects open in an engine and is the entry point for creating and opening them.
 * AddAsync checks the options per project type and creates the storage (cloud job, SQLite file or
 * SQL Server database). It then opens a DesktopProjectConfiguration from the resulting connection
 * string and passes it to OpenAsync. OpenAsync returns an already loaded instance when one
 * matches; otherwise it loads the project, adds it to the inner list and watches its Disposed
 * event so disposed projects leave the list. The IList surface is read-only: the mutating
 * interface members and the index setter throw, and additions happen only through Add and the open
 * paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Settings;
namespace ZenlaNia.Citavi
{
	public sealed partial class ProjectCollection : IList<Project>
	{
		#region Fields

		/// <summary>
		/// Backs every lookup and enumeration. Add, OpenAsync, OpenCloudProjectAsync, Remove and
		/// Project_Disposed change it.
		/// </summary>
		private List<Project> _innerList;

		#endregion

		#region Constructors

		internal ProjectCollection(CitaviEngine engine)
		{
			Engine = engine;
			_innerList = new List<Project>();
		}

		#endregion

		#region Properties

		public int Count => _innerList.Count;

		internal CitaviEngine Engine { get; private set; }

		#endregion

		#region Operators

		/// <summary>
		/// Read access by position; the setter always throws, so the list cannot be changed through
		/// the indexer.
		/// </summary>
		public Project this[int index]
		{
			get => _innerList[index];
			set => throw new NotImplementedException();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Resolves through the configuration's ConnectionIdentifier, so it behaves like the string
		/// indexer, including throwing when nothing matches.
		/// </summary>
		public Project this[DesktopProjectConfiguration desktopConfiguration]
		{
			get
			{
				if (desktopConfiguration == null) throw new ArgumentNullException(nameof(desktopConfiguration));
				return this[desktopConfiguration.ConnectionIdentifier];
			}
		}

		public Project this[string connectionIdentifier]
		{
			get
			{
				// Null or empty identifiers are rejected with ArgumentNullException before any
				// search.
				if (string.IsNullOrEmpty(connectionIdentifier)) throw new ArgumentNullException(nameof(connectionIdentifier));

				// If two loaded projects share an identifier, for example separate multi-user
				// instances, the lowest instance is returned. The lookup ignores case.
				var result = _innerList.Where(item => !string.IsNullOrEmpty(item.DesktopProjectConfiguration.ConnectionIdentifier) && item.DesktopProjectConfiguration.ConnectionIdentifier.Equals(connectionIdentifier, StringComparison.OrdinalIgnoreCase)).OrderBy(item => item.DesktopProjectConfiguration.MultiUserInstance).FirstOrDefault();
				// Throws instead of returning null, so callers should check IsLoaded first.
				if (result == null) throw new KeyNotFoundException();
				return result;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The compatibility check runs first, so a project of the wrong type throws
		/// InvalidOperationException before it is observed or listed. The concurrent-user timer
		/// starts only for the three desktop types.
		/// </summary>
		internal void Add(Project project)
		{
			CheckEngineAndProjectTypeCompatibility(Engine.EngineType, project.ProjectType);
			ObserveProject(project, true);
			_innerList.Add(project);

			switch (project.ProjectType)
			{
				case ProjectType.DesktopCloud:
				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:
					project.StartConcurrentUserInfoTimer();
					break;
			}
		}

		public Task<Project> AddAsync(string connectionString)
		{
			return AddAsync(connectionString, null, CancellationToken.None);
		}

		/// <summary>
		/// Wraps the string into creation options; every other option keeps its default, including
		/// ProjectType.
		/// </summary>
		public Task<Project> AddAsync(string connectionString, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			var options = new ProjectCreationOptions { ConnectionString = connectionString };
			return AddAsync(options, progress, cancellationToken);
		}

		public Task<Project> AddAsync(ProjectCreationOptions options)
		{
			return AddAsync(options, null, CancellationToken.None);
		}

		/// <summary>
		/// Proceeds in three phases: check required fields per type, create the storage, then open
		/// it through DesktopProjectConfiguration.OpenAsync and OpenAsync. Types not named in the
		/// switches skip the first two phases and go straight to opening.
		/// </summary>
		public async Task<Project> AddAsync(ProjectCreationOptions options, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			Telemetry.TrackTrace("ProjectCollection.AddAsync:");
			if (options is null) throw new ArgumentNullException(nameof(options));

			// Cloud needs a name, SQLite needs a path and local creation allowed by AdminSettings,
			// and SQL Server needs both a connection string and a name.
			switch (options.ProjectType)
			{
				case ProjectType.DesktopCloud:
					if (string.IsNullOrEmpty(options.ProjectName)) throw new ArgumentNullException(nameof(ProjectCreationOptions.ProjectName));
					break;

				case ProjectType.DesktopSQLite:
					if (AdminSettings.DisableNewLocalProjects) throw new ApplicationException("Your administrator has disabled the creation of local projects");
					if (string.IsNullOrEmpty(options.ConnectionString)) throw new ArgumentNullException(nameof(ProjectCreationOptions.ConnectionString));
					break;

				case ProjectType.DesktopSqlServer:
					if (string.IsNullOrEmpty(options.ConnectionString)) throw new ArgumentNullException(nameof(ProjectCreationOptions.ConnectionString));
					if (string.IsNullOrEmpty(options.ProjectName)) throw new ArgumentNullException(nameof(ProjectCreationOptions.ProjectName));
					break;
			}

			switch (options.ProjectType)
			{
				case ProjectType.DesktopCloud:
					await AddCloudProjectAsync(options, progress, cancellationToken);
					break;

				case ProjectType.DesktopSQLite:
					// Make sure the project file always carries the default project extension.
					var databaseInfo = new FileInfo(options.ConnectionString);
					// Forces the default extension onto the full path. FileInfo makes a relative
					// path absolute, so "Thesis.db" becomes the default-extension file of the same
					// name in the current directory.
					options.ConnectionString = Path.ChangeExtension(databaseInfo.FullName, FileDialogFilters.CitaviDefaultExtension);
					// A project that is already loaded at that path is refused rather than
					// overwritten.
					if (IsLoaded(options.ConnectionString))
					{
						throw new InvalidOperationException(string.Format(Strings.CannotOverwriteLoadedProject, options.ConnectionString));
					}

					await SQLiteProjectCreator.CreateAsync(options, cancellationToken);
					break;

				case ProjectType.DesktopSqlServer:
					if (IsLoaded(options.ConnectionString))
					{
						throw new InvalidOperationException(string.Format(Strings.CannotOverwriteLoadedProject, options.ConnectionString));
					}

					var sqlPC = new SqlServerProjectCreator(options.ConnectionString);
					// Creates the database named by the connection string; the options' name is
					// not passed to the creator.
					await sqlPC.CreateAsync(null, cancellationToken);
					break;
			}

			var desktopConfiguration = await DesktopProjectConfiguration.OpenAsync(Engine, options.ProjectType, options.ConnectionString, cancellationToken);

			if (options.ProjectType == ProjectType.DesktopCloud)
			{
				// A freshly created cloud project is marked empty, so OpenCloudProjectAsync skips
				// the download and only marks it loaded.
				desktopConfiguration.CloudProjectInfo.IsEmptyProject = true;
			}

			var openOptions = new OpenProjectOptions { AddToKnownProjects = options.AddToKnownProjects };

			var result = await OpenAsync(desktopConfiguration, openOptions, progress, cancellationToken);

			// using UTC makes sense in case of cloud projects as dates
			//   are converted to UTC when saved to server
			// also we apply it to all sqlite projects as well so we understand each other regardless
			result.ProjectSettings.IsUtc = true;
			// UTC is set on the opened project and its configuration only after opening, for every
			// type this method creates.
			desktopConfiguration.WasUtcWhenLoaded = true;

			return result;
		}

		/// <summary>
		/// Returns the server-reported size of all cloud projects minus the size of their locally
		/// cached attachments, covers and file knowledge items. For example, 500 MB on the server
		/// with 120 MB cached gives 380. It returns 0 when there are no cloud projects or the
		/// connection is not Connected.
		/// </summary>
		public Task<double> CalculateRemainingCloudAttachmentSizeInMegabytesAsync(CancellationToken cancellationToken)
		{
			return Task<double>.Run(async () =>
			{
				var cloudProjects = this.Where(i => i.ProjectType == ProjectType.DesktopCloud);
				if (cloudProjects is null || !cloudProjects.Any()) return 0;

				var cacheSize = (double) 0;
				var fullSize = (double) 0;

				foreach (var project in cloudProjects)
				{
					// Checked per project, so losing the connection partway through discards the
					// partial sums and returns 0.
					if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected) return 0;
					await project.DesktopProjectConfiguration.CloudProjectInfo.GetProjectSizeInMbAsync(true);
					// A project whose size is unknown contributes neither to the full size nor to
					// the cached size.
					if (project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb.HasValue)
					{
						fullSize += project.DesktopProjectConfiguration.CloudProjectInfo.ProjectSizeInMb.Value;
						cancellationToken.ThrowIfCancellationRequested();
						// Counts only attached remote attachments whose refreshed caching status
						// is Available, using the cached file's length.
						foreach (var location in project.AllLocations.Where(i => i.Address?.LinkedResourceType == LinkedResourceType.AttachmentRemote && i.Address.LinkedResourceStatus is LinkedResourceStatus.Attached))
						{
							cancellationToken.ThrowIfCancellationRequested();
							location.Address.RefreshCachingStatus();
							if (location.Address.CachingStatus == CachingStatus.Available)
							{
								var file = new FileInfo(location.Address.CacheFilePath);
								cacheSize += file.Length.BytesToMegabytes();
							}
						}

						// Covers count the same way: only attached covers with an available cached
						// file.
						foreach (var reference in project.References.Where(i => !LinkedResource.IsNullOrEmpty(i.CoverPath) && i.CoverPath.LinkedResourceStatus is LinkedResourceStatus.Attached))
						{
							cancellationToken.ThrowIfCancellationRequested();
							reference.CoverPath.RefreshCachingStatus();
							if (reference.CoverPath.CachingStatus == CachingStatus.Available)
							{
								var file = new FileInfo(reference.CoverPath.CacheFilePath);
								cacheSize += file.Length.BytesToMegabytes();
							}
						}

						// File knowledge items count the same way. Any
						// ThrowIfCancellationRequested in these loops ends the task with an
						// OperationCanceledException.
						foreach (var knowledgeItem in project.AllKnowledgeItems.Where(i => i.KnowledgeItemType == KnowledgeItemType.File && !LinkedResource.IsNullOrEmpty(i.Address) && i.Address.LinkedResourceStatus == LinkedResourceStatus.Attached))
						{
							cancellationToken.ThrowIfCancellationRequested();
							knowledgeItem.Address.RefreshCachingStatus();
							if (knowledgeItem.Address.CachingStatus == CachingStatus.Available)
							{
								var file = new FileInfo(knowledgeItem.Address.CacheFilePath);
								cacheSize += file.Length.BytesToMegabytes();
							}
						}
					}
				}

				return fullSize - cacheSize;
			});
		}

		/// <summary>
		/// Volatile engines accept only Volatile projects, Desktop and DbServerManager engines
		/// accept the three desktop types, and WordAddIn engines accept only WordAddIn projects.
		/// Other engine types are not checked.
		/// </summary>
		private static void CheckEngineAndProjectTypeCompatibility(CitaviEngineType engineType, ProjectType projectType)
		{
			switch (engineType)
			{
				case CitaviEngineType.Volatile:
					if (projectType != ProjectType.Volatile) throw new InvalidOperationException(StringUtility.FormatString("Cannot add a Project of type {0} to a CitaviEngine of type {1}", projectType, engineType));
					break;

				case CitaviEngineType.Desktop:
				case CitaviEngineType.DbServerManager:
					if (projectType != ProjectType.DesktopCloud && projectType != ProjectType.DesktopSQLite && projectType != ProjectType.DesktopSqlServer) throw new InvalidOperationException(StringUtility.FormatString("Cannot add a Project of type {0} to a CitaviEngine of type {1}", projectType, engineType));
					break;

				case CitaviEngineType.WordAddIn:
					if (projectType != ProjectType.WordAddIn) throw new InvalidOperationException(StringUtility.FormatString("Cannot add a Project of type {0} to a CitaviEngine of type {1}", projectType, engineType));
					break;
			}
		}

		public bool Contains(Project item)
		{
			return _innerList.Contains(item);
		}

		public void CopyTo(Project[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Creates a file name for the Citavi Project with all necessary folders.
		/// </summary>
		public string CreateProjectFolders(DirectoryInfo parentDirectory, string projectName, bool forceNewFolder = false)
		{
			if (parentDirectory is null)
				throw new ArgumentNullException(nameof(parentDirectory));
			if (string.IsNullOrEmpty(projectName))
				throw new ArgumentNullException(nameof(projectName));

			// The default extension is stripped so folder and file names derive from the bare
			// name.
			if (Path.GetExtension(projectName).Equals(FileDialogFilters.CitaviDefaultExtension, StringComparison.OrdinalIgnoreCase))
			{
				projectName = Path.GetFileNameWithoutExtension(projectName);
			}

			// We must decide if we want to use the given parent directory or if we are required to build our own sub folder
			if (parentDirectory.Name.Equals(projectName, StringComparison.OrdinalIgnoreCase))
			{
				// 1. If the parent folder name is equal to the project name we can use it as the project folder.
				if (forceNewFolder)
				{
					// With forceNewFolder, a path under the parent's parent, made unique by Path2,
					// becomes the new folder. The project file inside it takes that folder's name
					// with the default extension.
					projectName = Path2.GetUniqueFilePath(parentDirectory.Parent, projectName);
					parentDirectory = new DirectoryInfo(projectName);
					projectName = Path.ChangeExtension(parentDirectory.Name, FileDialogFilters.CitaviDefaultExtension);
					projectName = Path.Combine(parentDirectory.FullName, projectName);
				}
				else
				{
					// The folder is reused, and only the file name inside it is made unique by
					// Path2.
					projectName = Path.ChangeExtension(projectName, FileDialogFilters.CitaviDefaultExtension);
					projectName = Path2.GetUniqueFilePath(parentDirectory, projectName);
				}
			}
			else
			{
				// 2. We need to build our own sub-dir wether we want to or not.
				projectName = Path2.GetUniqueFilePath(parentDirectory, projectName);
				// For example, parent "D:\Projects" and name "Thesis" give the folder
				// D:\Projects\Thesis, when that path is free, and the file
				// D:\Projects\Thesis\Thesis with the default extension.
				parentDirectory = new DirectoryInfo(projectName);
				projectName = Path.ChangeExtension(parentDirectory.Name, FileDialogFilters.CitaviDefaultExtension);
				projectName = Path.Combine(parentDirectory.FullName, projectName);
			}

			// The folder, then its "Citavi Attachments" and "Covers" subfolders, are created only
			// when missing, so repeated calls are harmless.
			if (!parentDirectory.Exists)
			{
				parentDirectory.Create();
			}

			var attachmentsPath = Path.Combine(parentDirectory.FullName, "Citavi Attachments");
			if (!Directory.Exists(attachmentsPath))
			{
				Telemetry.TrackTrace("Create Attachments folder", SeverityLevel.Verbose,
				              ("Attachments folder path - Length", attachmentsPath.Length.ToString()),
				              ("characters", attachmentsPath));
				Directory.CreateDirectory(attachmentsPath);
			}

			attachmentsPath = Path.Combine(attachmentsPath, "Covers");
			if (!Directory.Exists(attachmentsPath))
			{
				Telemetry.TrackTrace("Create Covers folder", SeverityLevel.Verbose,
				              ("Covers folder path - Length", attachmentsPath.Length.ToString()),
				              ("characters", attachmentsPath));
				Directory.CreateDirectory(attachmentsPath);
			}

			// Returns the full path of the project file, not the folder.
			return projectName;
		}

		public int IndexOf(Project item)
		{
			return _innerList.IndexOf(item);
		}

		/// <summary>
		/// Matches both the identifier and the multi-user instance, unlike the public string
		/// overload.
		/// </summary>
		public bool IsLoaded(DesktopProjectConfiguration desktopConfiguration)
		{
			return IsLoaded(desktopConfiguration.ConnectionIdentifier, desktopConfiguration.MultiUserInstance);
		}

		/// <summary>
		/// Returns whether a project with the given connection identifier has been loaded.
		/// </summary>
		/// <param name="connectionIdentifier">Usually the path to a project</param>
		public bool IsLoaded(string connectionIdentifier)
		{
			// Compares identifiers ignoring case and ignores the multi-user instance, so any
			// instance counts as loaded.
			return _innerList.Where(item => item.DesktopProjectConfiguration.ConnectionIdentifier != null && item.DesktopProjectConfiguration.ConnectionIdentifier.Equals(connectionIdentifier, StringComparison.OrdinalIgnoreCase)).Any();
		}

		private bool IsLoaded(string connectionIdentifier, int multiUserInstance)
		{
			return _innerList.Where(item => item.DesktopProjectConfiguration.ConnectionIdentifier != null && item.DesktopProjectConfiguration.ConnectionIdentifier.Equals(connectionIdentifier, StringComparison.OrdinalIgnoreCase) && item.DesktopProjectConfiguration.MultiUserInstance == multiUserInstance).Any();
		}

		/// <summary>
		/// Subscribing and unsubscribing go through one method so every add and dispose path uses
		/// the same handler.
		/// </summary>
		private void ObserveProject(Project project, bool start)
		{
			if (start)
			{
				project.Disposed += Project_Disposed;
			}
			else
			{
				project.Disposed -= Project_Disposed;
			}
		}

		/// <summary>
		/// <para>Opens a project a project ignoring any filters set in the default settings it was saved last.</para>
		/// <para>Cancel options:<list type="bullet">
		///             <item>
		///                 <term>SqlServer</term>
		/// 			<description>On cancellation an exception of type OperationCanceledException is thrown.</description>
		/// 		    </item>
		/// 		    <item>
		///                 <term>SQLite</term>
		/// 			<description>On cancellation a null value is returned and connecting to the database is aborted.</description>
		/// 		    </item>
		/// 	    </list>
		/// </para>
		/// </summary>
		public Task<Project> OpenAsync(DesktopProjectConfiguration configuration)
		{
			return OpenAsync(configuration, null, null, CancellationToken.None);
		}

		/// <summary>
		/// <para>Opens a project a project ignoring any filters set in the default settings it was saved last.</para>
		/// <para>Cancel options:<list type="bullet">
		///             <item>
		///                 <term>SqlServer</term>
		/// 			<description>On cancellation an exception of type OperationCanceledException is thrown.</description>
		/// 		    </item>
		/// 		    <item>
		///                 <term>SQLite</term>
		/// 			<description>On cancellation a null value is returned or and connecting to the database is aborted.</description>
		/// 		    </item>
		/// 	    </list>
		/// </para>
		/// </summary>
		public Task<Project> OpenAsync(DesktopProjectConfiguration configuration, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			return OpenAsync(configuration, null, progress, cancellationToken);
		}

		/// <summary>
		/// <para>Opens a project a project ignoring any filters set in the default settings it was saved last.</para>
		/// <para>Cancel options:<list type="bullet">
		///             <item>
		///                 <term>SqlServer</term>
		/// 			<description>On cancellation an exception of type OperationCanceledException is thrown.</description>
		/// 		    </item>
		/// 		    <item>
		///                 <term>SQLite</term>
		/// 			<description>On cancellation a null value is returned and connecting to the database is aborted.</description>
		/// 		    </item>
		/// 	    </list>
		/// </para>
		/// </summary>
		public async Task<Project> OpenAsync(DesktopProjectConfiguration configuration, OpenProjectOptions options, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			if (configuration is null) throw new ArgumentNullException(nameof(configuration));
			// Only instance 0 reuses an already loaded project; a non-zero multi-user instance
			// always opens a new one.
			if (configuration.MultiUserInstance == 0 && IsLoaded(configuration)) return this[configuration];

			if (!await configuration.IsReadyToOpenAsync()) throw new ArgumentException("Cannot open this project. Check the DesktopProjectConfiguration first.");

			if (configuration.ProjectType == ProjectType.DesktopSqlServer)
			{
				try
				{
					// Setting the engine's SQL Server info can fail in three known ways, each
					// rethrown with a user-facing message and the original as inner exception.
					Engine.SqlServerInfo = configuration.SqlServerProjectInfo.SqlServerInfo;
				}
				catch (NotAllProjectsClosedException ex)
				{
					throw new InvalidOperationException(Strings.YouNeedToCloseAllProjectsToOpenThisProject, ex);
				}
				catch (InvalidOperationException ex)
				{
					throw new InvalidOperationException(Strings.SqlServerInfo_AlreadyConnectedToAnotherDbServer_CannotOpenProject, ex);
				}
				catch (DbServerLicenseException ex)
				{
					throw new DbServerLicenseException(Strings.SqlServerInfo_LicensedFromAnotherDbServer_CannotOpenProject, ex, DbServerLicenseExceptionCode.LicensedFromAnotherDbServer);
				}
			}

			// Runs after the readiness check, so an incompatible type fails before any loading.
			CheckEngineAndProjectTypeCompatibility(Engine.EngineType, configuration.ProjectType);
			Project project;

			switch (configuration.ProjectType)
			{
				case ProjectType.DesktopCloud:
					// The cloud path adds the project to the list and registers callbacks itself;
					// the timer is started here.
					project = await OpenCloudProjectAsync(configuration, options, progress, cancellationToken);
					project.StartConcurrentUserInfoTimer();
					break;

				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:
				case ProjectType.WordAddIn:
				case ProjectType.Volatile:
					project = new Project(Engine, configuration);
					await project.PersistenceManager.LoadAsync(progress, cancellationToken);
					// Runs right after the persistence load and before the project is observed or
					// listed.
					project.Addresses.MoveLeftBehindAttachments();

					ObserveProject(project, true);
					_innerList.Add(project);

					// In this branch only SQLite and SQL Server reach the timer; cloud is handled
					// above.
					switch (project.ProjectType)
					{
						case ProjectType.DesktopCloud:
						case ProjectType.DesktopSQLite:
						case ProjectType.DesktopSqlServer:
							project.StartConcurrentUserInfoTimer();
							break;
					}

					// Failures in recording the known project are logged and do not fail the open.
					if (options is null || options.AddToKnownProjects)
					{
						try
						{
							Engine.Settings.General.KnownProjects.Insert(0, project);
							await Engine.Settings.General.SaveAsync();
						}
 						catch (Exception ex)
						{
							Telemetry.TrackException(ex);
						}
					}
					break;

				default:
					// Reached only for types outside the listed cases.
					throw new ProjectTypeNotImplementedException();
			}
			// Runs for every successfully opened project, whichever branch loaded it.
			await project.Contacts.InitializeAsync();
			await project.ProjectSettings.CheckForBibliographyGroupingSetUpdatesAsync();

			return project;
		}

		internal void Remove(Project project)
		{
			// Removes from the list only; the Disposed subscription and the project itself are
			// left as they are.
			_innerList.Remove(project);
		}

		private void Project_Disposed(object sender, EventArgs e)
		{
			// Unsubscribes before removing, so the handler is detached from every disposed
			// project.
			var project = (Project) sender;
			ObserveProject(project, false);
			_innerList.Remove(project);
		}
		#endregion

		#region IList

		void IList<Project>.Insert(int index, Project item)
		{
			throw new NotImplementedException();
		}

		void IList<Project>.RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		void ICollection<Project>.Add(Project item)
		{
			throw new NotImplementedException();
		}

		void ICollection<Project>.Clear()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Reports read-only, matching the throwing Add, Clear, Insert, Remove and RemoveAt.
		/// </summary>
		bool ICollection<Project>.IsReadOnly => true;

		bool ICollection<Project>.Remove(Project item)
		{
			throw new NotImplementedException();
		}

		IEnumerator<Project> IEnumerable<Project>.GetEnumerator()
		{
			// Enumerates the inner list directly, so a change to it during enumeration, such as a
			// project disposed inside a foreach, makes List<T> throw InvalidOperationException.
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}
		#endregion
	}
}
