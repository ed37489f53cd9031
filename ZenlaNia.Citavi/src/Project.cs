/*
 * Holds one reference-management project in memory: its entity collections, the reverse-index
 * caches built from them, its settings, and the code that saves, copies, disposes and serializes
 * it. Collections and caches are created lazily on first read and kept in backing fields, so
 * nulling a field (as ResetCollections and Dispose do) makes the next read rebuild it from current
 * data. The ProjectType fixed at construction selects the persistence path: the three desktop
 * types get a PersistenceManager whose change maps drive IsDirty and SaveAsync, which queues a
 * SaveProjectBackgroundTask, while volatile and Word add-in projects have none and skip saving.
 * Most events are raised through Environment.SendEvent rather than invoked directly. For
 * data-contract serialization, categories and entity links are flattened into XML strings in
 * OnSerializing and rebuilt from those strings in OnDeserialized.
 */
using Breeze.ContextProvider;
using Newtonsoft.Json;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Xml;
using DbConnection = System.Data.Common.DbConnection;
using DiskFile = System.IO.File;

namespace ZenlaNia.Citavi
{
	[DataContract]
	public sealed partial class Project : ICategoryHierarchyParent, IDisposable
	{
		#region Constants

		/// <summary>
		/// Folder names used under the project folders; Dispose combines RecycleBinFolderName and
		/// CoversFolderName with the attachments folder path to find the temporary folders a
		/// volatile project removes.
		/// </summary>
		public const string AttachmentsFolderName = "Citavi Attachments";
		public const string CloudFolderName = "Cloud";
		public const string CoversFolderName = "Covers";
		public const string RecycleBinFolderName = "RecycleBin";
		public const string RemoteAttachmentsCacheFolderName = "Remote Attachments";
		
		public const string AttachmentsBlobContainerName = "attachments";
		public const string CoversBlobContainerName = "covers";
		public const string RecycleBinBlobContainerName = "recyclebin";

		private const int MaxSaveRetries = 5;

		#endregion Constants

		#region Fields

		/// <summary>
		/// Reset to 0 by ResetCollections together with the lazily built collections.
		/// </summary>
		internal int _referencesWithInstantiatedQuotationsFilteredCount;
		
		/// <summary>
		/// Starts empty rather than null so the Name getter treats it as unset and derives a name
		/// from the project type on first read.
		/// </summary>
		internal string _name = string.Empty;
		
		/// <summary>
		/// Created by StartConcurrentUserInfoTimer and disposed by StopConcurrentUserInfoTimer;
		/// null means no timer is running, which both methods check so repeated calls do nothing.
		/// </summary>
		private Timer _concurrentUserInfoTimer;
		private ProjectAddresses _addresses;
		internal ProjectAllAnnotationsCollection _allAnnotations;
		internal ProjectAllCategoriesCollection _allCategories;
		internal ProjectAllLocationsCollection _allLocations;
		internal ProjectAllKnowledgeItemsCollection _allKnowledgeItems;
		private NotificationCollection<KnowledgeItem> _allKnowledgeItemsFiltered;
		internal ProjectAllTaskItemsCollection _allTaskItems;
		private BibTeXKeyAssistant _bibTeXKeyAssistant;
		private ProjectCategoryCollection _categories;
		/// <summary>
		/// The fields ending in ReferencesCache or Cache are reverse indexes: each maps an entity
		/// to the distinct references, knowledge items, locations or series titles that point to
		/// it, built in one pass by its property and discarded by setting the field to null.
		/// </summary>
		internal Dictionary<Category, List<Reference>> _categoryReferencesCache;
		private CitationKeyAssistant _citationKeyAssistant;
		private DesktopProjectContactCollection _contacts;
		[NonSerialized]
		internal ProjectEntityLinkCollection _entityLinks;
		internal ProjectGroupCollection _groups;
		internal Dictionary<Group, List<KnowledgeItem>> _groupKnowledgeItemsCache;
		internal Dictionary<Group, List<Reference>> _groupReferencesCache;
		internal ProjectImportGroupCollection _importGroups;
		/// <summary>
		/// Project key: read from the connection string for cloud projects, otherwise generated; it
		/// also names the per-project temp folder and the cloud callback registrations, and Dispose
		/// clears it.
		/// </summary>
		private string _key;
		internal ProjectKeywordCollection _keywords;
		internal Dictionary<Keyword, List<Reference>> _keywordReferencesCache;
		internal CitaviEntityCollection<KnowledgeItem> _knowledgeItemsWithNoCategory;
		private NotificationCollection<KnowledgeItem> _knowledgeItemsWithNoCategoryFiltered;
		internal CitaviEntityCollection<KnowledgeItem> _knowledgeItemsWithNoGroup;
		private NotificationCollection<KnowledgeItem> _knowledgeItemsWithNoGroupFiltered;
		internal CitaviEntityCollection<KnowledgeItem> _knowledgeItemsWithNoKeyword;
		private NotificationCollection<KnowledgeItem> _knowledgeItemsWithNoKeywordFiltered;
		internal ProjectLibraryCollection _libraries;
		internal Dictionary<Library, List<Location>> _libraryLocationsCache;
		internal ProjectLoadBucket _loadBucket;
		internal ProjectPeriodicalCollection _periodicals;
		internal Dictionary<Periodical, List<Reference>> _periodicalReferencesCache;
		private PersistenceManager _persistenceManager;
		internal ProjectPersonCollection _persons;
		internal Dictionary<Person, List<Reference>> _personReferencesCache;
		internal Dictionary<Person, List<SeriesTitle>> _personSeriesTitlesCache;
		private ProjectSettings _projectSettings;
		private ProjectUserSettings _projectUserSettings;
		internal ProjectPublisherCollection _publishers;
		internal Dictionary<Publisher, List<Reference>> _publisherReferencesCache;
		internal ProjectReferenceCollection _references;
		private RecycleBinManager _recycleBinManager;
		internal CitaviEntityCollection<Reference> _referencesWithNoCategory;
		internal CitaviEntityCollection<Reference> _referencesWithNoGroup;
		internal CitaviEntityCollection<Reference> _referencesWithNoKeyword;
		private string _shortName;
		internal ProjectSeriesTitleCollection _seriesTitles;
		internal Dictionary<SeriesTitle, List<Reference>> _seriesTitleReferencesCache;
		/// <summary>
		/// Filled only through the DataContractSourceProjectKey setter, so after deserialization it
		/// holds the Key of the project the data was serialized from.
		/// </summary>
		private string _sourceProjectKey;
		internal ProjectTaskCollection _tasks;
		internal ProjectThoughtCollection _thoughts;

		#endregion Fields

		#region Events
		
		public event ProjectCategoriesEventHandler CategoriesChanged;
		/// <summary>
		/// Drops the cached classification and full-name dictionaries and each category's buffered
		/// classification before notifying, so handlers that read classification codes get values
		/// recomputed for the changed hierarchy.
		/// </summary>
		internal void OnCategoriesChanged(ProjectCategoriesEventArgs e)
		{
			// Ensure that all Categories have no buffered ClassificationCode.
			if (_allCategories != null)
			{
				_allCategories._classificationCacheDictionary = null;
				_allCategories._fullNameCacheDictionary = null;

				foreach (Category category in _allCategories)
					category._classification = null;
			}
			
			if (CategoriesChanged != null)
				Environment.SendEvent((state) =>
				{
					CategoriesChanged(this, e);
				});
		}

		public event EventHandler CloudSpaceExceeded;
		/// <summary>
		/// The supplied project, not this instance, is passed as sender; the handler field is read
		/// again inside the posted callback, so a handler removed in between is simply not called.
		/// </summary>
		internal void OnCloudSpaceExceeded(Project project)
		{
			if (CloudSpaceExceeded == null)
				return;
			
			Environment.SendEvent(new SendOrPostCallback((i) =>
			{
				CloudSpaceExceeded?.Invoke(project, new EventArgs());
			}));
		}


		public event EventHandler Disposed;
		private void OnDisposed()
		{
			if (Disposed != null)
				Environment.SendEvent((d) => { Disposed(this, EventArgs.Empty); });
		}

		public event EventHandler Disposing;
		private void OnDisposing()
		{
			if (Disposing != null)
				Environment.SendEvent((d) => { Disposing(this, EventArgs.Empty); });
		}
		
		public event ProjectSaveEventHandler Saved;
		/// <summary>
		/// Returns before building arguments when nobody listens; otherwise changeMap is wrapped
		/// once in ProjectSaveEventArgs and handed to the handlers through Environment.SendEvent.
		/// OnSaving below works the same way.
		/// </summary>
		internal void OnSaved(Dictionary<object, EntityChange> changeMap)
		{
			if (Saved == null)
				return;
			var _saveEventArgs = new ProjectSaveEventArgs(changeMap);
			Environment.SendEvent((d) => { Saved(this, _saveEventArgs); });
		}

		public event ProjectSaveEventHandler Saving;
		internal void OnSaving(Dictionary<object, EntityChange> changeMap)
		{
			if (Saving == null)
				return;
			var _saveEventArgs = new ProjectSaveEventArgs(changeMap);
			Environment.SendEvent((d) => { Saving(this, _saveEventArgs); });
		}

		public event UnhandledExceptionEventHandler SaveError;
		internal void OnSaveError(UnhandledExceptionEventArgs e)
		{
			if (SaveError != null)
				Environment.SendEvent((d) => { SaveError(this, e); });
		}

		public event ProjectSettingsEventHandler SettingsChanged;
		internal void OnSettingsChanged(ProjectSettingsEventArgs e)
		{
			if (SettingsChanged != null)
				Environment.SendEvent((d) => { SettingsChanged(this, e); });
		}
		/// <summary>
		/// The properties must contain "Key" and "Value", the latter a JSON array of strings. A key
		/// of "ProjectUserSettings" sends the values to ProjectUserSettings, any other key to
		/// ProjectSettings; for example Key "ProjectUserSettings" with Value ["x","y"] applies that
		/// two-element list to the user settings. A missing entry or malformed JSON throws inside
		/// the try and is only logged.
		/// </summary>
		internal void OnCloudSettingsChanged(IDictionary<string, string> properties)
		{
			try
			{
				var key = properties["Key"];
				var value = properties["Value"];

				var values = JsonConvert.DeserializeObject<List<string>>(properties["Value"]);
				if (key == "ProjectUserSettings")
					this.ProjectUserSettings.ApplyBroadcastChanges(values);
				else
					this.ProjectSettings.ApplyBroadcastChanges(values);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex,
					severityLevel: SeverityLevel.Error,
					exceptionFlow: ExceptionFlow.Info);
			}
		}

		#endregion Events

		/// <summary>
		/// Guards IsSaveStarted so the check-and-set at the start of SaveAsync and the reset in its
		/// finally block are atomic across concurrent callers.
		/// </summary>
		private object IsSaveStartedLock = new object();

		#region Constructors

		/// <summary>
		/// Creates a new instance an empty Project using the CreateVolatileEngine() method.
		/// </summary>
		public Project() : this(CitaviEngine.CreateVolatileEngine())
		{
		}
		
		// Desktop project
		internal Project(CitaviEngine engine, DesktopProjectConfiguration desktopConfiguration)
		{
			Engine = engine;

			// Cloud projects take Key from their connection string; every other desktop project
			// type gets a newly generated key.
			if (desktopConfiguration.ProjectType == ProjectType.DesktopCloud)
			{
				var cloudProject = new CloudCSBuilder(desktopConfiguration.ConnectionString);
				_key = cloudProject.Key;
			}
			else
			{
				_key = PasswordGenerator.WebKey.Generate();
			}

			ProjectType = desktopConfiguration.ProjectType;
			DesktopProjectConfiguration = desktopConfiguration;
			// Back-reference from the configuration to this project; SaveVolatileProjectAsAsync
			// sets the same link on the configuration it opens.
			desktopConfiguration.Project = this;
			// Apply restrictions here.
			if(desktopConfiguration.CloudProjectInfo != null)
			{
				// Trial license restrictions are applied only when the configuration carries cloud
				// project info.
				CitaviEngine.LicenseManager.ApplyTrialLicenseRestrictions(desktopConfiguration);
			}

			// Subscribes to engine settings changes so a UICulture change flags every reference's
			// UpdateRtf; the public constructor below does not subscribe.
			ObserveUserSettings(true);
		}

		/// <summary>
		/// Creates a new instance an empty Project and assigns it to the specified CitaviEngine instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Project(CitaviEngine engine)
		{
			_key = ZenlaNia.Security.PasswordGenerator.WebKey.Generate();
			Engine = engine;

			// Only volatile and Word add-in engines are accepted; any other engine type throws
			// before the project is added to Engine.Projects, so a failed construction leaves the
			// engine's list unchanged.
			switch (engine.EngineType)
			{
				case CitaviEngineType.Volatile:
					ProjectType = ProjectType.Volatile;
					break;
				case CitaviEngineType.WordAddIn:
					ProjectType = ProjectType.WordAddIn;
					break;
				default:
					throw new InvalidOperationException(
						string.Format("Cannot create a project for {0}.{1}", nameof(CitaviEngineType), engine.EngineType));
			}

			Engine.Projects.Add(this);
		}

		#endregion Constructors

		#region Properties

		public ProjectAddresses Addresses
		{
			// Lazy properties like this one create their object on the first read through
			// LazyInitializer.EnsureInitialized and keep it in the backing field; once the field
			// is nulled, the next read creates a new instance.
			get { return LazyInitializer.EnsureInitialized(ref _addresses, () => { return new ProjectAddresses(this); }); }
		}

		public ProjectAllAnnotationsCollection AllAnnotations
		{
			get { return LazyInitializer.EnsureInitialized(ref _allAnnotations, () => { return new ProjectAllAnnotationsCollection(this); }); }
		}

		public ProjectAllCategoriesCollection AllCategories
		{
			get { return LazyInitializer.EnsureInitialized(ref _allCategories, () => { return new ProjectAllCategoriesCollection(this); }); }
		}

		public ProjectAllLocationsCollection AllLocations
		{
			get { return LazyInitializer.EnsureInitialized(ref _allLocations, () => { return new ProjectAllLocationsCollection(this); }); }
		}

		public ProjectAllKnowledgeItemsCollection AllKnowledgeItems
		{
			get { return LazyInitializer.EnsureInitialized(ref _allKnowledgeItems, () => { return new ProjectAllKnowledgeItemsCollection(this); }); }
		}

		public NotificationCollection<KnowledgeItem> AllKnowledgeItemsFiltered
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _allKnowledgeItemsFiltered, () =>
				{
					// Subheadings are always excluded and every other item must pass the engine's
					// current knowledge item filter; unlike the other filtered views, this one is
					// also kept sorted alphabetically by core statement.
					var result = AllKnowledgeItems.AsFiltered(item =>
					{
						return item.KnowledgeItemType != KnowledgeItemType.Subheading && Engine.Settings.General.KnowledgeItemFilter.Filter(item);
					});
					result.Comparer = KnowledgeItemComparer.CoreStatementAlphabetic;
					result.AutoSort = true;

					return result;
				});
			}
		}

		public ProjectAllTaskItemsCollection AllTaskItems
		{
			get { return LazyInitializer.EnsureInitialized(ref _allTaskItems, () => { return new ProjectAllTaskItemsCollection(this); }); }
		}

		public BibTeXKeyAssistant BibTeXKeyAssistant
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _bibTeXKeyAssistant, () =>
				{
					return new BibTeXKeyAssistant(References, Engine.Settings.BibTeXCitationKey.BibTeXKeyTemplates);
				});
			}
		}

		public string CacheKey
		{
			get
			{
				// Cloud projects use their Key directly. Other projects look up the local cache
				// record for their connection identifier; when that record has no cache key yet
				// (Guid.Empty), a record is made from this project by explicit conversion, and the
				// record is written back either way before its GUID is returned as a string.
				if (ProjectType == ProjectType.DesktopCloud)
					return Key;
				
				var cacheInfo = LocalCacheInfo.Instance[DesktopProjectConfiguration.ConnectionIdentifier];
				if (cacheInfo.CacheKey == Guid.Empty)
					cacheInfo = (LocalProjectCacheInfo)this;

				LocalCacheInfo.Instance[DesktopProjectConfiguration.ConnectionIdentifier] = cacheInfo;
				return cacheInfo.CacheKey.ToString();
			}
		}

		public ProjectCategoryCollection Categories
		{
			get { return LazyInitializer.EnsureInitialized(ref _categories, () => { return new ProjectCategoryCollection(this); }); }
		}

		internal Dictionary<Category, List<Reference>> CategoryReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _categoryReferencesCache, () =>
				{
					// Pairs each reference with each of its categories and groups the pairs by
					// category. Example: R1 in {A, B} and R2 in {A} give A → [R1, R2] and B →
					// [R1]. Categories used by no reference get no key, so lookups must allow a
					// missing entry; Distinct drops a reference listed twice under one category.
					return References
						.SelectMany(r => r._categories, (r, c) => new { r, c })
						.GroupBy(item => item.c, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		public CitationKeyAssistant CitationKeyAssistant
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _citationKeyAssistant, () =>
				{
					return new CitationKeyAssistant(References, Engine.Settings.BibTeXCitationKey.CitationKeyTemplates);
				});
			}
		}

		public DesktopProjectContactCollection Contacts
		{
			get { return LazyInitializer.EnsureInitialized(ref _contacts, () => { return new DesktopProjectContactCollection(this); }); }
		}

		public string CurrentUserContactKey
		{
			get { return Contacts.GetCurrentContactKey(); }
		}

		public DesktopProjectConfiguration DesktopProjectConfiguration
		{
			get;
			private set;
		}

		internal DesktopCloudChangesetDiffResult DesktopCloudChangesetDiffResult
		{
			get;
			set;
		}

		public CitaviEngine Engine
		{
			get;
			private set;
		}

		public ProjectEntityLinkCollection EntityLinks
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _entityLinks, () =>
				{
					// The change handler is attached as the collection is created, so from then on
					// the source and target of every added or removed link receive
					// EntityLinkChanged (see entityLinks_CollectionChanged).
					var c = new ProjectEntityLinkCollection(this);
					ObserveEntityLinks(c, true);
					return c;
				});
			}
		}

		public ProjectGroupCollection Groups
		{
			get { return LazyInitializer.EnsureInitialized(ref _groups, () => { return new ProjectGroupCollection(this); }); }
		}

		internal Dictionary<Group, List<KnowledgeItem>> GroupKnowledgeItemsCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _groupKnowledgeItemsCache, () =>
				{
					// Same grouping as CategoryReferencesCache, over all knowledge items and their
					// groups.
					return AllKnowledgeItems
						.SelectMany(k => k._groups, (k, g) => new { k, g })
						.GroupBy(item => item.g, item => item.k)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		internal Dictionary<Group, List<Reference>> GroupReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _groupReferencesCache, () =>
				{
					return References
						.SelectMany(r => r._groups, (r, g) => new { r, g })
						.GroupBy(item => item.g, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		public ProjectImportGroupCollection ImportGroups
		{
			get { return LazyInitializer.EnsureInitialized(ref _importGroups, () => { return new ProjectImportGroupCollection(this); }); }
		}

		public bool IsCategoryHierarchyDirty 
		{ 
			get
			{
				// Projects without a persistence manager (volatile, Word add-in) never report a
				// dirty hierarchy. For a modified entity only Index or ParentCategory changes
				// count: renaming a category leaves both out of OriginalValuesMap and gives false,
				// while moving it under another parent gives true.
				if (PersistenceManager == null)
					return false;
				
				return PersistenceManager.ChangeMap.Where(item =>
				{
					// Any Category was added OR removed?
					if (item.Key is Category && item.Value.EntityState == EntityState.Added)
						return true;
					else if (item.Value.EntityState == EntityState.Modified)
						return
							item.Value.OriginalValuesMap.ContainsKey(CategoryPropertyId.Index.ToString()) ||
							item.Value.OriginalValuesMap.ContainsKey(CategoryPropertyId.ParentCategory.ToString());
					
					// Any deleted entity counts as a hierarchy change.
					else if (item.Value.EntityState == EntityState.Deleted)
						return true;
					
					return false;

				}).Any();
			}
		}

		public bool IsDirty 
		{ 
			get
			{
				// Without a persistence manager a project is never dirty, and while a save retry
				// is pending it always is. Otherwise LiveMap is scanned under LiveMapLockingObj
				// for added, modified or deleted entries, taking the IsDetached state of
				// detachable entities into account.
				if (PersistenceManager == null)
					return false;

				if (PersistenceManager.IsSaveRetry == true)
					return true;

				lock (PersistenceManager.LiveMapLockingObj)
				{
					return PersistenceManager.LiveMap.Where(
						item =>
							(item.Value.EntityState.HasFlag(EntityState.Added)
							|| item.Value.EntityState.HasFlag(EntityState.Modified) 
							|| item.Value.EntityState.HasFlag(EntityState.Deleted))
							&& item.Key is IDetachable == false ||
								(!(item.Key is IDetachable)) == false && (item.Key as IDetachable).IsDetached() == false
					).Any();
				}
			}
		}

		public event EventHandler EntityPropertyChanged;

		internal void RaiseEntityPropertyChanged(object sender)
		{
			RaiseEntityPropertyChanged(sender, EventArgs.Empty);
		}

		internal void RaiseEntityPropertyChanged(object sender, EventArgs e)
		{
			// Avoid CollectionChanged on indexing MultiUsers.
			if (PersistenceManager?.IsMultiUserSync == true)
				return;
			
			// A null EventArgs is replaced by EventArgs.Empty; unlike the other project events,
			// this one is invoked directly on the calling thread.
			EntityPropertyChanged?.Invoke(sender, e ??  EventArgs.Empty);
		}

		public bool IsDisposed
		{
			get;
			private set;
		}

		internal bool IgnoreSharedAttachmentPath
		{
			get;
			set;
		}

		/// <summary>
		/// True from the moment one SaveAsync call passes its gate until that call's finally block;
		/// read and written only under IsSaveStartedLock.
		/// </summary>
		private bool IsSaveStarted 
		{ 
			get; 
			set; 
		}

		public bool IsSaving
		{
			get
			{
				// Scans the engine-wide background task list for a save task of this project that
				// is running or pending. IsSaveFaulted does the same for Faulted or
				// FaultedAndHold, and SaveTask returns the first save task of this project in any
				// state.
				return 
					CitaviEngine.BackgroundTasks.OfType<SaveProjectBackgroundTask>().Any(
						i => i.Project.Equals(this) && i.IsRunningOrPending);
			}
		}

		public bool IsSaveFaulted
		{
			get
				{
					return (CitaviEngine.BackgroundTasks.OfType<SaveProjectBackgroundTask>().Any(i =>
						i.Project.Equals(this) && (i.Status == BackgroundTaskStatus.Faulted || i.Status == BackgroundTaskStatus.FaultedAndHold)));
				}
		}

		/// <summary>
		/// While true, SaveAsync returns at once without saving; SyncRestoreChangeMapAsync holds it
		/// for the duration of a restore.
		/// </summary>
		public bool IsSaveSuspended
		{
			get;
			set;
		}

		/// <summary>
		/// The six tracking flags are set by the Suspend methods; each Resume method clears its
		/// flag and brings the matching WithNo collection up to date once.
		/// </summary>
		public bool IsTrackingOfKnowledgeItemsWithNoCategorySuspended
		{
			get;
			private set;
		}

		public bool IsTrackingOfKnowledgeItemsWithNoGroupSuspended
		{
			get;
			private set;
		}

		public bool IsTrackingOfKnowledgeItemsWithNoKeywordSuspended
		{
			get;
			private set;
		}

		public bool IsTrackingOfReferencesWithNoCategorySuspended
		{
			get;
			private set;
		}

		public bool IsTrackingOfReferencesWithNoGroupSuspended
		{
			get;
			private set;
		}

		public bool IsTrackingOfReferencesWithNoKeywordSuspended
		{
			get;
			private set;
		}

		/// <summary>
		/// A project key that is unique across all desktop and cloud projects.
		/// </summary>
		public string Key
		{
			get { return _key; }
			internal set { _key = value; }
		}

		public ProjectKeywordCollection Keywords
		{
			get { return LazyInitializer.EnsureInitialized(ref _keywords, () => { return new ProjectKeywordCollection(this); }); }
		}

		internal Dictionary<Keyword, List<Reference>> KeywordReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _keywordReferencesCache, () =>
				{
					return References
						.SelectMany(r => r._keywords, (r, k) => new { r, k })
						.GroupBy(item => item.k, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		public CitaviEntityCollection<KnowledgeItem> KnowledgeItemsWithNoCategory
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemsWithNoCategory, () =>
				{
					// Seeded in bulk with items whose category list exists and is empty; items
					// whose list is null are left out. Later changes are applied by
					// RefreshKnowledgeItemsWithNoCategory. The group and keyword variants below
					// follow the same rule.
					var knowledgeItemsWithNoCategory = new CitaviEntityCollection<KnowledgeItem>(true, false, true, false, this);
					// Bulk
					knowledgeItemsWithNoCategory.InitializeBulk(AllKnowledgeItems.Where(item => item._categories != null && item._categories.Any() == false));
					return knowledgeItemsWithNoCategory;
				});
			}
		}

		public NotificationCollection<KnowledgeItem> KnowledgeItemsWithNoCategoryFiltered
		{
			get 
			{
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemsWithNoCategoryFiltered, () =>
				{
					return KnowledgeItemsWithNoCategory.AsFiltered(item =>
					{
						return item.KnowledgeItemType != KnowledgeItemType.Subheading && Engine.Settings.General.KnowledgeItemFilter.Filter(item);
					});
				});
			}
		}

		public CitaviEntityCollection<KnowledgeItem> KnowledgeItemsWithNoGroup
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemsWithNoGroup, () =>
				{
					var knowledgeItemsWithNoGroup = new CitaviEntityCollection<KnowledgeItem>(true, false, true, false, this);
					// Bulk
					knowledgeItemsWithNoGroup.InitializeBulk(AllKnowledgeItems.Where(item => item._groups != null && item._groups.Any() == false));
					return knowledgeItemsWithNoGroup;
				});
			}
		}

		public NotificationCollection<KnowledgeItem> KnowledgeItemsWithNoGroupFiltered
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemsWithNoGroupFiltered, () =>
				{
					return KnowledgeItemsWithNoGroup.AsFiltered(item =>
					{
						return item.KnowledgeItemType != KnowledgeItemType.Subheading && Engine.Settings.General.KnowledgeItemFilter.Filter(item);
					});
				});
			}
		}

		public CitaviEntityCollection<KnowledgeItem> KnowledgeItemsWithNoKeyword
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemsWithNoKeyword, () =>
				{
					var knowledgeItemsWithNoKeyword = new CitaviEntityCollection<KnowledgeItem>(true, false, true, false, this);
					// Bulk
					knowledgeItemsWithNoKeyword.InitializeBulk(AllKnowledgeItems.Where(item => item._keywords != null && item._keywords.Any() == false));
					return knowledgeItemsWithNoKeyword;
				});
			}
		}

		public NotificationCollection<KnowledgeItem> KnowledgeItemsWithNoKeywordFiltered
		{
			get 
			{
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemsWithNoKeywordFiltered, () =>
				{
					return KnowledgeItemsWithNoKeyword.AsFiltered(item =>
					{
						return item.KnowledgeItemType != KnowledgeItemType.Subheading && Engine.Settings.General.KnowledgeItemFilter.Filter(item);
					});
				});
			}
		}
		
		public ProjectLibraryCollection Libraries
		{
			get { return LazyInitializer.EnsureInitialized(ref _libraries, () => { return new ProjectLibraryCollection(this); }); }
		}

		internal Dictionary<Library, List<Location>> LibraryLocationsCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _libraryLocationsCache, () => 
				{
					// Locations without a library are skipped, so every key is a library and maps
					// to its distinct locations.
					return AllLocations
						.Where(l => l._library != null)
						.Select(l => new { l, l._library })
						.GroupBy(item => item.l._library, item => item.l)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		internal ProjectLoadBucket LoadBucket
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _loadBucket, () => 
				{
					return new ProjectLoadBucket(this);
				});
			}
		}

		public string Name 
		{ 
			get 
			{
				// An empty name is derived on read: the name from the cloud connection string, the
				// SQLite file name without extension (a path ending in Thesis.db gives "Thesis"),
				// the SQL Server schema, or a random file name for volatile projects. Word add-in
				// projects keep the empty value, so the switch runs again on every read; unknown
				// types throw.
				if(string.IsNullOrEmpty(_name))
				{
					switch (ProjectType)
					{
						case ProjectType.DesktopCloud:
							_name = new CloudCSBuilder(DesktopProjectConfiguration.CloudProjectInfo.ConnectionString).Name;
							break;
						case ProjectType.DesktopSQLite:
							_name = Path.GetFileNameWithoutExtension(DesktopProjectConfiguration.SQLiteProjectInfo.FilePath);
							break;
						case ProjectType.DesktopSqlServer:
							_name = DesktopProjectConfiguration.SqlServerProjectInfo.Schema;
							break;
						case ProjectType.Volatile:
							_name = Path.GetRandomFileName();
							break;
						case ProjectType.WordAddIn:
							break;
						default:
							throw new ProjectTypeNotImplementedException();
					}
				}
				
				return _name;
			}
			set 
			{
				_name = value;
			}
		}

		/// <summary>
		/// Attaches or detaches entityLinks_CollectionChanged; Dispose detaches it before releasing
		/// the collection's events.
		/// </summary>
		private void ObserveEntityLinks(ProjectEntityLinkCollection entityLinks, bool start)
		{
			if (start)
				entityLinks.CollectionChanged += entityLinks_CollectionChanged;
			else
				entityLinks.CollectionChanged -= entityLinks_CollectionChanged;
		}

		public bool NeedReorder { get; set; } = true;

		public ProjectPeriodicalCollection Periodicals
		{
			get { return LazyInitializer.EnsureInitialized(ref _periodicals, () => { return new ProjectPeriodicalCollection(this); }); }
		}

		internal Dictionary<Periodical, List<Reference>> PeriodicalReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _periodicalReferencesCache, () =>
				{
					// References without a periodical are skipped, so every key is a periodical.
					return References
						.Where(r => r._periodical != null)
						.Select(r => new { r, r._periodical })
						.GroupBy(item => item._periodical, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		internal PersistenceManager PersistenceManager
		{
			get
			{
				// Only the three desktop types get a persistence manager; volatile and Word add-in
				// projects get null, so members that dereference it without a check
				// (RestoreChangeMapExists, UnsavedChangesCount, UpdateLocalRepository, the
				// UpdateLocalRepositoryReceived accessors, CopyToNewProjectAsync) need a desktop
				// project.
				switch (ProjectType)
				{
					case ProjectType.DesktopCloud:
					case ProjectType.DesktopSQLite:
					case ProjectType.DesktopSqlServer:
						return LazyInitializer.EnsureInitialized(ref _persistenceManager, () => { return new PersistenceManager(this); });
					default:
						return null;
				}
			}
		}

		public ProjectPersonCollection Persons
		{
			get { return LazyInitializer.EnsureInitialized(ref _persons, () => { return new ProjectPersonCollection(this); }); }
		}

		internal Dictionary<Person, List<Reference>> PersonReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _personReferencesCache, () =>
				{
					// Pairs from all six person roles are concatenated before grouping, so a
					// person P who is both author and editor of reference R yields (R, P) twice;
					// Distinct reduces P → [R, R] to P → [R].
					return References
						.SelectMany(r => r._authors, (r, p) => new { r, p })
						.Concat(References.SelectMany(r => r._collaborators, (r, p) => new { r, p }))
						.Concat(References.SelectMany(r => r._editors, (r, p) => new { r, p }))
						.Concat(References.SelectMany(r => r._organizations, (r, p) => new { r, p }))
						.Concat(References.SelectMany(r => r._othersInvolved, (r, p) => new { r, p }))
						.Concat(References.SelectMany(r => r._translators, (r, p) => new { r, p }))
						.GroupBy(item => item.p, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		internal Dictionary<Person, List<SeriesTitle>> PersonSeriesTitlesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _personSeriesTitlesCache, () =>
				{
					// Only the editors of series titles are indexed here.
					return SeriesTitles
						.SelectMany(s => s._editors, (s, p) => new { s, p })
						.GroupBy(item => item.p, item => item.s)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		public ProjectType ProjectType
		{
			get;
			private set;
		}

		public ProjectSettings ProjectSettings
		{
			get 
			{
				return LazyInitializer.EnsureInitialized(ref _projectSettings, () => 
				{
					// Built with a provider of the Project settings type, and ProjectUserSettings
					// below with the ProjectUser type; the internal setters let Dispose null them
					// after disposing their providers.
					return new ProjectSettings(this, new CitaviSettingsProvider(this, CitaviSettingsType.Project));
				});
			}
			internal set 
			{ 
				_projectSettings = value; 
			}
		}

		public ProjectUserSettings ProjectUserSettings
		{
			get 
			{
				return LazyInitializer.EnsureInitialized(ref _projectUserSettings, () => 
				{
					return new ProjectUserSettings(this, new CitaviSettingsProvider(this, CitaviSettingsType.ProjectUser));
				});
			}
			internal set 
			{ 
				_projectUserSettings = value; 
			}
		}

		public ProjectPublisherCollection Publishers
		{
			get { return LazyInitializer.EnsureInitialized(ref _publishers, () => { return new ProjectPublisherCollection(this); }); }
		}

		internal Dictionary<Publisher, List<Reference>> PublisherReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _publisherReferencesCache, () =>
				{
					return References
						.SelectMany(r => r._publishers, (r, p) => new { r, p })
						.GroupBy(item => item.p, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}
		
		public ProjectReferenceCollection References
		{
			get { return LazyInitializer.EnsureInitialized(ref _references, () => { return new ProjectReferenceCollection(this); }); }
		}

		public RecycleBinManager RecycleBinManager
		{
			get { return LazyInitializer.EnsureInitialized(ref _recycleBinManager, () => { return new RecycleBinManager(this); }); }
		}

		public bool RestoreChangeMapExists
		{
			get { return PersistenceManager.RestoreManager.RestoreChangeMapExists; }
		}
		
		public CitaviEntityCollection<Reference> ReferencesWithNoCategory
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _referencesWithNoCategory, () =>
				{
					// Seeded with references whose category list is empty; unlike the knowledge
					// item variants there is no null check, so every reference's _categories list
					// must exist. The group and keyword variants below follow the same rule.
					var referencesWithNoCategory = new CitaviEntityCollection<Reference>(true, false, true, false, this);
					// Bulk
					referencesWithNoCategory.InitializeBulk(References.Where(item => item._categories.Any() == false));
					return referencesWithNoCategory;
				});
			}
		}

		public bool NeedLoadMoreResult { get;  set; }

		public CitaviEntityCollection<Reference> ReferencesWithNoGroup
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _referencesWithNoGroup, () =>
				{
					var referencesWithNoGroup = new CitaviEntityCollection<Reference>(true, false, true, false, this);
					// Bulk
					referencesWithNoGroup.InitializeBulk(References.Where(item => item._groups.Any() == false));
					return referencesWithNoGroup;
				});
			}
		}

		public CitaviEntityCollection<Reference> ReferencesWithNoKeyword
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _referencesWithNoKeyword, () =>
				{
					var referencesWithNoKeyword = new CitaviEntityCollection<Reference>(true, false, true, false, this);
					// Bulk
					referencesWithNoKeyword.InitializeBulk(References.Where(item => item._keywords.Any() == false));
					return referencesWithNoKeyword;
				});
			}
		}

		public SaveProjectBackgroundTask SaveTask
		{
			get
			{
				return CitaviEngine.BackgroundTasks.OfType<SaveProjectBackgroundTask>().FirstOrDefault(i => i.Project == this);
			}
		}

		public string ShortName
		{
			get
			{
				// Computed once and cached: a name over 50 characters is cut at a word boundary,
				// and if that result is still over 50 it is cut at 50 characters with Truncate; a
				// 30-character name is used unchanged. While _shortName is non-empty, later
				// changes to Name do not reach it.
				if (string.IsNullOrEmpty(_shortName))
				{
					if (Name.Length > 50)
					{
						_shortName = Name.TruncateAtWordBoundary(50, true);
					}
					else
					{
						_shortName = Name;
					}
					if (_shortName.Length > 50)
					{
						_shortName = Name.Truncate(50, true);
					}
				}
				return _shortName;
			}
		}

		public ProjectSeriesTitleCollection SeriesTitles
		{
			get { return LazyInitializer.EnsureInitialized(ref _seriesTitles, () => { return new ProjectSeriesTitleCollection(this); }); }
		}

		internal Dictionary<SeriesTitle, List<Reference>> SeriesTitleReferencesCache
		{
			get
			{
				return LazyInitializer.EnsureInitialized(ref _seriesTitleReferencesCache, () =>
				{
					return References
						.Where(r => r._seriesTitle != null)
						.Select(r => new { r, r._seriesTitle })
						.GroupBy(item => item._seriesTitle, item => item.r)
						.Select(g => g)
						.ToDictionary(g => g.Key, g => g.Distinct().ToList());
				});
			}
		}

		public string SourceProjectKey
		{
			get { return _sourceProjectKey; }
			internal set { _sourceProjectKey = value; }
		}

		public ProjectTaskCollection Tasks
		{
			get { return LazyInitializer.EnsureInitialized(ref _tasks, () => { return new ProjectTaskCollection(this); }); }
		}

		public ProjectThoughtCollection Thoughts
		{
			get { return LazyInitializer.EnsureInitialized(ref _thoughts, () => { return new ProjectThoughtCollection(this); }); }
		}

		public int UnsavedChangesCount
		{
			// Counts LiveMap entries whose key is a bound Citavi entity. An entity with a linked
			// resource is left out when that resource's status is Error, except references, which
			// are always counted: a bound location whose address reports Error is not counted, a
			// bound reference is.
			get { return PersistenceManager.LiveMap.Count(i => (i.Key as ICitaviEntity)?.IsBound == true && (!(i.Key is IHasLinkedResource) || i.Key is Reference || (i.Key as IHasLinkedResource).Address?.LinkedResourceStatus != LinkedResourceStatus.Error));  }
		}

		public bool UpdateLocalRepository
		{
			get { return PersistenceManager.UpdateLocalRepository; }
		}

		/// <summary>
		/// Raised when the cloud reports a changeset newer than the one loaded locally.
		/// </summary>
		public event EventHandler UpdateLocalRepositoryReceived
		{
			add { PersistenceManager.UpdateLocalRepositoryReceived += value; }
			remove { PersistenceManager.UpdateLocalRepositoryReceived -= value; }
		}

		public DateTime ModifiedOn { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns when nothing is running or pending; otherwise Cancel is called on every save
		/// task registered for this project.
		/// </summary>
		public void CancelSave()
		{
			if (!IsSaving)
				return;

			CitaviEngine.BackgroundTasks.OfType<SaveProjectBackgroundTask>()
				.Where(i => i.Project.Equals(this))
				.ForEach(i => i.Cancel());
		}

		/// <summary>
		/// Each of the three steps (close the copied project, delete the target folder, delete the
		/// temp file) has its own try block, so a failure is logged and the next step still runs.
		/// </summary>
		private void CleanupCancelledProjectCopying(Project project, DirectoryInfo targetParentFolder, string tempFile = null)
		{
			try
			{
				if (project != null)
					project.Close();
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex,
					severityLevel: ApplicationInsights.SeverityLevel.Error,
					exceptionFlow: ApplicationInsights.ExceptionFlow.Info);
			}

			// Cleanup folder:
			// Check if the folder exists before, in case of a win8 session change the folder might have been already deleted.
			if (targetParentFolder != null && targetParentFolder.Exists)
			{
				try
				{
					foreach (var fileInfo in targetParentFolder.GetFileSystemInfos("*.*", SearchOption.AllDirectories).OfType<FileInfo>())
					{
						// Attributes are reset to Normal first because a recursive directory
						// delete fails on read-only files.
						fileInfo.Attributes = FileAttributes.Normal;
					}
					targetParentFolder.Delete(true);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex,
						severityLevel: ApplicationInsights.SeverityLevel.Error,
						exceptionFlow: ApplicationInsights.ExceptionFlow.Info);
				}
			}

			// Cleanup file:
			try
			{
				if (!string.IsNullOrEmpty(tempFile) && DiskFile.Exists(tempFile))
					DiskFile.Delete(tempFile);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex,
					severityLevel: ApplicationInsights.SeverityLevel.Error,
					exceptionFlow: ApplicationInsights.ExceptionFlow.Info);
			}
		}

		/// <summary>
		/// Disposes the connection before the transaction scope; either argument may be null.
		/// </summary>
		private void CleanupTransaction(TransactionScope scope, DbConnection connection)
		{
			if (connection != null)
			{
				connection.Dispose();
				connection = null;
			}

			if (scope != null)
			{
				scope.Dispose();
				scope = null;
			}
		}

		public void Close()
		{
			Dispose();
		}

		public bool Contains(Category item)
		{
			return AllCategories.Contains(item);
		}

		public bool Contains(EntityLink item)
		{
			return EntityLinks.Contains(item);
		}

		public bool Contains(Group item)
		{
			return Groups.Contains(item);
		}

		public bool Contains(Keyword item)
		{
			return Keywords.Contains(item);
		}

		public bool Contains(KnowledgeItem item)
		{
			return AllKnowledgeItems.Contains(item);
		}

		public bool Contains(Library item)
		{
			return Libraries.Contains(item);
		}

		public bool Contains(Location item)
		{
			return AllLocations.Contains(item);
		}

		public bool Contains(Periodical item)
		{
			return Periodicals.Contains(item);
		}

		public bool Contains(Person item)
		{
			return Persons.Contains(item);
		}

		public bool Contains(Publisher item)
		{
			return Publishers.Contains(item);
		}

		public bool Contains(Reference item)
		{
			return References.Contains(item);
		}

		public bool Contains(SeriesTitle item)
		{
			return SeriesTitles.Contains(item);
		}

		public bool Contains(TaskItem item)
		{
			return AllTaskItems.Contains(item);
		}

		public bool Contains(ICitaviEntity item)
		{
			// Dispatches on the runtime type in a fixed order; a type with no overload here, such
			// as an import group or an annotation, gives false even though FindId searches those
			// collections. Each overload reads a lazy property and may therefore create the
			// collection.
			if (item is Category)
				return Contains((Category)item);
			if (item is EntityLink)
				return Contains((EntityLink)item);
			if (item is Group)
				return Contains((Group)item);
			if (item is Keyword)
				return Contains((Keyword)item);
			if (item is KnowledgeItem)
				return Contains((KnowledgeItem)item);
			if (item is Library)
				return Contains((Library)item);
			if (item is Location)
				return Contains((Location)item);
			if (item is Periodical)
				return Contains((Periodical)item);
			if (item is Person)
				return Contains((Person)item);
			if (item is Publisher)
				return Contains((Publisher)item);
			if (item is Reference)
				return Contains((Reference)item);
			if (item is SeriesTitle)
				return Contains((SeriesTitle)item);
			if (item is TaskItem)
				return Contains((TaskItem)item);

			return false;
		}

		public Task ConvertToUtcAsync(Project project, IProgress<PercentageAndTextProgressInfo> progress = null, CancellationToken cancellationToken = new CancellationToken())
		{
			// Checks run in order: a null project, missing settings, a project already in UTC, and
			// anything short of ReadWrite permission each throw before conversion starts.
			if (project == null)
				throw new ArgumentNullException(nameof(project));
			
			if (project.ProjectSettings == null)
				throw new ArgumentNullException(nameof(ProjectSettings));

			if (project.ProjectSettings.IsUtc)
				throw new InvalidOperationException("Project is already converted to Utc");

			if (project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				throw new InvalidOperationException("Insufficient rights");

			// The role needed depends on the project type: SQL Server requires Owner, cloud
			// accepts Owner or Manager, and SQLite needs no particular role.
			switch(ProjectType)
			{
				case ProjectType.DesktopSqlServer:
					if (project.DesktopProjectConfiguration.ProjectRoleType != Azure.ProjectRoleType.Owner)
						throw new InvalidOperationException("Insufficient rights");
					break;
				case ProjectType.DesktopCloud:
					if (project.DesktopProjectConfiguration.ProjectRoleType is not (Azure.ProjectRoleType.Owner or Azure.ProjectRoleType.Manager))
						throw new InvalidOperationException("Insufficient rights");
					break;

			}

			// The local time zone id is passed to UtcConverter; the account's contact key is
			// passed only for cloud projects and null otherwise.
			return UtcConverter.ExecuteAsync(project, progress, cancellationToken, TimeZoneInfo.Local.Id, ProjectType == ProjectType.DesktopCloud ? Licensing.CitaviAccount.ContactKey : null);
		}

		public async Task<Project> CopyToNewProjectAsync(ProjectCreationOptions creationOptions, CitaviEntityCloneOptions cloneOptions, IProgress<PercentageAndTextProgressInfo> progress,
			CancellationToken cancellationToken = new CancellationToken(), bool ignoreSharedAttachmentsFolder = false)
		{
			// Copies this project into a new one in a fixed order: categories, groups, keywords,
			// libraries, periodicals, persons, publishers, series titles, references, thoughts,
			// import groups, tasks and entity links, then settings. With
			// cloneOptions.TargetReferenceIds set, only those references and the entities they use
			// are copied. On cancellation or any failure inside the main try block the partial
			// destination is disposed and null is returned instead of an exception. The
			// registration here only logs that cancellation was requested.
			CancellationTokenRegistration cancellationRegistration = default(CancellationTokenRegistration);
			if (cancellationToken != CancellationToken.None)
			{
				cancellationRegistration = cancellationToken.Register(delegate
				{
					Telemetry.TrackTrace("Project.CopyToNewProjectAsync:CancellationRequested");
				});
			}

			// Check if the project contains detached entities.
			if (PersistenceManager.LiveMap.Where(
			item =>
			{
			// Any detached entity in LiveMap aborts the copy with DetachedEntitiesFoundException
			// before anything is created; this check and the attachment staging sit outside the
			// try, so their exceptions reach the caller.
			return (item.Key as IDetachable)?.IsDetached() == true;

			}).Any())
				throw new DetachedEntitiesFoundException();

			// Built-in options are cloned before being changed, so forcing CopyEntireProject and
			// the SQLite default below does not alter the shared built-in instance.
			if (cloneOptions.BuiltIn)
				cloneOptions = cloneOptions.Clone();
			// Force clone references.
			cloneOptions.CopyEntireProject = true;
			// Default LinkedResourceCloneOption for desktop SQLite projects.
			if (this.ProjectType == ProjectType.DesktopSQLite && cloneOptions.LinkedResourceCloneOption == LinkedResourceCloneOption.Default)
				cloneOptions.LinkedResourceCloneOption = LinkedResourceCloneOption.CopyFromTemporaryUriString;

			if (cloneOptions.LinkedResourceCloneOption == LinkedResourceCloneOption.CopyFromTemporaryUriString)
			{
				// With CopyFromTemporaryUriString, file attachments are first staged into a
				// temporary folder; each file that fails to stage is logged with its URI and the
				// copy still proceeds.
				var stageFailures = await this.Addresses.CopyFileAttachmentsToTemporaryFolder(cancellationToken, progress);
				// Diagnostic handling for locked/protected source files — do not block the copy.
				foreach (var stageFailure in stageFailures)
				{
					Telemetry.TrackTrace("Project.CopyToNewProjectAsync:AttachmentStagingFailed " + stageFailure.Item1.UriString);
					Telemetry.TrackException(stageFailure.Item2, ApplicationInsights.SeverityLevel.Warning, ApplicationInsights.ExceptionFlow.Info);
				}
			}

			Project destination = null;
			try
			{
				// Step counter for progress, starting at 1. Each check reports ceil(count / 13 ×
				// 100) percent and then increments: the first step reports 8 %, the ninth
				// (references) 70 %, and the last 100 % when all thirteen steps run, or 93 % at
				// the twelfth when import groups are skipped.
				int refCount = 1;
				// Is there a project limit hit?
				if (creationOptions.ProjectType == ProjectType.DesktopCloud && DesktopProjectConfiguration.ProjectType == ProjectType.DesktopSQLite)
				{
					// Quota check only when a SQLite project is copied to the cloud: the sizes of
					// all files in the directory of the connection-string path and its subfolders
					// are summed (three 2 MB files give 6,291,456 bytes), and a total above the
					// user's cloud limit throws CloudSpaceExceeded, which the catch below turns
					// into a null result.
					var maxCloudProjectSizeInBytes = await CloudProjectInfo.GetCloudSpaceUserStatisticAsync(false);
					var localProjectSize = 0L;

					string cs = Path.GetDirectoryName(DesktopProjectConfiguration.ConnectionString);
					if (!string.IsNullOrEmpty(cs) && Directory.Exists(cs))
					{
						DirectoryInfo localCacheFolder = new DirectoryInfo(cs);
						localProjectSize = localCacheFolder.EnumerateFiles("*", SearchOption.AllDirectories).Sum(fi => fi.Length);
					}

					if (localProjectSize > maxCloudProjectSizeInBytes)
					{
						throw new CloudSpaceExceeded();
					}
				}

				// A volatile target is created as a standalone project; any other type goes
				// through Engine.Projects.AddAsync, whose progress text falls back to
				// Strings.CreatingProject when none is given.
				if (creationOptions.ProjectType == ProjectType.Volatile)
				{
					destination = new Project();
				}
				else
				{
					var creationProgressReporter = new Progress<PercentageAndTextProgressInfo>(
						i => progress.ReportSafe(i.Text ?? Strings.CreatingProject, i.Percentage));
					
					destination = await Engine.Projects.AddAsync(creationOptions, creationProgressReporter, cancellationToken);

					// With ignoreSharedAttachmentsFolder the new project is flagged and its cached
					// attachments folder path cleared.
					if (ignoreSharedAttachmentsFolder)
					{
						destination.IgnoreSharedAttachmentPath = true;
						destination.Addresses._attachmentsFolderPath = null;
					}
				}

				progress.ReportSafe(Strings.PreparingCopyProgress);

				// Throws on cancellation before each step, so a cancelled copy stops between
				// collections, then reports the plural table name and the percentage described at
				// refCount.
				void checkProgressAndCancellationAction(TableDescriptorId tableDescriptorId, ref int count)
				{
					cancellationToken.ThrowIfCancellationRequested();

					string name = Resources.Entities.ResourceManager.GetString(TableDescriptor.GetTableDescriptor(tableDescriptorId).TableNamePlural);
					progress.ReportSafe(StringUtility.FormatString(Strings.CopyEntity, name), (int)Math.Ceiling(count / 13d * 100d));
					count++;
				}

				checkProgressAndCancellationAction(TableDescriptorId.Category, ref refCount);
				// Categories come first; Item1 of the result holds the clones added to the
				// destination and Item3 the pairs of original and clone, used later to remap
				// category ids in user settings.
				var categoryClones = Categories.CloneCollectionWithResults((destination as ICategoryHierarchyParent), cloneOptions);
				destination.Categories.AddRange(categoryClones.Item1);
				
				// Store the cloned references in order to refine the other entity collections to clone.
				List<Reference> clonedReferences = null;
				// The references to copy are those whose ids appear in TargetReferenceIds (unknown
				// ids drop out of the join), plus, with ResolveEntityLinks, references that are
				// targets of links whose source is one of them, plus the parent reference of each,
				// one level deep. Example: target R1 with a link R1 → R2 and R1's parent P gives
				// {R1, R2, P}.
				if (cloneOptions.TargetReferenceIds != null)
				{
					// 1. Target source References
					var references = References.Join(cloneOptions.TargetReferenceIds, r => r.Id, id => id, (r, id) => r);

					// 2. Target referenced entity links from knowledge items (highlights + quotations).
					var targetSourceReferences = Enumerable.Empty<Reference>();
					if (cloneOptions.ResolveEntityLinks)
					{
						targetSourceReferences = EntityLinks.Join(references, el => el.Source, tr => (ICitaviEntity)tr, (el, tr) => new { el, tr })
							.Select(a => new { a, reference = a.el.Target as Reference })
							.Where(a => a.reference != null)
							.Select(a => a.reference);
						references = references.Union(targetSourceReferences);
					}

					// 3. Target parent reference from knowledge items (highlights).
					var parentReferences = references.Where(tr => tr._parentReference != null).Select(tr => tr._parentReference);
					references = references.Union(parentReferences);
					clonedReferences = references.ToList();
				}

				// Target Groups.
				checkProgressAndCancellationAction(TableDescriptorId.Group, ref refCount);
				IEnumerable<Group> groups;
				// Without a reference filter every group is copied; otherwise the distinct groups
				// of the chosen references, of their quotations and of all thoughts. Keywords
				// below are chosen the same way.
				if (clonedReferences == null)
				{
					groups = Groups;
				}
				else
				{
					groups = clonedReferences.SelectMany(r => r.Groups, (r, g) => g)
						.Concat(clonedReferences.SelectMany(r => r.Quotations, (r, q) => new { r, q }).SelectMany(a => a.q.Groups, (a, g) => g))
						.Concat(Thoughts.SelectMany(t => t.Groups, (t, g) => g))
						.Distinct();
				}

				destination.Groups.AddRange(groups.CloneCollection(destination, cloneOptions));

				// Target Keywords.
				checkProgressAndCancellationAction(TableDescriptorId.Keyword, ref refCount);
				IEnumerable<Keyword> keywords;
				if (clonedReferences == null)
				{
					keywords = Keywords;
				}
				else
				{
					keywords = clonedReferences.SelectMany(r => r.Keywords, (r, g) => g)
						.Concat(clonedReferences.SelectMany(r => r.Quotations, (r, q) => new { r, q }).SelectMany(a => a.q.Keywords, (a, g) => g))
						.Concat(Thoughts.SelectMany(t => t.Keywords, (t, g) => g))
						.Distinct();
				}

				destination.Keywords.AddRange(keywords.CloneCollection(destination, cloneOptions));

				// Target Libraries.
				checkProgressAndCancellationAction(TableDescriptorId.Library, ref refCount);
				IEnumerable<Library> libraries;
				if (clonedReferences == null)
				{
					libraries = Libraries;
				}
				else
				{
					// Only libraries reached through the chosen references' locations are copied,
					// skipping locations without a library.
					libraries = clonedReferences.SelectMany(r => r.Locations, (r, l) => new { r, l }).Where(a => a.l._library != null).Select(a => a.l._library).Distinct();
				}

				destination.Libraries.AddRange(libraries.CloneCollection(destination, cloneOptions));

				// Target Periodicals.
				checkProgressAndCancellationAction(TableDescriptorId.Periodical, ref refCount);
				IEnumerable<Periodical> periodicals;
				if (clonedReferences == null)
				{
					periodicals = Periodicals;
				}
				else
				{
					periodicals = clonedReferences.Where(r => r._periodical != null).Select(r => r._periodical).Distinct();
				}

				destination.Periodicals.AddRange(periodicals.CloneCollection(destination, cloneOptions));

				// Target Persons.
				checkProgressAndCancellationAction(TableDescriptorId.Person, ref refCount);
				IEnumerable<Person> persons;
				if (clonedReferences == null)
				{
					persons = Persons;
				}
				else
				{
					persons = clonedReferences.SelectMany(r => r.GetPersons(), (r, p) => p).Distinct();
				}

				destination.Persons.AddRange(persons.CloneCollection(destination, cloneOptions));

				// Target Publishers.
				checkProgressAndCancellationAction(TableDescriptorId.Publisher, ref refCount);
				IEnumerable<Publisher> publishers;
				if (clonedReferences == null)
				{
					publishers = Publishers;
				}
				else
				{
					publishers = clonedReferences.SelectMany(r => r.Publishers, (r, p) => p).Distinct();
				}

				destination.Publishers.AddRange(publishers.CloneCollection(destination, cloneOptions));

				// Target SeriesTitles.
				checkProgressAndCancellationAction(TableDescriptorId.SeriesTitle, ref refCount);
				IEnumerable<SeriesTitle> seriesTitles;
				if (clonedReferences == null)
				{
					seriesTitles = SeriesTitles;
				}
				else
				{
					seriesTitles = clonedReferences.Where(r => r._seriesTitle != null).Select(r => r._seriesTitle).Distinct();
				}

				destination.SeriesTitles.AddRange(seriesTitles.CloneCollection(destination, cloneOptions));

				// Target References.
				checkProgressAndCancellationAction(TableDescriptorId.Reference, ref refCount);
				// AsEnumerable returns its argument unchanged, so a null list stays null and the
				// ?? falls back to all References.
				IEnumerable<Reference> references2 = clonedReferences.AsEnumerable() ?? References;
				var referenceClones = references2.CloneCollectionWithResults(destination, cloneOptions);
				destination.References.AddRange(referenceClones.Item1);
				// Turn off collecting clone results for the remaining collections.

				// Target KnowledgeItems.
				cloneOptions.CollectResults = false;
				checkProgressAndCancellationAction(TableDescriptorId.KnowledgeItem, ref refCount);
				// Thoughts and tasks are copied in full even when references are filtered; import
				// groups are copied only in a full copy.
				destination.Thoughts.AddRange(Thoughts.CloneCollection(destination, cloneOptions));
				
				if (clonedReferences == null)
				{
					// Target ImportGroups.
					checkProgressAndCancellationAction(TableDescriptorId.ImportGroup, ref refCount);
					destination.ImportGroups.AddRange(ImportGroups.CloneCollection(destination, cloneOptions));
				}
				
				// Target TaskItems.
				checkProgressAndCancellationAction(TableDescriptorId.TaskItem, ref refCount);
				destination.Tasks.AddRange(Tasks.CloneCollection(destination, cloneOptions));
				
				// Target EntityLinks.
				checkProgressAndCancellationAction(TableDescriptorId.EntityLink, ref refCount);
				IEnumerable<EntityLink> entityLinks;
				if (clonedReferences == null)
				{
					entityLinks = EntityLinks;
				}
				else
				{
					// When references are filtered, a link is kept only if both its source and its
					// target already have a clone for this destination in ClonePool, so links to
					// entities that were not copied are dropped.
					entityLinks = EntityLinks.Where(el => ClonePool.Instance.Clones.TryGetValue((el.Source as CitaviEntity, destination), out var destinationEntity) && ClonePool.Instance.Clones.TryGetValue((el.Target as CitaviEntity, destination), out destinationEntity));
				}

				destination.EntityLinks.AddRange(entityLinks.CloneCollection(destination, cloneOptions));

				// Highlight ordering dependend on the owner of the logged user after dupicating a project
				ClonePool.Instance.RestoreKnowledgeItemOrder(destination);
				// Target Contacts.
				await destination.Contacts.InitializeAsync();

				// Configure Bibliography Grouping Sets
				if (ProjectSettings.BibliographyGroupingSets.Any())
				{
					// Grouping sets are copied with JsonClone, and the active set is then looked
					// up among the copies by id; First throws if no copy has that id, which ends
					// the copy with a null result.
					destination.ProjectSettings.BibliographyGroupingSets.AddRange(this.ProjectSettings.BibliographyGroupingSets.JsonClone());
					if (this.ProjectSettings.ActiveBibliographyGroupingSet != null)
						destination.ProjectSettings.ActiveBibliographyGroupingSet = destination.ProjectSettings.BibliographyGroupingSets.First(i => i.Id == this.ProjectSettings.ActiveBibliographyGroupingSet.Id);
				}

				// Configure ProjectSettings
				destination.ProjectSettings.AutoExportPdfAnnotations = this.ProjectSettings.AutoExportPdfAnnotations;
				// Settings are copied one by one; the sort orders further down go through ToList,
				// which gives the destination a new list.
				destination.ProjectSettings.CustomFields = this.ProjectSettings.CustomFields.JsonClone();
				destination.ProjectSettings.Description = this.ProjectSettings.Description;
				destination.ProjectSettings.ImportGroupCount = this.ProjectSettings.ImportGroupCount;
				destination.ProjectSettings.SavedSearches = this.ProjectSettings.SavedSearches.JsonClone();
				destination.ProjectSettings.ColorScheme = this.ProjectSettings.ColorScheme;
				destination.ProjectSettings.IsUtc = this.ProjectSettings.IsUtc;
				// The destination's configuration records whether the source project was in UTC.
				destination.DesktopProjectConfiguration.WasUtcWhenLoaded = this.ProjectSettings.IsUtc;

				// Configure ProjectUserSettings
				destination.ProjectUserSettings.CitationStyleId = ProjectUserSettings.CitationStyleId;
				destination.ProjectUserSettings.SearchMruQueries = ProjectUserSettings.SearchMruQueries.JsonClone();
				destination.ProjectUserSettings.ShowCategoryClassification = ProjectUserSettings.ShowCategoryClassification;
				destination.ProjectUserSettings.SortOrder = ProjectUserSettings.SortOrder.ToList();
				destination.ProjectUserSettings.SortOrderImport = ProjectUserSettings.SortOrderImport.ToList();
				if (ProjectUserSettings.ActiveCategoryId != Guid.Empty)
				{
					// With CreateNewId, stored category ids must point at the clones: the clone
					// pair whose original id equals ActiveCategoryId supplies the new id, and
					// FirstOrDefault yields Guid.Empty if that category was not copied. Without
					// new ids the value is copied as it is.
					if (cloneOptions.CreateNewId)
					{
						destination.ProjectUserSettings.ActiveCategoryId = (from result in categoryClones.Item3
																			where result.Item1.Id == ProjectUserSettings.ActiveCategoryId
																			select result.Item2.Id).FirstOrDefault();
					}
					else
					{
						destination.ProjectUserSettings.ActiveCategoryId = ProjectUserSettings.ActiveCategoryId;
					}
				}

				if (ProjectUserSettings.DefaultLocations.Any())
				{
					if (cloneOptions.CreateNewId)
					{
						// Each stored value is a location id, joined with the reference clone
						// results whose original has that id; the clone, cast to Location,
						// supplies the new key (its reference's id) and the new value (its own
						// id). Example: {R1: L1} with L1 cloned to L1′ under R1′ becomes {R1′:
						// L1′}; entries whose location was not cloned disappear in the join.
						destination.ProjectUserSettings.DefaultLocations = ProjectUserSettings.DefaultLocations
							.Join(referenceClones.Item3, defaultLocation => defaultLocation.Value, result => result.Item1.Id, (defaultLocation, result) => new { referenceId = ((Location)(result.Item2)).Reference.Id, defaultLocation, result })
							.ToDictionary(k => k.referenceId, k => k.result.Item2.Id);
					}
					else
					{
						destination.ProjectUserSettings.DefaultLocations = ProjectUserSettings.DefaultLocations.JsonClone();
					}
				}

				if (ProjectUserSettings.ExpandedCategoryNodes.Any())
				{
					if (cloneOptions.CreateNewId)
					{
						// Expanded nodes, and the last assigned categories below, are mapped
						// through the category clone pairs; ids without a clone drop out of the
						// join.
						destination.ProjectUserSettings.ExpandedCategoryNodes = ProjectUserSettings.ExpandedCategoryNodes.Join(categoryClones.Item3, id => id, result => result.Item1.Id, (id, result) => new { id, result }).Select(a => a.result.Item2.Id).ToList();
					}
					else
					{
						destination.ProjectUserSettings.ExpandedCategoryNodes = ProjectUserSettings.ExpandedCategoryNodes.JsonClone().ToList();
					}
				}

				if (ProjectUserSettings.LastAssignedCategoryIds.Any())
				{
					if (cloneOptions.CreateNewId)
					{
						destination.ProjectUserSettings.LastAssignedCategoryIds = ProjectUserSettings.LastAssignedCategoryIds.Join(categoryClones.Item3, id => id, result => result.Item1.Id, (id, result) => new { id, result }).Select(a => a.result.Item2.Id).ToList();
					}
					else
					{
						destination.ProjectUserSettings.LastAssignedCategoryIds = ProjectUserSettings.LastAssignedCategoryIds.JsonClone().ToList();
					}
				}

				if (ProjectUserSettings.LastReferenceId != Guid.Empty)
				{
					if (cloneOptions.CreateNewId)
					{
						// Mapped like ActiveCategoryId, through the reference clone pairs, giving
						// Guid.Empty when the reference was not copied.
						destination.ProjectUserSettings.LastReferenceId = (from result in referenceClones.Item3
																		   where result.Item1.Id == ProjectUserSettings.LastReferenceId
																		   select result.Item2.Id).FirstOrDefault();
					}
					else
					{
						destination.ProjectUserSettings.LastReferenceId = ProjectUserSettings.LastReferenceId;
					}
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation disposes the partial destination without logging, and the method
				// returns null rather than rethrowing.
				destination?.Dispose();
				destination = null;
			}
			catch (Exception ex)
			{
				// Any other failure is logged, the partly built destination is disposed and the
				// method returns null.
				Telemetry.TrackException(ex);
				destination?.Dispose();
				destination = null;
			}

			cancellationRegistration.Dispose();
			return destination;
		}

		public ProjectToCloudCopyTask CreateCloudCopyTask(CreateCloudCopySettings settings)
		{
			return new ProjectToCloudCopyTask(this, settings);
		}

		/// <summary>
		/// Runs the full cleanup and then keeps the finalizer from running it again.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Repeat calls return at once. Disposing is raised before IsDisposed is set; the
			// type-specific cleanup runs on both the Dispose and the finalizer path, while
			// releasing events, clearing fields and removing background tasks happen only when
			// disposing is true.
			if (IsDisposed) return;

			OnDisposing();

			IsDisposed = true;

			switch (ProjectType)
			{
				case ProjectType.DesktopCloud:
					// Cloud callbacks are registered under Key, so these calls must come before
					// the disposing block clears _key; closing the project channel and the license
					// cleanup only log their failures.
					GenericSignalRCallbackFactory.Unregister("UpdateLocalRepository", Key);
					GenericSignalRCallbackFactory.Unregister("OnlineUsersChanged", Key);
					GenericSignalRCallbackFactory.Unregister("ToggleProjectSaveEnabledDisabled", Key);
					GenericSignalRCallbackFactory.Unregister("ReceivedChatMessage", Key);
					GenericSignalRCallbackFactory.Unregister("ProjectProperties", Key);
					try
					{
						CitaviEngine.AblyClient.CloseProjectChannel(this);
						RemoveFromDbServerLicenseIfNeeded();
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex,
							severityLevel: SeverityLevel.Information,
							exceptionFlow: ExceptionFlow.Info);
					}
					break;
				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:
					RemoveFromDbServerLicenseIfNeeded();
					// When an admin database server connection string is configured and this is
					// the engine's only project, the engine's SQL Server info is dropped and set
					// again from the general settings' connection string.
					if (!string.IsNullOrEmpty(AdminSettings.DbServerConnectionString))
					{
						if (Engine?.Projects.Count == 1 && Engine?.Projects.FirstOrDefault() == this)
						{
							Engine._sqlServerInfo = null;
							Engine.SetSqlServerInfo(new SqlServerInfo(Engine.Settings.General.DbServerConnectionString, true), true);
						}
					}
					break;
				case ProjectType.Volatile:
					String attachmentsFolder = Addresses._attachmentsFolderPath;
					if (!string.IsNullOrEmpty(attachmentsFolder))
					{
						// Delete Recycle bin folder if located under Citavi Attachment folder:
						string recycleBinFolderPath = Path.Combine(Addresses._attachmentsFolderPath, Project.RecycleBinFolderName);

						if (!String.IsNullOrEmpty(recycleBinFolderPath))
						{
							try
							{
								// A volatile project's recycle bin, covers and attachments folders
								// are deleted only when they lie below the system temp path: an
								// attachments folder inside the temp directory is removed, one
								// elsewhere on disk is kept. Each deletion failure is only logged.
								if (Directory.Exists(recycleBinFolderPath) && Path2.IsBelowFolder(new DirectoryInfo(recycleBinFolderPath), Path.GetTempPath()))
								{
									Directory.Delete(recycleBinFolderPath, true);
								}
							}
							catch (Exception ex2)
							{
								Telemetry.TrackException(ex2,
									SeverityLevel.Warning,
									ExceptionFlow.Info,
									("Description", $"{ProjectType.GetType().Name}.{ProjectType.Volatile} > Deleting RecycleBin Folder"),
									("recycleBinFolder", recycleBinFolderPath));
							}
						}

						// Delete Covers folder if found under Citavi Attachment folder.
						string coversFolderPath = Path.Combine(Addresses._attachmentsFolderPath, Project.CoversFolderName);
						if (!String.IsNullOrEmpty(coversFolderPath))
						{
							try
							{
								if (Directory.Exists(coversFolderPath) && Path2.IsBelowFolder(new DirectoryInfo(coversFolderPath), Path.GetTempPath()))
								{
									Directory.Delete(coversFolderPath, true);
								}
							}
							catch (Exception ex2)
							{
								Telemetry.TrackException(ex2,
									SeverityLevel.Warning,
									ExceptionFlow.Info,
									("Description", $"{ProjectType.GetType().Name}.{ProjectType.Volatile} > Deleting Covers Folder"),
									("coversPath", coversFolderPath));
							}
						}

						// Delete AttachmentsFolder.
						try
						{
							if (Directory.Exists(attachmentsFolder) && Path2.IsBelowFolder(new DirectoryInfo(attachmentsFolder), Path.GetTempPath()))
							{
								Directory.Delete(attachmentsFolder, true);
							}
						}
						catch (Exception ex2)
						{
							Telemetry.TrackException(ex2,
								SeverityLevel.Warning,
								ExceptionFlow.Info,
								("Description", $"{ProjectType.GetType().Name}.{ProjectType.Volatile} > Deleting Attachments Folder"),
								("attachmentsFolderPath", attachmentsFolder));
						}

					}

					if (!String.IsNullOrEmpty(Key))
					{
						// Uses Key, which the disposing block clears further down, so this must
						// stay before it. Like the folder deletions above, a failure here is
						// only logged.
						var tempDirectory = Path.Combine(Path.GetTempPath(), Key);
						try
						{
							if (Directory.Exists(tempDirectory))
							{
								Directory.Delete(tempDirectory, true);
							}
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(ex,
								severityLevel: SeverityLevel.Warning,
								exceptionFlow: ExceptionFlow.Info);
						}

					}
					break;
			}

			if (disposing)
			{
				// Unsubscribes from engine settings and disposes both settings providers before
				// nulling the settings.
				ObserveUserSettings(false);

				ProjectSettings.Provider.Dispose();
				ProjectSettings = null;
				ProjectUserSettings.Provider.Dispose();
				ProjectUserSettings = null;

				// The link handler is detached before the collection's own events are released
				// further down.
				if (_entityLinks != null)
					ObserveEntityLinks(_entityLinks, false);

				// Clearing these event fields drops every subscriber of the two events.
				CategoriesChanged = null;
				SettingsChanged = null;

				// Each collection that was created releases its events, and for the collections
				// that own entities each entity's events too, before its field is nulled;
				// collections never created are skipped.
				if (_allAnnotations != null)
				{
					_allAnnotations.ReleaseEvents();
					_allAnnotations = null;
				}

				if (_allCategories != null)
				{
					_allCategories.ReleaseEvents();
					foreach (Category c in _allCategories)
						c.ReleaseEvents();
					_allCategories = null;
				}

				if (_allKnowledgeItems != null)
				{
					_allKnowledgeItems.ReleaseEvents();
					_allKnowledgeItems = null;
				}

				if (_allKnowledgeItemsFiltered != null)
				{
					_allKnowledgeItemsFiltered.ReleaseEvents();
					_allKnowledgeItemsFiltered = null;
				}

				if (_allLocations != null)
				{
					_allLocations.ReleaseEvents();
					_allLocations = null;
				}

				if (_allTaskItems != null)
				{
					_allTaskItems.ReleaseEvents();
					_allTaskItems = null;
				}

				if (_categories != null)
				{
					_categories.ReleaseEvents();
					_categories = null;
				}

				if (_entityLinks != null)
				{
					_entityLinks.ReleaseEvents();
					foreach (EntityLink l in _entityLinks)
						l.ReleaseEvents();
					_entityLinks = null;
				}

				if (_groups != null)
				{
					_groups.ReleaseEvents();
					foreach (Group g in _groups)
						g.ReleaseEvents();
					_groups = null;
				}

				if (_importGroups != null)
				{
					_importGroups.ReleaseEvents();
					_importGroups = null;
				}

				if (_keywords != null)
				{
					_keywords.ReleaseEvents();
					foreach (Keyword k in _keywords)
						k.ReleaseEvents();
					_keywords = null;
				}

				if (_knowledgeItemsWithNoCategory != null)
				{
					_knowledgeItemsWithNoCategory.ReleaseEvents();
					_knowledgeItemsWithNoCategory = null;
				}

				if (_knowledgeItemsWithNoCategoryFiltered != null)
				{
					_knowledgeItemsWithNoCategoryFiltered.ReleaseEvents();
					_knowledgeItemsWithNoCategoryFiltered = null;
				}

				if (_knowledgeItemsWithNoGroup != null)
				{
					_knowledgeItemsWithNoGroup.ReleaseEvents();
					_knowledgeItemsWithNoGroup = null;
				}

				if (_knowledgeItemsWithNoGroupFiltered != null)
				{
					_knowledgeItemsWithNoGroupFiltered.ReleaseEvents();
					this._knowledgeItemsWithNoGroupFiltered = null;
				}

				if (_knowledgeItemsWithNoKeyword != null)
				{
					_knowledgeItemsWithNoKeyword.ReleaseEvents();
					_knowledgeItemsWithNoKeyword = null;
				}

				if (_knowledgeItemsWithNoKeywordFiltered != null)
				{
					_knowledgeItemsWithNoKeywordFiltered.ReleaseEvents();
					_knowledgeItemsWithNoKeywordFiltered = null;
				}

				if (_libraries != null)
				{
					_libraries.ReleaseEvents();
					foreach (Library l in _libraries)
						l.ReleaseEvents();
					_libraries = null;
				}

				if (_periodicals != null)
				{
					_periodicals.ReleaseEvents();
					foreach (Periodical p in _periodicals)
						p.ReleaseEvents();
					_periodicals = null;
				}

				if (_persons != null)
				{
					_persons.ReleaseEvents();
					foreach (Person p in _persons)
						p.ReleaseEvents();
					_persons = null;
				}

				if (_publishers != null)
				{
					_publishers.ReleaseEvents();
					foreach (Publisher p in _publishers)
						p.ReleaseEvents();
					_publishers = null;
				}

				if (_references != null)
				{
					_references.ReleaseEvents();
					foreach (Reference r in _references)
						r.ReleaseEvents();
					_references = null;
				}

				if (_referencesWithNoCategory != null)
				{
					_referencesWithNoCategory.ReleaseEvents();
					_referencesWithNoCategory = null;
				}

				if (_referencesWithNoGroup != null)
				{
					_referencesWithNoGroup.ReleaseEvents();
					_referencesWithNoGroup = null;
				}

				if (_referencesWithNoKeyword != null)
				{
					_referencesWithNoKeyword.ReleaseEvents();
					_referencesWithNoKeyword = null;
				}
				
				if (_seriesTitles != null)
				{
					_seriesTitles.ReleaseEvents();
					foreach (SeriesTitle s in _seriesTitles)
						s.ReleaseEvents();
					_seriesTitles = null;
				}

				if (_tasks != null)
				{
					_tasks.ReleaseEvents();
					foreach (TaskItem t in _tasks)
						t.ReleaseEvents();
					_tasks = null;
				}

				if (_thoughts != null)
				{
					_thoughts.ReleaseEvents();
					foreach (KnowledgeItem t in _thoughts)
						t.ReleaseEvents();
					_thoughts = null;
				}

				// After this, Key and the backing field of Name are null and no persistence
				// manager is held.
				_bibTeXKeyAssistant = null;
				_citationKeyAssistant = null;
				DesktopProjectConfiguration = null;
				_key = null;
				_name = null;
				_persistenceManager = null;

				IsTrackingOfKnowledgeItemsWithNoCategorySuspended = false;
				IsTrackingOfKnowledgeItemsWithNoGroupSuspended = false;
				IsTrackingOfKnowledgeItemsWithNoKeywordSuspended = false;
				IsTrackingOfReferencesWithNoCategorySuspended = false;
				IsTrackingOfReferencesWithNoGroupSuspended = false;
				IsTrackingOfReferencesWithNoKeywordSuspended = false;

				// The task list is copied with ToList before the loop because RemoveInternal
				// changes it; tasks of this project that are running or pending are cancelled, the
				// rest are removed, with list notifications suspended until the finally block.
				CitaviEngine.BackgroundTasks.SuspendNotification = true;
				try
				{
					foreach (var task in CitaviEngine.BackgroundTasks.ToList().Where(i => i.Project == this))
					{
						if (task.IsRunningOrPending)
							task.Cancel();
						else
							CitaviEngine.BackgroundTasks.RemoveInternal(task);
					}
				}
				finally
				{
					CitaviEngine.BackgroundTasks.SuspendNotification = false;
				}

				// Disposed is raised last, after all state has been released.
				OnDisposed();
			}
		}

		public ICitaviEntity FindId(Guid id)
		{
			// Guid.Empty returns null at once. Fifteen collections are searched in a fixed order
			// and the first hit wins; each lookup reads a lazy property, so a search can create
			// collections that did not exist before. An unknown id returns null after all fifteen
			// searches.
			if (id == Guid.Empty)
				return null;

			ICitaviEntity entity;

			entity = AllCategories.FindId(id);
			if (entity != null)
				return entity;

			entity = EntityLinks.FindId(id);
			if (entity != null)
				return entity;

			entity = Groups.FindId(id);
			if (entity != null)
				return entity;

			entity = ImportGroups.FindId(id);
			if (entity != null)
				return entity;

			entity = Keywords.FindId(id);
			if (entity != null)
				return entity;

			entity = AllKnowledgeItems.FindId(id);
			if (entity != null)
				return entity;

			entity = Libraries.FindId(id);
			if (entity != null)
				return entity;

			entity = AllLocations.FindId(id);
			if (entity != null)
				return entity;

			entity = Periodicals.FindId(id);
			if (entity != null)
				return entity;

			entity = Persons.FindId(id);
			if (entity != null)
				return entity;

			entity = Publishers.FindId(id);
			if (entity != null)
				return entity;

			entity = References.FindId(id);
			if (entity != null)
				return entity;
			
			entity = SeriesTitles.FindId(id);
			if (entity != null)
				return entity;

			entity = AllTaskItems.FindId(id);
			if (entity != null)
				return entity;

			entity = AllAnnotations.FindId(id);
			if (entity != null)
				return entity;

			return null;
		}

		public void GenerateMissingBibTeXKeys()
		{
			try
			{
				// Loops over a snapshot of References and generates a key only where none is set;
				// the try wraps the whole loop, so the first failure is logged and the remaining
				// references keep no key.
				foreach (var reference in References.ToList())
				{
					if (string.IsNullOrEmpty(reference.BibTeXKey))
					{
						reference.GenerateBibTeXKey(false);
					}
				}
			}
			catch (Exception ex) 
			{
				Telemetry.TrackException(ex,
					severityLevel: SeverityLevel.Warning,
					exceptionFlow: ExceptionFlow.Info);
			}
			
		}

		public void GenerateMissingCitationKeys()
		{
			try
			{
				// Same snapshot and stop-at-first-failure pattern as GenerateMissingBibTeXKeys,
				// for citation keys.
				foreach (var reference in References.ToList())
				{
					if (string.IsNullOrEmpty(reference.CitationKey))
					{
						reference.GenerateCitationKey(false);
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex,
					severityLevel: SeverityLevel.Warning,
					exceptionFlow: ExceptionFlow.Info);
			}
		}

		public IEnumerable<LinkedResource> GetLinkedResources(params Type[] fromCitaviEntityTypes)
		{
			// Builds a lazy sequence: location addresses, then knowledge item addresses, then
			// reference cover paths, each only when its type is passed and skipping empty
			// resources. Other types are ignored, no types give an empty sequence, and nothing is
			// evaluated until the caller enumerates.
			IEnumerable<LinkedResource> linkedResources = Enumerable.Empty<LinkedResource>();

			if (fromCitaviEntityTypes.Contains(typeof(Location)))
				linkedResources = AllLocations.Where(location => !LinkedResource.IsNullOrEmpty(location._address)).Select(location => location.Address);
			if (fromCitaviEntityTypes.Contains(typeof(KnowledgeItem)))
				linkedResources = linkedResources.Concat(AllKnowledgeItems.Where(knowledgeItem => !LinkedResource.IsNullOrEmpty(knowledgeItem._address)).Select(knowledgeItem => knowledgeItem.Address));
			if (fromCitaviEntityTypes.Contains(typeof(Reference)))
				linkedResources = linkedResources.Concat(References.Where(reference => !LinkedResource.IsNullOrEmpty(reference._coverPath)).Select(reference => reference.CoverPath));

			return linkedResources;
		}

		public IEnumerable<String> GetPlacesOfPublication()
		{
			// Example: "Berlin; London" and "London;  ;Paris" give Berlin, London, Paris: values
			// are split on ';', trimmed, blanks dropped, duplicates removed with ordinal string
			// equality, and the rest sorted with the current culture.
			return this.References
				.Where(reference => !String.IsNullOrEmpty(reference.PlaceOfPublication))
				.Select(reference => reference.PlaceOfPublication)
				.SelectMany(placeOfPublication => placeOfPublication.Split(';').Select(place => place.Trim()))
				.Where(place => !String.IsNullOrWhiteSpace(place))
				.Distinct()
				.OrderBy(place => place, StringComparer.CurrentCulture);
		}

		public Task<bool> IsCategoryHierarchyInDatabaseDirtyAsync(CancellationToken cancellationToken)
		{
			// Only cloud and SQLite projects can check the hierarchy in the database; SQL Server
			// and every other type throw ProjectTypeNotImplementedException.
			switch (ProjectType)
			{
				case ProjectType.DesktopCloud:
				case ProjectType.DesktopSQLite:
					return PersistenceManager.IsCategoryHierarchyInDatabaseDirtyAsync(cancellationToken);
				default:
					throw new ProjectTypeNotImplementedException();

			}
		}

		private bool _observingUserSettings;
		private void ObserveUserSettings(bool start)
		{
			// The flag makes a repeated start or stop a no-op, so the handler is never attached
			// twice or removed when absent.
			if (start == _observingUserSettings) return;

			_observingUserSettings = start;

			if (start)
				Engine.SettingsChanged += UserSettings_SettingsChanged;
			else
				Engine.SettingsChanged -= UserSettings_SettingsChanged;
		}

		internal void ResetCollections()
		{
			// Nulls every lazily built collection and reverse-index cache so that the next
			// property read rebuilds it from current data.
			_allAnnotations = null;
			_allCategories = null;
			_allKnowledgeItems = null;
			_allKnowledgeItemsFiltered = null;
			_allLocations = null;
			_allTaskItems = null;
			_categories = null;
			_categoryReferencesCache = null;
			_entityLinks = null;
			_groupKnowledgeItemsCache = null;
			_groupReferencesCache = null;
			_groups = null;
			_importGroups = null;
			_keywordReferencesCache = null;
			_keywords = null;
			_knowledgeItemsWithNoCategory = null;
			_knowledgeItemsWithNoCategoryFiltered = null;
			_knowledgeItemsWithNoGroup = null;
			_knowledgeItemsWithNoGroupFiltered = null;
			_knowledgeItemsWithNoKeyword = null;
			_knowledgeItemsWithNoKeywordFiltered = null;
			_libraries = null;
			_libraryLocationsCache = null;
			_periodicalReferencesCache = null;
			_periodicals = null;
			_personReferencesCache = null;
			_persons = null;
			_personSeriesTitlesCache = null;
			_publisherReferencesCache = null;
			_publishers = null;
			_references = null;
			_referencesWithInstantiatedQuotationsFilteredCount = 0;
			_referencesWithNoCategory = null;
			_referencesWithNoGroup = null;
			_referencesWithNoKeyword = null;
			_seriesTitleReferencesCache = null;
			_seriesTitles = null;
			_tasks = null;
			_thoughts = null;
		}

		public void ResumeTrackingOfKnowledgeItemsWithNoCategory()
		{
			// Does nothing unless tracking was suspended; otherwise clears the flag and brings the
			// collection up to date once. The other Resume methods below work the same way.
			if (this.IsTrackingOfKnowledgeItemsWithNoCategorySuspended == false)
				return;

			this.IsTrackingOfKnowledgeItemsWithNoCategorySuspended = false;
			this.RefreshKnowledgeItemsWithNoCategory();
		}

		public void ResumeTrackingOfKnowledgeItemsWithNoGroup()
		{
			if (this.IsTrackingOfKnowledgeItemsWithNoGroupSuspended == false)
				return;

			this.IsTrackingOfKnowledgeItemsWithNoGroupSuspended = false;
			this.RefreshKnowledgeItemsWithNoGroup();
		}

		public void ResumeTrackingOfKnowledgeItemsWithNoKeyword()
		{
			if (this.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended == false)
				return;

			this.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended = false;
			this.RefreshKnowledgeItemsWithNoKeyword();
		}

		public void ResumeTrackingOfReferencesWithNoCategory()
		{
			if (this.IsTrackingOfReferencesWithNoCategorySuspended == false)
				return;

			this.IsTrackingOfReferencesWithNoCategorySuspended = false;
			this.RefreshReferencesWithNoCategory();
		}

		public void ResumeTrackingOfReferencesWithNoGroup()
		{
			if (this.IsTrackingOfReferencesWithNoGroupSuspended == false)
				return;

			this.IsTrackingOfReferencesWithNoGroupSuspended = false;
			this.RefreshReferencesWithNoGroup();
		}

		public void ResumeTrackingOfReferencesWithNoKeyword()
		{
			if (this.IsTrackingOfReferencesWithNoKeywordSuspended == false)
				return;

			this.IsTrackingOfReferencesWithNoKeywordSuspended = false;
			this.RefreshReferencesWithNoKeyword();
		}

		private void RefreshKnowledgeItemsWithNoCategory()
		{
			// A collection never created is left alone, since its first read seeds it from
			// scratch. The update runs in two passes: members that now have categories are
			// removed, then items of AllKnowledgeItems without categories that are not members yet
			// are added.
			if (_knowledgeItemsWithNoCategory == null)
				return;

			var notificationSuspended = false;

			// These are lazy queries; Count, First and the range calls each evaluate them again.
			var itemsToRemove = _knowledgeItemsWithNoCategory.Where(item => item.Categories.Any());
			var count = itemsToRemove.Count();
			// A single change uses the plain remove or add; two or more suspend notification and
			// apply a range, and one resume at the end covers both passes. Example: three members
			// gained a category and one item lost all of its: the three are removed as a range
			// while suspended, the one is added still suspended, and ResumeNotification runs once.
			if (count == 1)
			{
				_knowledgeItemsWithNoCategory.RemoveItemInternal(itemsToRemove.First());
			}
			else if (count > 1)
			{
				_knowledgeItemsWithNoCategory.SuspendNotification();
				_knowledgeItemsWithNoCategory.RemoveItemRange(itemsToRemove);
				notificationSuspended = true;
			}

			var itemsToAdd = AllKnowledgeItems.Where(item => !item.Categories.Any() && !_knowledgeItemsWithNoCategory.Contains(item));
			count = itemsToAdd.Count();
			if (count == 1)
			{
				_knowledgeItemsWithNoCategory.AddItem(itemsToAdd.First());
			}
			else if (count > 1)
			{
				if (!notificationSuspended)
					_knowledgeItemsWithNoCategory.SuspendNotification();
				_knowledgeItemsWithNoCategory.AddItemRange(itemsToAdd);
				notificationSuspended = true;
			}

			if (notificationSuspended)
				_knowledgeItemsWithNoCategory.ResumeNotification(true, false);
		}

		private void RefreshKnowledgeItemsWithNoGroup()
		{
			// Same two-pass update as RefreshKnowledgeItemsWithNoCategory, driven by group
			// membership.
			if (_knowledgeItemsWithNoGroup == null)
				return;

			var notificationSuspended = false;

			var itemsToRemove = _knowledgeItemsWithNoGroup.Where(item => item.Groups.Any());
			var count = itemsToRemove.Count();
			if (count == 1)
			{
				_knowledgeItemsWithNoGroup.RemoveItemInternal(itemsToRemove.First());
			}
			else if (count > 1)
			{
				_knowledgeItemsWithNoGroup.SuspendNotification();
				_knowledgeItemsWithNoGroup.RemoveItemRange(itemsToRemove);
				notificationSuspended = true;
			}

			var itemsToAdd = AllKnowledgeItems.Where(item => !item.Groups.Any() && !_knowledgeItemsWithNoGroup.Contains(item));
			count = itemsToAdd.Count();
			if (count == 1)
			{
				_knowledgeItemsWithNoGroup.AddItem(itemsToAdd.First());
			}
			else if (count > 1)
			{
				if (!notificationSuspended)
					_knowledgeItemsWithNoGroup.SuspendNotification();
				_knowledgeItemsWithNoGroup.AddItemRange(itemsToAdd);
				notificationSuspended = true;
			}

			if (notificationSuspended)
				_knowledgeItemsWithNoGroup.ResumeNotification(true, false);
		}

		private void RefreshKnowledgeItemsWithNoKeyword()
		{
			// Same two-pass update as RefreshKnowledgeItemsWithNoCategory, driven by keywords.
			if (_knowledgeItemsWithNoKeyword == null)
				return;

			var notificationSuspended = false;

			var itemsToRemove = _knowledgeItemsWithNoKeyword.Where(item => item.Keywords.Any());
			var count = itemsToRemove.Count();
			if (count == 1)
			{
				_knowledgeItemsWithNoKeyword.RemoveItemInternal(itemsToRemove.First());
			}
			else if (count > 1)
			{
				_knowledgeItemsWithNoKeyword.SuspendNotification();
				_knowledgeItemsWithNoKeyword.RemoveItemRange(itemsToRemove);
				notificationSuspended = true;
			}

			var itemsToAdd = AllKnowledgeItems.Where(item => !item.Keywords.Any() && !_knowledgeItemsWithNoKeyword.Contains(item));
			count = itemsToAdd.Count();
			if (count == 1)
			{
				_knowledgeItemsWithNoKeyword.AddItem(itemsToAdd.First());
			}
			else if (count > 1)
			{
				if (!notificationSuspended)
					_knowledgeItemsWithNoKeyword.SuspendNotification();
				_knowledgeItemsWithNoKeyword.AddItemRange(itemsToAdd);
				notificationSuspended = true;
			}

			if (notificationSuspended)
				_knowledgeItemsWithNoKeyword.ResumeNotification(true, false);
		}

		private void RefreshReferencesWithNoCategory()
		{
			// Same two-pass update as RefreshKnowledgeItemsWithNoCategory, over References and
			// their categories.
			if (_referencesWithNoCategory == null)
				return;

			var notificationSuspended = false;

			var itemsToRemove = _referencesWithNoCategory.Where(item => item.Categories.Any());
			var count = itemsToRemove.Count();
			if (count == 1)
			{
				_referencesWithNoCategory.RemoveItemInternal(itemsToRemove.First());
			}
			else if (count > 1)
			{
				_referencesWithNoCategory.SuspendNotification();
				_referencesWithNoCategory.RemoveItemRange(itemsToRemove);
				notificationSuspended = true;
			}

			var itemsToAdd = References.Where(item => !item.Categories.Any() && !_referencesWithNoCategory.Contains(item));
			count = itemsToAdd.Count();
			if (count == 1)
			{
				_referencesWithNoCategory.AddItem(itemsToAdd.First());
			}
			else if (count > 1)
			{
				if (!notificationSuspended)
					_referencesWithNoCategory.SuspendNotification();
				_referencesWithNoCategory.AddItemRange(itemsToAdd);
				notificationSuspended = true;
			}

			if (notificationSuspended)
				_referencesWithNoCategory.ResumeNotification(true, false);
		}

		private void RefreshReferencesWithNoGroup()
		{
			// Same two-pass update as RefreshKnowledgeItemsWithNoCategory, over References and
			// their groups.
			if (_referencesWithNoGroup == null)
				return;

			var notificationSuspended = false;

			var itemsToRemove = _referencesWithNoGroup.Where(item => item.Groups.Any());
			var count = itemsToRemove.Count();
			if (count == 1)
			{
				_referencesWithNoGroup.RemoveItemInternal(itemsToRemove.First());
			}
			else if (count > 1)
			{
				_referencesWithNoGroup.SuspendNotification();
				_referencesWithNoGroup.RemoveItemRange(itemsToRemove);
				notificationSuspended = true;
			}

			var itemsToAdd = References.Where(item => !item.Groups.Any() && !_referencesWithNoGroup.Contains(item));
			count = itemsToAdd.Count();
			if (count == 1)
			{
				_referencesWithNoGroup.AddItem(itemsToAdd.First());
			}
			else if (count > 1)
			{
				if (!notificationSuspended)
					_referencesWithNoGroup.SuspendNotification();
				_referencesWithNoGroup.AddItemRange(itemsToAdd);
				notificationSuspended = true;
			}

			if (notificationSuspended)
				_referencesWithNoGroup.ResumeNotification(true, false);
		}

		private void RefreshReferencesWithNoKeyword()
		{
			// Same two-pass update as RefreshKnowledgeItemsWithNoCategory, over References and
			// their keywords.
			if (_referencesWithNoKeyword == null)
				return;

			var notificationSuspended = false;

			var itemsToRemove = _referencesWithNoKeyword.Where(item => item.Keywords.Any());
			var count = itemsToRemove.Count();
			if (count == 1)
			{
				_referencesWithNoKeyword.RemoveItemInternal(itemsToRemove.First());
			}
			else if (count > 1)
			{
				_referencesWithNoKeyword.SuspendNotification();
				_referencesWithNoKeyword.RemoveItemRange(itemsToRemove);
				notificationSuspended = true;
			}

			var itemsToAdd = References.Where(item => !item.Keywords.Any() && !_referencesWithNoKeyword.Contains(item));
			count = itemsToAdd.Count();
			if (count == 1)
			{
				_referencesWithNoKeyword.AddItem(itemsToAdd.First());
			}
			else if (count > 1)
			{
				if (!notificationSuspended)
					_referencesWithNoKeyword.SuspendNotification();
				_referencesWithNoKeyword.AddItemRange(itemsToAdd);
				notificationSuspended = true;
			}

			if (notificationSuspended)
				_referencesWithNoKeyword.ResumeNotification(true, false);
		}

		public Task SaveAsync()
		{
			// All overloads end in SaveAsync(DesktopDatabaseSaveOptions, CancellationToken); this
			// one and the next pass null options.
			return this.SaveAsync(null, CancellationToken.None);
		}

		public Task SaveAsync(CancellationToken cancellationToken)
		{
			return this.SaveAsync(null, cancellationToken);
		}

		public Task SaveAsync(UserSettingsSaveHandling userSettingsSaveHandling, CancellationToken cancellationToken)
		{
			// Wraps the user settings handling in otherwise default save options.
			var options = new DesktopDatabaseSaveOptions
			{
				UserSettingsHandling = userSettingsSaveHandling
			};

			return this.SaveAsync(options, cancellationToken);
		}

		public async Task SaveAsync(DesktopDatabaseSaveOptions saveOptions, CancellationToken cancellationToken)
		{
			// A suspended project returns without saving or touching the gate below.
			if (IsSaveSuspended)
				return;

			bool waitForSaveTaskToStart = false;
			// Gate: the first caller sets IsSaveStarted; a concurrent caller either throws
			// SaveTaskAlreadyRunningException when its options ask for it or waits 200 ms and
			// returns without saving. Waiting callers return before the try, so only the caller
			// that set the flag clears it in the finally block.
			lock (IsSaveStartedLock)
			{
				if (IsSaveStarted)
				{
					if (saveOptions?.ThrowSaveTaskAlreadyRunningException == true)
					{
						throw new SaveTaskAlreadyRunningException();
					}
					waitForSaveTaskToStart = true;
				}
				else
				{
					IsSaveStarted = true;
				}
			}

			if (waitForSaveTaskToStart)
			{
				await Task.Delay(200);
				return;
			}

			try
			{
                // A save task already running or pending for this project is handled the same way:
                // throw on request, otherwise return.
                if (IsSaving)
                {
                    if (saveOptions?.ThrowSaveTaskAlreadyRunningException == true)
                    {
                        throw new SaveTaskAlreadyRunningException();
                    }
                    return;
                }

				// For a faulted save the existing task is restarted and awaited when
				// RetryIfFaulted is set or the fault was the free license limit, or, with the
				// cloud connected, when it failed as a cloud save or through connection loss.
				// Otherwise the changes are only stored locally through StoreLiveMapBackgroundTask
				// and no new save starts.
				if (this.IsSaveFaulted)
				{
					var saveTask = this.SaveTask;

					if (saveOptions?.RetryIfFaulted == true ||
						saveTask.ErrorInfo?.ErrorCode == BackgroundTaskErrorInfo.BackgroundTaskErrorCode.FreeLicenseLimitationExceeded)
					{
						saveTask.Start();
						await saveTask.Task;
						return;
					}

					if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
					{
						if (saveTask.ErrorInfo?.ErrorCode == BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaultedConnectionLost ||
							saveTask.ErrorInfo?.ErrorCode == BackgroundTaskErrorInfo.BackgroundTaskErrorCode.CloudSaveFaulted)
						{
							saveTask.Start();
							await saveTask.Task;
							return;
						}
					}
					
					// Changes might already exist in the LiveMap.
					await StoreLiveMapBackgroundTask.StartIfNeededAsync(this);

					return;
				}

				DesktopProjectSaver saver;
				// SQLite and SQL Server saves get a new ChangesetManager each time, before their
				// saver is built.
				switch (ProjectType)
				{
					case ProjectType.DesktopSQLite:
						PersistenceManager.ChangesetManager = new ZenlaNia.Citavi.Persistence.ChangesetManager(this);
						saver = new DesktopSQLiteProjectSaver(this) { SaveOptions = saveOptions };
						break;

					case ProjectType.DesktopSqlServer:
						PersistenceManager.ChangesetManager = new ZenlaNia.Citavi.Persistence.ChangesetManager(this);
						saver = new DesktopSqlServerProjectSaver(this) { SaveOptions = saveOptions };
						break;

					case ProjectType.DesktopCloud:
						// Never save while offline; store the changes locally instead.
						if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected)
						{
							// The local store is used only when an account token is cached;
							// without one an offline cloud project falls through to the checks
							// below.
							if (Licensing.CitaviAccount.HasCachedToken())
							{
								await StoreLiveMapBackgroundTask.StartIfNeededAsync(this);
								return;
							}
						}

						// While another user has disabled saving nothing is saved; with
						// ThrowProjectSaveDisabledByAnotherUserException set the exception names
						// that user.
						if (this.DesktopProjectConfiguration?.CloudProjectInfo?.IsSaveDisabledByAnotherUser ?? false)
						{
							if (saveOptions?.ThrowProjectSaveDisabledByAnotherUserException ?? false)
							{
								throw new ProjectSaveDisabledByAnotherUserException(this.DesktopProjectConfiguration.CloudProjectInfo.SaveDisabledBy.FullName);

							}

							return;
						}

						saver = new DesktopCloudProjectSaver(this) { SaveOptions = saveOptions };
						break;

					// Volatile and Word add-in projects have no database and return without
					// saving.
					case ProjectType.WordAddIn:
					case ProjectType.Volatile:
						return;

					default:
						throw new InvalidOperationException("Unknown project type: " + ProjectType.ToString());
				}

				SaveProjectBackgroundTask projectSaveTask = new SaveProjectBackgroundTask(saver);
				// Save tasks of cloud projects are set to cancel when the cloud connection is
				// lost.
				projectSaveTask.CancelOnCloudConnectionLoss = ProjectType == ProjectType.DesktopCloud;
				projectSaveTask.Tag = saveOptions?.Tag;
				projectSaveTask.Start();
				// Polls every 50 ms until the task counts as running or pending (IsSaving), then
				// awaits it. If the task first reaches one of the listed states, the method
				// returns without awaiting and the outcome is left on the task.
				while (IsSaving == false)
				{
					switch (projectSaveTask.Status)
					{
						case BackgroundTaskStatus.Connected:
						case BackgroundTaskStatus.HasRanToCompletion:
						case BackgroundTaskStatus.Canceled:
						case BackgroundTaskStatus.Faulted:
						case BackgroundTaskStatus.FaultedAndHold:
						case BackgroundTaskStatus.TryCanceled:
							return;
					}
					await Task.Delay(50);
				}
				await projectSaveTask.Task;
			}
			finally
			{
				// The gate opens again however the save ended, including when an exception is
				// thrown.
				lock (IsSaveStartedLock)
				{
					IsSaveStarted = false;
				}
			}
		}

		/// <summary>
		/// Transforms this project from a volatile project to a desktop project having a sqlite database bound to the specified file path.
		/// </summary>
		/// <param name="engine"></param>
		/// <param name="filePath"></param>
		public async Task SaveVolatileProjectAsAsync(CitaviEngine engine, string filePath, CancellationToken cancellationToken)
		{
			// Preconditions: a desktop engine, a volatile project, a non-empty path and no file at
			// that path yet; each failing one throws before anything changes.
			if (engine.EngineType != CitaviEngineType.Desktop)
				throw new InvalidOperationException("This method can only be called for a CitaviEngine of type CitaviEngineType.Desktop.");

			if (this.ProjectType != ProjectType.Volatile)
				throw new InvalidOperationException(string.Format("This method can only be called for projects of {0}.{1}.", nameof(ProjectType), ProjectType.Volatile));

			if (string.IsNullOrEmpty(filePath))
				throw new ArgumentNullException("filePath");

			var fileInfo = new FileInfo(filePath);
			if (DiskFile.Exists(filePath))
				throw new System.IO.IOException("The specified file exists already.");

			// The old attachments URI is captured before the folder path is refreshed, so the two
			// can be compared after the switch.
			Uri previousAttachmentsUri = Addresses.AttachmentsUri;
			Addresses.RefreshAttachmentsFolderPath();

			// Create a new database.
			await SQLiteProjectCreator.CreateAsync(new ProjectCreationOptions { ConnectionString = filePath }, cancellationToken);

			// The project moves from its old engine's list to the new engine's and becomes a
			// SQLite project; clearing _name makes Name derive it from the new file name on the
			// next read.
			Engine.Projects.Remove(this);
			ProjectType = ProjectType.DesktopSQLite;

			// Reset the project name
			_name = null;

			Engine = engine;
			Engine.Projects.Add(this);

			this.DesktopProjectConfiguration = await DesktopProjectConfiguration.OpenAsync(this.Engine, filePath);
			this.DesktopProjectConfiguration.Project = this;

			await this.DesktopProjectConfiguration.SQLiteProjectInfo.ResetAsync(filePath);

			// The persistence manager getter returns null for volatile projects, so none existed;
			// one is created now for the SQLite project.
			_persistenceManager = new PersistenceManager(this);

			// If the attachments location changed, every location address, knowledge item address
			// and reference cover path is moved relative to the previous URI.
			if (previousAttachmentsUri != Addresses.AttachmentsUri)
			{
				var linkedResources =
					this.GetLinkedResources(typeof(Location), typeof(KnowledgeItem), typeof(Reference));

				foreach (var linkedResource in linkedResources)
					linkedResource.MoveToNewAttachmentsFolderAsync(previousAttachmentsUri);
			}

			// Track all entities so they are inserted.
			PersistenceManager.TrackAllEntitiesAsInserted();
			
			// With every entity tracked as inserted, this save writes the whole project into the
			// new database.
			await SaveAsync(cancellationToken);
		}

		public void SaveAsXml(string filePath, ProjectXmlExportCompatibility compatibility = ProjectXmlExportCompatibility.Citavi6)
		{
			this.SaveAsXml(filePath, CancellationToken.None, null, null, compatibility);
		}

		public void SaveAsXml(string filePath, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress = null, WriteProjectDataToXmlSettings settings = null,
			ProjectXmlExportCompatibility compatibility = ProjectXmlExportCompatibility.Citavi6)
		{
			// Every SaveAsXml overload builds a ProjectToXml with the given settings and
			// compatibility level (Citavi6 by default) and writes to a file path or a stream.
			new ProjectToXml(this, settings)
			{ 
				Compatibility = compatibility 
			}.Write(filePath, cancellationToken, progress);
		}

		public void SaveAsXml(Stream stream, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress = null, WriteProjectDataToXmlSettings settings = null,
			ProjectXmlExportCompatibility compatibility = ProjectXmlExportCompatibility.Citavi6)
		{
			new ProjectToXml(this, settings)
			{ 
				Compatibility = compatibility 
			}.Write(stream, cancellationToken, progress);
		}

		public void SaveAsXml(string filePath, IList<Reference> references, IList<KnowledgeItem> thoughts, IList<TaskItem> projectTasks, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress = null, 
			WriteProjectDataToXmlSettings settings = null, ProjectXmlExportCompatibility compatibility = ProjectXmlExportCompatibility.Citavi6)
		{
			new ProjectToXml(this, settings)
			{
				// The selection lists are deduplicated into hash sets; a null list is passed on as
				// null.
				Compatibility = compatibility,
				InitialReferencesToSave = references == null ? null : new HashSet<Reference>(references.Distinct()),
				InitialThoughtsToSave = thoughts == null ? null : new HashSet<KnowledgeItem>(thoughts.Distinct()),
				InitialProjectTasksToSave = projectTasks == null ? null : new HashSet<TaskItem>(projectTasks.Distinct())
			}.Write(filePath, cancellationToken, progress);
		}

		public void SaveAsXml(Stream stream, IList<Reference> references, IList<KnowledgeItem> thoughts, IList<TaskItem> projectTasks, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress = null, 
			WriteProjectDataToXmlSettings settings = null, ProjectXmlExportCompatibility compatibility = ProjectXmlExportCompatibility.Citavi6)
		{
			new ProjectToXml(this, settings)
			{ 
				Compatibility = compatibility, 
				InitialReferencesToSave = references == null ? null : new HashSet<Reference>(references.Distinct()),
				InitialThoughtsToSave = thoughts == null ? null : new HashSet<KnowledgeItem>(thoughts.Distinct()),
				InitialProjectTasksToSave = projectTasks == null ? null : new HashSet<TaskItem>(projectTasks.Distinct()) 
			}.Write(stream, cancellationToken, progress);
		}

		internal void SetEngine(CitaviEngine engine)
		{
			Engine = engine;
		}

		public void SuspendTrackingOfKnowledgeItemsWithNoCategory()
		{
			// Only sets the flag; nothing is recomputed until the matching Resume method runs. The
			// other Suspend methods below do the same.
			IsTrackingOfKnowledgeItemsWithNoCategorySuspended = true;
		}

		public void SuspendTrackingOfKnowledgeItemsWithNoGroup()
		{
			IsTrackingOfKnowledgeItemsWithNoGroupSuspended = true;
		}

		public void SuspendTrackingOfKnowledgeItemsWithNoKeyword()
		{
			IsTrackingOfKnowledgeItemsWithNoKeywordSuspended = true;
		}

		public void SuspendTrackingOfReferencesWithNoCategory()
		{
			IsTrackingOfReferencesWithNoCategorySuspended = true;
		}

		public void SuspendTrackingOfReferencesWithNoGroup()
		{
			IsTrackingOfReferencesWithNoGroupSuspended = true;
		}

		public void SuspendTrackingOfReferencesWithNoKeyword()
		{
			IsTrackingOfReferencesWithNoKeywordSuspended = true;
		}

		// Ticket S8.5.2
		internal void StartConcurrentUserInfoTimer()
		{
			// Does nothing while a timer exists. The first tick fires immediately (due time 0) and
			// then every 30,000 ms, that is every 30 seconds, on a thread-pool thread.
			if (this._concurrentUserInfoTimer != null)
				return;

			this._concurrentUserInfoTimer = new Timer(this.ConcurrentUserInfoTimer_OnTick, null, 0, 30000);
		}

		internal void StopConcurrentUserInfoTimer()
		{
			if (this._concurrentUserInfoTimer == null)
				return;

			// Disposing and nulling the timer lets a later StartConcurrentUserInfoTimer create a
			// new one.
			this._concurrentUserInfoTimer.Dispose();
			this._concurrentUserInfoTimer = null;
		}

		public async Task SyncRestoreChangeMapAsync()
		{
			// Prevent save while restoring changes.
			IsSaveSuspended = true;
			try
			{
				await PersistenceManager.RestoreManager.SyncRestoreChangeMapAsync(null);
				// Reached only when the sync succeeded; if it throws, the restore map stays and
				// the finally block still re-enables saving.
				PersistenceManager.RestoreManager.DeleteRestoreChangeMap();
			}
			finally
			{
				IsSaveSuspended = false;
			}
		}

		private void RemoveFromDbServerLicenseIfNeeded()
		{
			// Does nothing once Dispose has cleared the configuration or without an engine. For
			// the three database server licensing types it stops the concurrent-user timer and
			// calls UpdateProjectUserAsync with true as last argument on the single
			// DbServerLicense, if any; SingleOrDefault throws when more than one exists, and that
			// is logged.
			if (DesktopProjectConfiguration == null || Engine == null)
				return;

			// Remove project from Sql Server License
			if (DesktopProjectConfiguration.LicensingType == ProjectLicensingType.DbServerConcurrent || DesktopProjectConfiguration.LicensingType == ProjectLicensingType.DbServerConcurrentRead || DesktopProjectConfiguration.LicensingType == ProjectLicensingType.DbServerPerSeat)
			{
				// Ticket S8.5.2
				this.StopConcurrentUserInfoTimer();

				try
				{
					var license = CitaviEngine.LicenseManager
												.Licenses
												.OfType<Licensing.DbServerLicense>()
												.SingleOrDefault();

					if (license != null)
					{
						// Ticket S8.5.2
						license.UpdateProjectUserAsync(this, CancellationToken.None, true);
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex,
						severityLevel: SeverityLevel.Warning,
						exceptionFlow: ExceptionFlow.Info);
				}
			}
		}

		public override string ToString()
		{
			return Name;
		}

		private void ConcurrentUserInfoTimer_OnTick(object state)
		{
			// Same guards as RemoveFromDbServerLicenseIfNeeded, so a tick after Dispose does
			// nothing; the license update is called with false as last argument, and nothing
			// happens when no DbServerLicense exists.
			if (Engine == null || DesktopProjectConfiguration == null)
				return;

			if (DesktopProjectConfiguration.LicensingType != ProjectLicensingType.DbServerConcurrent &&
				DesktopProjectConfiguration.LicensingType != ProjectLicensingType.DbServerConcurrentRead &&
				DesktopProjectConfiguration.LicensingType != ProjectLicensingType.DbServerPerSeat)
				return;

			CitaviEngine.LicenseManager
				.Licenses
				.OfType<Licensing.DbServerLicense>()
				.SingleOrDefault()?
				.UpdateProjectUserAsync(this, CancellationToken.None, false);
		}

		private void entityLinks_CollectionChanged(object sender, CollectionChangedEventArgs<EntityLink> e)
		{
			// For each changed link, whichever of source and target is set receives
			// EntityLinkChanged with the link and the complete event args.
			if (!e.HasRecords)
				return;

			foreach (CollectionChangeRecord<EntityLink> record in e.Records)
			{
				if (record.Item.Source != null)
					record.Item.Source.EntityLinkChanged(record.Item, e);

				if (record.Item.Target != null)
					record.Item.Target.EntityLinkChanged(record.Item, e);
			}
		}

		private void UserSettings_SettingsChanged(object sender, SettingsEventArgs e)
		{
			// Only the exact, case-sensitive setting name "UICulture" triggers it; every reference
			// is then flagged to update its RTF.
			if (e.Name.Equals("UICulture", StringComparison.Ordinal))
			{
				foreach (Reference reference in References)
					reference.UpdateRtf = true;
			}
		}

		#endregion Methods

		#region Implemented Interfaces

		/// <summary>
		/// The project is the root of the category tree: its categories are the top level, its
		/// classification is empty, it always counts as bound and it has no parent.
		/// </summary>
		CategoryHierarchyCollection ICategoryHierarchyParent.Categories
		{
			get { return this.Categories; }
		}

		string ICategoryHierarchyParent.Classification
		{
			get { return string.Empty; }
		}

		bool ICategoryHierarchyParent.IsBound
		{
			get { return true; }
		}

		ICategoryHierarchyParent ICategoryHierarchyParent.Parent
		{
			get { return null; }
		}

		Project ICategoryHierarchyParent.Project
		{
			get { return this; }
		}

		#endregion Implemented Interfaces

		#region DataContract + Serialization

		/// <summary>
		/// Holds the category tree as an XML string between OnSerializing and OnDeserialized;
		/// OnDeserialized clears it once the tree is rebuilt.
		/// </summary>
		[EntitiesDataMember]
		private string DataContractCategoriesSerialized
		{
			get;
			set;
		}

		/// <summary>
		/// Links read back by DeserializeEntityLinks, still holding source and target as ids and
		/// type names; while set, a CrossProcess OnSerializing leaves the strings unchanged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal List<EntityLink> DataContractEntityLinks
		{
			get;
			set;
		}

		[EntitiesDataMember]
		[EditorBrowsable(EditorBrowsableState.Never)]
		private string DataContractEntityLinksSerialized
		{
			get;
			set;
		}

		internal object EntityLinksSerializedSourceCollection
		{
			get;
			set;
		}

		[EntitiesDataMember]
		private string DataContractSourceProjectKey
		{
			// On serialization this writes the project's own Key; on deserialization the value
			// goes to SourceProjectKey, so the receiving project keeps its Key and records where
			// the data came from.
			get { return Key; }
			set { SourceProjectKey = value; }
		}

		private void DeserializeCategories(CitaviEntityCloneOption cloneOption)
		{
			// Reads the first top-level Category element with ReadToFollowing and the rest as its
			// siblings, building each under this project; an empty string or no Category element
			// leaves the tree unchanged.
			if (string.IsNullOrEmpty(DataContractCategoriesSerialized)) return;

			using (StringReader s = new StringReader(DataContractCategoriesSerialized))
			{
				using (XmlReader r = XmlReader.Create(s))
				{
					r.ReadToFollowing("Category");
					if (r.NodeType != XmlNodeType.Element) return;

					using (XmlReader subTreeReader = r.ReadSubtree())
					{
						DeserializeCategory(r, this, cloneOption);
					}

					while (r.ReadToNextSibling("Category"))
					{
						using (XmlReader subTreeReader = r.ReadSubtree())
						{
							DeserializeCategory(r, this, cloneOption);
						}
					}
				}
			}
		}

		private void DeserializeCategory(XmlReader r, ICategoryHierarchyParent parent, CitaviEntityCloneOption cloneOption)
		{
			// Expects Id before Name, the order SerializeCategory writes them. With
			// RetainOriginalId the category is created with the stored GUID; otherwise Add(name)
			// creates it and the stored id is discarded. A nested Categories element is processed
			// recursively with the new category as parent.
			r.ReadToDescendant("Id");
			// A malformed id string makes the Guid constructor throw FormatException.
			Guid id = new Guid(r.ReadElementContentAsString());
			r.ReadToNextSibling("Name");
			string name = r.ReadElementContentAsString();

			Category category;
			if (cloneOption == CitaviEntityCloneOption.RetainOriginalId)
			{
				category = ((CitaviEntityCollection<Category>)parent.Categories).Add(new Category(parent, id, name));
			}
			else
			{
				category = parent.Categories.Add(name);
			}

			if (r.ReadToNextSibling("Categories"))
			{
				r.ReadToDescendant("Category");

				using (XmlReader subTreeReader = r.ReadSubtree())
				{
					DeserializeCategory(r, category, cloneOption);
				}

				while (r.ReadToNextSibling("Category"))
				{
					using (XmlReader subTreeReader = r.ReadSubtree())
					{
						DeserializeCategory(r, category, cloneOption);
					}
				}
			}
		}

		private void DeserializeEntityLinks()
		{
			if (string.IsNullOrEmpty(DataContractEntityLinksSerialized)) return;

			// The string has no single root element, so the reader uses fragment conformance. Each
			// EL element becomes a new EntityLink; its child names are an underscore plus the
			// field's value, parsed as EntityLinkTableFieldId after the underscore is dropped, and
			// source and target are kept as ids and type names in the link's data-contract fields.
			DataContractEntityLinks = new List<EntityLink>();
			StringReader s = new StringReader(DataContractEntityLinksSerialized);
			XmlReaderSettings rs = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment };
			using (XmlReader r = XmlReader.Create(s, rs))
			{
				while (r.ReadToFollowing("EL"))
				{
					var link = new EntityLink(this);

					using (XmlReader subTreeReader = r.ReadSubtree())
					{
						while (XmlReaderUtility.ReadToElement(subTreeReader))
						{
							if (subTreeReader.Name == "EL") continue;

							var fieldId = StringUtility.ParseEnum<EntityLinkTableFieldId>(subTreeReader.Name.Substring(1));
							string fieldValue = subTreeReader.ReadString();

							switch (fieldId)
							{
								case EntityLinkTableFieldId.Indication:
									link._valueData.Indication = fieldValue;
									break;
								case EntityLinkTableFieldId.Notes:
									link._valueData.Notes = fieldValue;
									break;
								case EntityLinkTableFieldId.RelationType:
									// The relation type is stored as its integer value; a
									// non-numeric value makes Convert.ToInt32 throw
									// FormatException.
									link._valueData.RelationType = (EntityLinkRelationType)Convert.ToInt32(fieldValue);
									break;
								case EntityLinkTableFieldId.SourceData:
									link._valueData.SourceData = fieldValue;
									break;
								case EntityLinkTableFieldId.SourceID:
									link._dataContractSourceId = new Guid(fieldValue);
									break;
								case EntityLinkTableFieldId.SourceType:
									link._dataContractSourceTypeName = fieldValue;
									break;
								case EntityLinkTableFieldId.TargetData:
									link._valueData.TargetData = fieldValue;
									break;
								case EntityLinkTableFieldId.TargetID:
									link._dataContractTargetId = new Guid(fieldValue);
									break;
								case EntityLinkTableFieldId.TargetType:
									link._dataContractTargetTypeName = fieldValue;
									break;
							}
						}
					}

					DataContractEntityLinks.Add(link);
				}
			}
			DataContractEntityLinksSerialized = null; // deallocate the string
		}

		private void SerializeCategories(StreamingContext context)
		{
			// Serialize only the categories used by the entities to serialize ...
			IEnumerable<Category> categories = _categories;
			HashSet<Category> pickFrom = null;

			// With entities in the serialization context, pickFrom holds the categories of every
			// categorizable entity plus all their ancestors, and only the sorted root categories
			// among them are written. Example: an entity in C under B under root A gives {C, B,
			// A}; A is written and, inside it, only B and C. Without context entities every
			// top-level category is written and pickFrom stays null.
			CitaviSerializationContext citaviContext = context.Context as CitaviSerializationContext;
			if (citaviContext != null)
			{
				if (citaviContext.Entities?.Any() == true)
				{
					pickFrom = new HashSet<Category>(citaviContext.Entities.OfType<ICategorizable>()
						.SelectMany(entity => entity.Categories, (entity, entityCategory) => new { entity, entityCategory })
						.SelectMany(a => GetCategoryWithAncestors(a.entityCategory), (a, traversalCategory) => traversalCategory).Distinct());
					categories = pickFrom.Where(category => category.IsRootCategory).OrderBy(category => category);
				}
			}
			// No categories, including a collection never created, leaves
			// DataContractCategoriesSerialized null.
			if (!(categories?.Any() == true)) return;
			StringBuilder s = new StringBuilder();
			using (XmlWriterSafe writer = XmlWriterSafe.Create(s, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement("Categories");
				foreach (Category category in categories)
				{
					SerializeCategory(category, pickFrom, writer);
				}
				writer.WriteEndElement();
			}
			DataContractCategoriesSerialized = s.ToString();
		}

		private void SerializeCategory(Category category, HashSet<Category> pickFrom, XmlWriterSafe writer)
		{
			// Writes Category with Id, Name and, when there are children, a nested Categories
			// element, recursing into each child; with pickFrom set, a category not in it is
			// skipped together with its whole subtree.
			if (pickFrom != null && !pickFrom.Contains(category)) return;

			writer.WriteStartElement("Category");
			writer.WriteElementString("Id", category.Id.ToString());
			writer.WriteElementString("Name", category.Name);
			if (category.HasChildren)
			{
				writer.WriteStartElement("Categories");
				foreach (Category childCategory in category.Categories)
				{
					SerializeCategory(childCategory, pickFrom, writer);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		internal static IEnumerable<Category> GetCategoryWithAncestors(Category category)
		{
			// Yields the category, then each parent up to the root: C under B under A gives C, B,
			// A. The walk is lazy and runs only as the caller enumerates.
			yield return category;

			Category parent = category.ParentCategory;
			while (parent != null)
			{
				yield return parent;
				parent = parent.ParentCategory;
			}
		}

		private void SerializeEnityLinks(StreamingContext context)
		{
			// All project links, or with context entities only the distinct links reached from
			// them through GetEntityLinksDeep; no links leaves the string null.
			IEnumerable<EntityLink> entityLinks = _entityLinks;
			CitaviSerializationContext citaviContext = context.Context as CitaviSerializationContext;

			if (citaviContext != null)
			{
				if (citaviContext.Entities?.Any() == true)
				{
					entityLinks = citaviContext.Entities.SelectMany(entity => entity.GetEntityLinksDeep()).Distinct();
				}
			}

			if (!(entityLinks?.Any() == true)) return;

			StringBuilder s = new StringBuilder();
			// For the CrossProcess state, links whose source is a highlight are skipped and Notes
			// are not written.
			bool localContext = context.State == StreamingContextStates.CrossProcess;
			using (XmlWriterSafe writer = XmlWriterSafe.Create(s, new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
			{
				foreach (EntityLink entityLink in entityLinks)
				{
					if (localContext)
					{
						if ((entityLink.Source as KnowledgeItem)?.QuotationType == QuotationType.Highlight) continue;
					}

					writer.WriteStartElement("EL");
					// Each field becomes an element named "_" followed by its numeric field id.
					// RelationType is always written as an integer, the listed text and id fields
					// only when non-empty, and any other field, such as the source and target type
					// names, is not written.
					foreach (EntityLinkTableFieldDescriptor tableFieldDescriptor in EntityLinkTableFieldDescriptor.GetTableFieldDescriptors(false))
					{
						var fieldId = (EntityLinkTableFieldId)tableFieldDescriptor.FieldName;
						if (localContext && fieldId == EntityLinkTableFieldId.Notes) continue; // Do not serialize Notes in a local context
						switch (fieldId)
						{
							case EntityLinkTableFieldId.RelationType:
								writer.WriteStartElement("_" + ((int)tableFieldDescriptor.FieldId).ToString());
								writer.WriteValue((int)entityLink.RelationType);
								writer.WriteEndElement();
								break;
							case EntityLinkTableFieldId.Indication:
							case EntityLinkTableFieldId.Notes:
							case EntityLinkTableFieldId.SourceData:
							case EntityLinkTableFieldId.SourceID:
							case EntityLinkTableFieldId.TargetData:
							case EntityLinkTableFieldId.TargetID:
								var value = tableFieldDescriptor.GetValueForDb(entityLink);
								if (value != null && !string.IsNullOrEmpty(value.ToString()))
								{
									writer.WriteStartElement("_" + ((int)tableFieldDescriptor.FieldId).ToString());
									writer.WriteValue(value.ToString());
									writer.WriteEndElement();
								}
								break;
						}
					}
					writer.WriteEndElement();
				}
			}
			DataContractEntityLinksSerialized = s.ToString();
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Bulk KnowledgeItems (Thoughts)
			// Making sure we don't include highlights (they are initialized by the reference's quotation collection)
			Thoughts.InitializeBulk(AllKnowledgeItems.Where(item => item._reference == null));

			// Bulk TaskItems (Project Tasks)
			// Making sure we don't include reference tasks
			Tasks.InitializeBulk(AllTaskItems.Where(item => item._reference == null));

			// Thoughts and project tasks were bulk-filled above from items without a reference.
			// Categories are then rebuilt with the context's clone option, defaulting to
			// CreateNewId, so they get new ids unless the context asks to keep them; entity links
			// are read afterwards.
			CitaviSerializationContext citaviContext = context.Context as CitaviSerializationContext;

			if (!string.IsNullOrEmpty(DataContractCategoriesSerialized))
			{
				DeserializeCategories(citaviContext == null ? CitaviEntityCloneOption.CreateNewId : citaviContext.CloneOption);
			}
			// Frees memory that is no longer needed
			DataContractCategoriesSerialized = null;
			DeserializeEntityLinks();
		}

		[OnSerializing]
		private void OnSerializing(StreamingContext context)
		{
			// When links were already read back (DataContractEntityLinks set) and the state is
			// CrossProcess, the existing strings are kept as they are. Otherwise both strings are
			// cleared so output from an earlier pass is not written again, then rebuilt as the
			// context allows; without a CitaviSerializationContext both parts are written.
			if (DataContractEntityLinks != null && context.State == StreamingContextStates.CrossProcess) return;

			bool serializeEntityLinks = true;
			bool serializeCategories = true;

			CitaviSerializationContext citaviContext = context.Context as CitaviSerializationContext;
			if (citaviContext != null)
			{
				serializeEntityLinks = citaviContext.SerializeProjectEntityLinks;
				serializeCategories = citaviContext.SerializeProjectCategories;
			}

			DataContractCategoriesSerialized = null;
			DataContractEntityLinksSerialized = null;

			if (serializeCategories)
			{
				SerializeCategories(context);
			}
			if (serializeEntityLinks)
			{
				SerializeEnityLinks(context);
			}
		}

		#endregion DataContract + Serialization

		#region Finalizer

		~Project()
		{
			// Runs Dispose(false), which performs only the type-specific cleanup and leaves
			// collections, events and background tasks untouched.
			if (IsDisposed) return;
			Dispose(false);
		}

		#endregion Finalizer
	}
}
