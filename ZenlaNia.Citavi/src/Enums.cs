/*
 * Declares the library's enums and one event delegate. Most enums start at 0, so a default or
 * uninitialized field takes the first named member. Some use gaps, negative values, aliases or
 * [Flags], and those numbers matter when values are stored, compared or combined.
 */
using System;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// default(AllowedNumberOfParallelTasksBehavior) is Global.
	/// </summary>
	public enum AllowedNumberOfParallelTasksBehavior
	{
		Global = 0,
		ProjectSpecific = 1
	}

	public enum AttachmentAction
	{
		None = 0,
		Copy = 1,
		Move = 2,
		MoveIntoProject = 3
	}

	public enum AttachmentArchiveMode
	{
		None = 0,
		Attachments = 1,
		AttachmentsAndLinks = 2
	}

	public enum AttachmentNaming
	{
		Auto = 0,
		Keep = 1,
		Rename = 2
	}

	public enum AttachmentType
	{
		Default = 0,
		Cover = 1
	}

	/// <summary>
	/// Cancelled (3) and Canceled (9) are different values, so a check against one does not match
	/// the other.
	/// </summary>
	public enum BackgroundTaskStatus
	{
		WaitingForActivation = 0,
		Pending = 1,
		Running = 2,
		Cancelled = 3,
		Completed = 4,
		CompletedAndHold = 5,
		Faulted = 6,
		FaultedAndHold = 7,
		Invalid = 8,
		Canceled = 9,
		Connected = 10,
		HasRanToCompletion = 11,
		TryCanceled = 12,
		/// <summary>Not started yet: the initial state.</summary>
		Unstarted = WaitingForActivation
	}

	public enum BibliographyStyle
	{
		Standard = 0,
		Annotated = 1,
		Grouped = 2,
		GroupedAnnotated = 3
	}

	/// <summary>
	/// default(CachingStatus) is None.
	/// </summary>
	public enum CachingStatus
	{
		None = 0,
		Waiting = 1,
		Running = 2,
		Available = 3,
		Failure = 4,
		RemoteUri = 5
	}

	public enum CategoryFilterBehavior
	{
		Single = 0,
		IncludeSubcategories = 1
	}

	public enum CitaviEngineType
	{
		Volatile = 0,
		Desktop = 1,
		WordAddIn = 2,
		DesktopCloud = 3,
		DesktopCloudVolatile = 4,
		Standalone = 5,
		WebClient = 6,
		DbServerManager = 7
	}

	/// <summary>
	/// Empty and Entities both equal CreateNewId (0), so ToString on 0 may return any of the three
	/// names; compare values, not names.
	/// </summary>
	public enum CitaviEntityCloneOption
	{
		CreateNewId = 0,
		RetainOriginalId = 1,
		KeepCreationAndModificationInfo = 2,
		RecycleBin = 3,
		/// <summary>No option chosen: the default, entities get new ids.</summary>
		Empty = CreateNewId,
		/// <summary>Entities are read as copies with new ids.</summary>
		Entities = CreateNewId
	}

	/// <summary>
	/// These values are consecutive from 0 to 23, so inserting a member would shift every later
	/// number.
	/// </summary>
	public enum CitaviFolder
	{
		Attachments = 0,
		Archive = 1,
		Backup = 2,
		CitationStyles = 3,
		CitaviUpdate = 4,
		ProjectCache = 5,
		ProjectCacheRemoteAttachments = 6,
		Covers = 7,
		CustomCitationStyles = 8,
		CustomHelp = 9,
		MacroCache = 10,
		Mappings = 11,
		PreviewCache = 12,
		NetworkDriveProjectsCache = 13,
		Projects = 14,
		RecycleBin = 15,
		Restore = 16,
		RestoreBackup = 17,
		Restore_Old = 18,
		UserData = 19,
		UserProofingTools = 20,
		UserCustomProofingTools = 21,
		UserSettings = 22,
		Installation = 23
	}

	public enum CitaviWebEnvironmentType
	{
		App = 0,
		Account = 1,
		Login = 2,
		Start = 3,
		Shop = 4,
		CitaviSpace = 5
	}

	public enum CloneResult
	{
		NotFound = 0,
		Cloned = 1,
		IdMatch = 2,
		KeyMatch = 3,
		ReferenceIdentifierMatch = 4
	}

	public enum CloudConnectivityState
	{
		Disconnected = 0,
		Connected = 1,
		Offline = 2,
		Unknown = 3,
		Unauthenticated = 4
	}

	/// <summary>
	/// The values are sparse (5, 7 and 1000) and no member is 0, so default(CloudProjectOperation)
	/// is an unnamed value and Enum.IsDefined reports false for it.
	/// </summary>
	public enum CloudProjectOperation
	{
		ChangesetDiffDesktopCloud = 5,
		SaveFromDesktopCloud = 7,
		Other = 1000
	}

	/// <summary>
	/// Values run from 0 to 111 without gaps, and Undefined (0) is the default.
	/// </summary>
	public enum CloudProjectSubset
	{
		Undefined = 0,
		ReferenceKnowledgeItemsCategoriesIdAndStaticIds = 1,
		AnnotationFull = 2,
		AnnotationCloudDbXml = 3,
		Category = 4,
		CategoryWithoutHierarchy = 5,
		CategoryCloudDbXml = 6,
		CategoryCategory = 7,
		CategoryCategoryCloudDbXml = 8,
		CategoryRelationship = 9,
		CategoryKnowledgeItem = 10,
		EntityLinkCore = 11,
		EntityLinkFullSQLite = 12,
		EntityLinkCloudDbXml = 13,
		GroupCore = 14,
		GroupFull = 15,
		GroupInsertSqlite = 16,
		GroupCloudDbXml = 17,
		GroupReferencesKnowledgeItems = 18,
		GroupKnowledgeItem = 19,
		ImportGroupCore = 20,
		ImportGroupFull = 21,
		ImportGroupCloudDbXml = 22,
		ImportGroupReference = 23,
		KeywordCore = 24,
		KeywordFull = 25,
		KeywordInsertSqlite = 26,
		KeywordCloudDbXml = 27,
		KeywordReferencesKnowledgeItems = 28,
		KeywordKnowledgeItem = 29,
		KnowledgeItemId = 30,
		KnowledgeItemEdit = 31,
		KnowledgeItemFullSQLite = 32,
		KnowledgeItemFullWeb = 33,
		KnowledgeItemQuotation = 34,
		KnowledgeItemCloudDbXml = 35,
		KnowledgeItemFullDesktop = 36,
		KnowledgeItemIdAndStaticIds = 37,
		KnowledgeItemCategory = 38,
		KnowledgeItemGroup = 39,
		KnowledgeItemKeyword = 40,
		LibraryCore = 41,
		LibraryFull = 42,
		LibraryCloudDbXml = 43,
		LibraryLocations = 44,
		LocationAttachments = 45,
		LocationCore = 46,
		LocationFullSQLite = 47,
		LocationFullWeb = 48,
		LocationCloudDbXml = 49,
		LocationWithAnnotations = 50,
		LocationFullDesktop = 51,
		Lookups = 52,
		PeriodicalCore = 53,
		PeriodicalFull = 54,
		PeriodicalCloudDbXml = 55,
		PeriodicalReferences = 56,
		PersonCore = 57,
		PersonFormatPublication = 58,
		PersonFull = 59,
		PersonCloudDbXml = 60,
		PersonReferencesSeriesTitles = 61,
		Project = 62,
		PublisherCore = 63,
		PublisherFull = 64,
		PublisherCloudDbXml = 65,
		PublisherReferences = 66,
		ReferenceAbstractToC = 67,
		ReferenceBibliography = 68,
		ReferenceContent = 69,
		ReferenceFormatPublication = 70,
		ReferenceFullDesktop = 71,
		ReferenceFullWeb = 72,
		ReferenceId = 73,
		ReferenceIdentifiers = 74,
		ReferenceNotesLocationsTasks = 75,
		ReferenceNavigation = 76,
		ReferenceQuotations = 77,
		ReferenceReferrals = 78,
		ReferenceShortTitle = 79,
		ReferenceShortTitleUpdate = 80,
		ReferenceTitle = 81,
		ReferenceCloudDbXml = 82,
		ReferenceLocationsWithAnnotations = 83,
		ReferenceIdAndStaticIds = 84,
		ReferenceAuthor = 85,
		ReferenceCategory = 86,
		ReferenceCollaborator = 87,
		ReferenceGroup = 88,
		ReferenceEditor = 89,
		ReferenceFullSQLite = 90,
		ReferenceKeyword = 91,
		ReferenceOrganization = 92,
		ReferenceOthersInvolved = 93,
		ReferencePublisher = 94,
		ReferenceReference = 95,
		ReferenceTranslator = 96,
		ReferencePersons = 97,
		ReferenceSeriesTitlesPeriodicals = 98,
		SeriesTitleCore = 99,
		SeriesTitleFull = 100,
		SeriesTitleCloudDbXml = 101,
		SeriesTitleEditorsReferences = 102,
		SeriesTitleEditor = 103,
		TaskItemCore = 104,
		TaskItemFull = 105,
		TaskItemCloudDbXml = 106,
		TaskItemId = 107,
		TaskItemNavigation = 108,
		TaskItemFullDesktop = 109,
		UserProject = 110,
		ReferenceFullExportCommon = 111
	}

	public enum ColumnSortIndicator
	{
		None = 0,
		Ascending = 1,
		Descending = 2,
		Disabled = 3
	}

	public enum CompareType
	{
		Text = 0,
		DateTime = 1,
		Number = 2
	}

	/// <summary>
	/// Follows the sender-and-arguments event pattern, with ConnectEventArgs as the payload.
	/// </summary>
	public delegate void ConnectEventHandler(object sender, ConnectEventArgs e);

	public enum ConnectStatusInfo
	{
		Ok = 0,
		Error = 1
	}

	/// <summary>
	/// CreatedBy is 0, so HasFlag(CreatedBy) is true for every value, and CreatedBy | ModifiedBy
	/// equals ModifiedBy; test CreatedBy by equality.
	/// </summary>
	[Flags]
	public enum ContactInfoContributorType
	{
		CreatedBy = 0,
		ModifiedBy = 1
	}

	public enum ContactInfoType
	{
		Cloud = 0,
		Desktop = 1,
		SQLServer_AD = 2,
		SQLServer_SSU = 3,
		Unknown = 4
	}

	public enum CopyCitationType
	{
		None = 0,
		BibTeX = 1,
		Text = 2
	}

	public enum CopyProjectProgressStep
	{
		CreateProjectFolders = 0,
		CopyAttachments = 1,
		CopyProjectTemporarily = 2,
		UnprotectCopiedProject = 3,
		ProtectCopiedProject = 4,
		ConfigureCopiedProject = 5,
		MoveCopiedProject = 6
	}

	/// <summary>
	/// The default is Complete (0), not None, which is 1.
	/// </summary>
	public enum CreateKeyType
	{
		Complete = 0,
		None = 1,
		Overwrite = 2,
		OverwriteOnlyAuto = 3
	}

	/// <summary>
	/// InvalidXml is 0, so an uninitialized code reads as InvalidXml.
	/// </summary>
	public enum DbServerLicenseExceptionCode
	{
		InvalidXml = 0,
		LicenseIdUsedMultipleTimes = 1,
		ValidationFailed = 2,
		PerSeatExceeded = 3,
		LicensedFromAnotherDbServer = 4,
		WrongLicense = 5
	}

	/// <summary>
	/// EmptyBody is the only member and is also the default.
	/// </summary>
	public enum DefaultTemplateMacroCodeType
	{
		EmptyBody = 0
	}

	public enum DocumentType
	{
		None = 0,
		PDF = 1
	}

	public enum EditDerivedCitationStyleAction
	{
		None = 0,
		LoadAndEditMaster = 1,
		CopyDetachAndEditDerived = 2,
		DirectEditDerived = 3
	}

	/// <summary>
	/// The values are powers of two and can be combined with |, for example 1 | 2 = 3; without
	/// [Flags], ToString prints such a combination as the number 3.
	/// </summary>
	internal enum EmfToWmfBitsFlags
	{
		EmfToWmfBitsFlagsDefault = 0,
		EmfToWmfBitsFlagsEmbedEmf = 1,
		EmfToWmfBitsFlagsIncludePlaceable = 2,
		EmfToWmfBitsFlagsNoXORClip = 4
	}

	/// <summary>
	/// Negative to Positive form an ordered scale from -2 to 2, but None is 3, so a check such as
	/// value &gt; Neutral also counts None as positive.
	/// </summary>
	public enum EntityLinkRelationType
	{
		Negative = -2,
		SomewhatNegative = -1,
		Neutral = 0,
		SomewhatPositive = 1,
		Positive = 2,
		None = 3
	}

	/// <summary>
	/// None is 4, not 0, so an unset separator defaults to Dash.
	/// </summary>
	public enum FileNameSeparator
	{
		Dash = 0,
		Period = 1,
		Underline = 2,
		Comma = 3,
		None = 4
	}

	public enum FileNameTrimType
	{
		None = 0,
		FromStart = 1,
		FromEnd = 2
	}

	/// <summary>
	/// All is 0, meaning no bits are set, and ReferenceEditor | KnowledgeOrganizer is 3, which is
	/// not All; HasFlag(All) is true for every value.
	/// </summary>
	[Flags]
	public enum GroupDisplayType
	{
		All = 0,
		ReferenceEditor = 1,
		KnowledgeOrganizer = 2
	}
}
