/*
 * Declares the value sets the core code shares for imports, linked resources, knowledge items,
 * tasks, projects, permissions, change tracking and settings. Members without explicit values
 * count from 0 in declaration order, so the first member of each enum is what an unset field
 * holds. The Flags enums keep one bit per member, and the Track enums add an All member that is
 * the OR of all their bits. A few members are second names for existing values and cannot be told
 * apart from them.
 */
using System;
using System.ComponentModel;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Values are explicit and declared out of order; OnlineSearch is 0 and so the default, while
	/// NotSet is 1001.
	/// </summary>
	public enum ImportGroupType
	{
		AdobeAcrobatFileImport = 5,
		Custom = 1000,
		FileImport = 4,
		LookupFullTextWithAttachment = 1,
		LookupFullTextWithUrl = 2,
		OnlineSearch = 0,
		Picker = 3,
		AIAssistant = 6,
		NotSet = 1001
	}

	public enum IncludeLinkedFilesType
	{
		None,
		Attachments,
		All
	}

	/// <summary>
	/// Available is 0, so an unset status reads as Available.
	/// </summary>
	public enum InternalStatus
	{
		Available,
		Deleted
	}

	public enum KeyedEntityConflictHandling
	{
		Throw,
		Handle
	}

	public enum KnowledgeItemType
	{
		Text,
		File,
		Subheading,
		ReferenceProperty
	}

	public enum KnownTaskName
	{
		Borrow,
		BuyOrOrder,
		Discuss,
		ExamineAndAssess,
		ExcerptQuotations,
		GoThroughBibliography,
		Photocopy,
		Read,
		Return,
		VerifyBibliographicInformation
	}

	public enum LicensePermission
	{
		None,
		Read,
		Write,
		Default,
		OnlineRequestCredentialExport
	}

	/// <summary>
	/// The attribute hides the enum from editors' code-completion lists; it stays public and
	/// usable.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum LinkedResourceCloneOption
	{
		Copy,
		Clone,
		CopyFromTemporaryUriString,
		CopyFromRecycleBin,
		CopyAndAttachLinkedFiles,
		Default,
		KeepOriginal,
		RemoveOrNullify
	}

	public enum LinkedResourceComparisonMode
	{
		Normal,
		Smart,
		None
	}

	internal enum LinkedResourceResolveType
	{
		Default,
		TemporaryUri,
		RecycleBin
	}

	/// <summary>
	/// Unknown is 1, not 0, so a status of 0 has no name; bits combine, Attached with
	/// CachingIsRecommended is 8 + 32 = 40.
	/// </summary>
	[Flags]
	public enum LinkedResourceStatus
	{
		Unknown = 1,
		Attaching = 2,
		WaitingForServerTransaction = 4,
		Attached = 8,
		Error = 16,
		CachingIsRecommended = 32,
		RemoteCachingRecommended = 64,
		ObsoleteWebCollection = 128,
		PlannedForDeletion = 256,
		NotAuthorized = 512,
		Handled = 1024,
		Processing = 2048
	}

	public enum LinkedResourceType
	{
		Empty,
		AttachmentFile,
		AttachmentRemote,
		AbsoluteFileUri,
		RelativeFileUri,
		RemoteUri,
		NotAnUri,
		Download,
		ExtractedTextOnly,
		Googlebook,
		Pdf,
		ProjectCover,
		RecognizedText
	}

	public enum LocationType
	{
		ElectronicAddress,
		PrivateCollection,
		Library,
		Text,
		Inbox
	}

	public enum NumberStringCompareMode
	{
		ByNumbersIfFullStringIsNumeric,
		ByNumbersExtractedFromString,
		ByTextAndNumbersSegmentwise,
		/// <summary>
		/// Digit runs are compared by length first, then character by character ("A9" before "A10").
		/// </summary>
		NumberStringLength,
		/// <summary>
		/// Digit runs in both values are padded with leading zeros to one length, then the values are compared as text.
		/// </summary>
		PadBothAndLexicographicCompare
	}

	public enum OptimizeForSlowDatabaseAccess
	{
		Auto,
		Always,
		Never
	}

	public enum Pagination
	{
		Unknown,
		InFascicles,
		Annually,
		TotalRecordCount
	}

	public enum PdfExportFileAction
	{
		None,
		Rename,
		Overwrite
	}

	public enum PdfExportSelection
	{
		PreviewPdf,
		ActiveReference,
		SelectedReferences,
		FilteredReferences,
		All
	}

	public enum PersonNameParticleType
	{
		Unknown,
		Prefix,
		Suffix,
		Title,
		LastNameAddendum,
		Corporative
	}

	public enum PersonNameSequence
	{
		None,
		KeepAsFullName,
		FirstnameLastname,
		LastnameFirstnameWithComma,
		LastnameFirstnameWithoutComma,
		FirstNameLastNameMixed
	}

	public enum PersonRole
	{
		Author,
		Editor,
		Collaborator,
		OthersInvolved,
		Organization,
		SeriesTitleEditor,
		Translator
	}

	public enum PreviewBehaviour
	{
		Auto,
		ShowEntryPage,
		SkipEntryPage,
		ShowLoadButtonIfNecessary,
		AlwaysNewProcess,
		ForegroundFocusText,
		ForegroundFocusTab,
		KeepTabs,
		AlwaysUseCacheOrReload,
		Cached,
		ContentOnly,
		NoHistory,
		PreferExternalFile,
		PreferGlobal,
		ShowFile,
		ShowFullScreenForm
	}

	/// <summary>
	/// Cancel is 0, so an unset status reads as Cancel.
	/// </summary>
	public enum ProgressStatus
	{
		Cancel,
		CancelPending,
		End,
		Error,
		Initializing,
		Progress,
		Start,
		StatusChange,
		CollectingData,
		NoReferencesFound
	}

	public enum ProjectCategoriesChangeType
	{
		AllCategoriesCollectionChanged,
		CollectionInHierarchyChanged,
		CategoryRepositioned
	}

	public enum ProjectCloseBehaviorWhenFaulted
	{
		Ignore,
		Warning,
		Custom
	}

	public enum ProjectCloudUploadStatus
	{
		Complete,
		ProjectCreating,
		UploadStart,
		UploadFile,
		WaitForProjectCreationComplete
	}

	public enum ProjectDbPermission
	{
		None,
		Read,
		Write,
		Unknown,
		Locked
	}

	public enum ProjectLicensingType
	{
		Free,
		Account,
		Batch,
		DbServerPerSeat,
		DbServerConcurrent,
		DbServerConcurrentRead,
		OfflineExpiryDate,
		User
	}

	public enum ProjectMemberChangedType
	{
		Invited,
		Joined,
		ProjectRoleChanged,
		Removed
	}

	public enum ProjectPermissionResolved
	{
		None,
		Read,
		ReadWrite
	}

	public enum ProjectSettingsType
	{
		ActiveBibliographyGroupingSet,
		AutoSave,
		BibliographyGroupingSets,
		CitationStyle,
		ColorScheme,
		CustomField1,
		CustomField2,
		CustomField3,
		CustomField4,
		CustomField5,
		CustomField6,
		CustomField7,
		CustomField8,
		CustomField9,
		Description,
		FavoriteCitationStyleId,
		LastCompactTime,
		OptimizeForSlowDatabaseAccess,
		ProjectVersion,
		SavedSearches,
		SearchMruQueries,
		ShowCategoryClassification,
		AbbreviateCategoryLabels,
		CategoryCaption,
		CustomLabel1Name,
		CustomLabel2Name,
		CustomLabel3Name,
		CustomLabel4Name
	}

	public enum ProjectType
	{
		DesktopSQLite,
		DesktopSqlServer,
		DesktopCloud,
		WordAddIn,
		Volatile,
		BreezeCloud,
		WebApp,
		WebCloud,
		WebProject,
		OrganizateLittera,
		Lite,
		/// <summary>A project opened for review only.</summary>
		Review
	}

	/// <summary>
	/// The program version an XML export must stay readable for. ProjectToXml compares the values
	/// (for example below Citavi51 there are no groups), so they follow the versions.
	/// </summary>
	public enum ProjectXmlExportCompatibility
	{
		Citavi4 = 40,
		Citavi45 = 45,
		Citavi5 = 50,
		Citavi51 = 51,
		Citavi6 = 60
	}

	public enum QuotationType
	{
		None,
		DirectQuotation,
		IndirectQuotation,
		Summary,
		Comment,
		Highlight,
		QuickReference,
		Passage,
		DirectQuotationImage,
		Nugget
	}

	public enum RecycleBinEntityType
	{
		Reference,
		KnowledgeItem,
		Location,
		TaskItem
	}

	internal enum RecycleBinRestoreResultCode
	{
		Ok,
		VersionConstraint,
		ItemNotFound
	}

	public enum ReferenceSelection
	{
		None,
		All,
		Filter,
		Selected,
		AllReferencesInClipboard
	}

	public enum ReferenceTypeCoreFieldId
	{
		None,
		AccessDate,
		Authors,
		Collaborators,
		Date,
		Date2,
		Doi,
		Edition,
		Editors,
		Isbn,
		Number,
		NumberOfVolumes,
		OnlineAddress,
		Organizations,
		PageRange,
		ParentReference,
		Periodical,
		PlaceOfPublication,
		Publishers,
		SeriesTitle,
		SpecificField1,
		SpecificField2,
		SpecificField3,
		SpecificField4,
		SpecificField5,
		SpecificField6,
		SpecificField7,
		StorageMedium,
		Subtitle,
		Title,
		TitleSupplement,
		Volume,
		Year,
		DRMProtectionType,
		Event
	}

	public enum ReferenceTypeId
	{
		None,
		ArchiveMaterial,
		AudioBook,
		AudioOrVideoDocument,
		Book,
		BookEdited,
		Broadcast,
		CollectedWorks,
		ComputerProgram,
		ConferenceProceedings,
		Contribution,
		ContributionInLegalCommentary,
		CourtDecision,
		File,
		InternetDocument,
		InterviewMaterial,
		JournalArticle,
		Lecture,
		LegalCommentary,
		Manuscript,
		Map,
		Movie,
		MusicAlbum,
		MusicTrack,
		NewsAgencyReport,
		NewspaperArticle,
		Patent,
		PersonalCommunication,
		PressRelease,
		RadioPlay,
		SpecialIssue,
		Standard,
		StatuteOrRegulation,
		Thesis,
		Unknown,
		UnpublishedWork
	}

	internal enum ReplaceContentByEditItemOption
	{
		Standard,
		RequireAllSubEntitiesExist,
		SyncBibliographicInformation
	}

	public enum ReproduceCollectionChangeOption
	{
		AdditionsEditsDeletionsMoves,
		SyncBibliographicInformation,
		/// <summary>
		/// The same value, 0, as AdditionsEditsDeletionsMoves, so code cannot tell the two options
		/// apart.
		/// </summary>
		AdditionsEditsDeletions = AdditionsEditsDeletionsMoves
	}

	public enum RoleEnum
	{
		Reader,
		Author,
		ProjectLeader
	}

	public enum SettingsCacheFolder
	{
		LocalAppData,
		CitaviUserData
	}

	internal enum ShortTitleDataChange
	{
		All,
		Authors,
		Date,
		Editors,
		Organizations,
		ParentReference,
		Title,
		Year
	}

	public enum SourceOfBibliographicInformationPreset
	{
		OriginalSource,
		LibraryCatalog,
		BooksellerCatalog,
		InformationProvider,
		PublisherBrochure
	}

	/// <summary>
	/// Each name labels the number beside it, so error numbers can be compared with a name instead
	/// of a literal.
	/// </summary>
	public enum SqlExceptionNumber
	{
		Timeout = -2,
		VioloationOfForeignKeyConstraint = 547,
		ViolationOfUniqueIndexCannotInsertDuplicateKey = 2601,
		ViolationOfConstraintCannotInsertDuplicateKey = 2627,
		UpdateConflict = 3960,
		DeadLock = 1205
	}

	public enum SqlServerSyntaxVersion
	{
		/// <summary>
		/// V2012 is 0 and so the default; the order does not follow release order, so comparing
		/// values says nothing about which version is newer.
		/// </summary>
		V2012,
		V2008,
		Azure,
		SqlServer2008,
		SqlServer2008R2,
		V2019_AND_OLDER,
		V2022
	}

	public enum TargetIdType
	{
		EntityId,
		StaticId
	}

	/// <summary>
	/// Middle is 0, so an unset importance is Middle, and the values order Low below Middle below
	/// High.
	/// </summary>
	public enum TaskImportance
	{
		Low = -1,
		Middle = 0,
		High = 1
	}

	public enum TaskState
	{
		NotStarted,
		Started,
		Advanced,
		Done
	}

	internal enum TeXCommandType
	{
		CiteCommand,
		QuoteCommand,
		Cite
	}

	public enum TextFormat
	{
		Text,
		Rtf,
		Html,
		None
	}

	/// <summary>
	/// All is the OR of every bit of the enum, here 1 + 2 = 3, so HasFlag(All) is true only when
	/// every part is set.
	/// </summary>
	[Flags]
	public enum TrackCategoryUpdateType
	{
		CoreData = 1,
		OrderOfKnowledgeItems = 2,
		All = 3
	}

	[Flags]
	public enum TrackKeywordUpdateType
	{
		CoreData = 1,
		OrderOfKnowledgeItems = 2,
		All = 3
	}

	/// <summary>
	/// All is 1 + 2 + 4 = 7, every bit of this enum.
	/// </summary>
	[Flags]
	public enum TrackKnowledgeItemUpdateType
	{
		CoreData = 1,
		Categories = 2,
		Keywords = 4,
		All = 7
	}

	[Flags]
	public enum TrackLibraryUpdateType
	{
		CoreData = 1,
		Priority = 2,
		All = 3
	}

	/// <summary>
	/// All is 1 + 2 + 4 + 8 + 16 = 31; a bit added here lies outside All unless All is raised with
	/// it.
	/// </summary>
	[Flags]
	public enum TrackReferenceUpdateType
	{
		CoreData = 1,
		Categories = 2,
		Keywords = 4,
		OrderOfQuotations = 8,
		OrderOfTasks = 16,
		All = 31
	}

	/// <summary>
	/// Deleted is 0, so an unset state reads as Deleted rather than NotTracked.
	/// </summary>
	public enum TrackingState
	{
		Deleted,
		Inserted,
		Unchanged,
		Updated,
		NotTracked
	}

	public enum UpdateType
	{
		Automatic,
		Manual
	}

	/// <summary>
	/// OK is last, at 6; an unset state is UnknownState.
	/// </summary>
	public enum UserDataFolderState
	{
		UnknownState,
		ExistsButCannotWrite,
		CannotCreateDefaultFolder,
		UnknownInstallation,
		UserDataFolderForInstallationNotFound,
		IllegalUncPath,
		OK
	}

	public enum UserSettingsSaveHandling
	{
		OnlyIfProjectIsDirty,
		Always,
		NotSaved
	}

	internal enum XmlExportType
	{
		Element,
		CData,
		Transform
	}
}
