/*
 * Defines a large set of string constants in one static class. Most are set with nameof, so each
 * value equals its member's own name; for example, AccountId holds "AccountId". The rest are set
 * by literals, and several of these differ from the member name, such as the Pdf-prefixed members
 * that drop the prefix. The WebJobQueue_ members hold all-lowercase names, and where a key with
 * the same words exists, the queue name is that key's value lowercased. Because these are const,
 * each value is copied into every assembly that references it at compile time, so a changed value
 * reaches callers only after they are rebuilt.
 */
namespace ZenlaNia
{
	public static class MessageKey
	{
		/// <summary>
		/// nameof is evaluated at compile time, so renaming any nameof-based member here also
		/// changes its string value, while a member set by a literal keeps its value when renamed.
		/// </summary>
		public const string AccountId = nameof(AccountId);
		public const string AccountKey = nameof(AccountKey);
		public const string AccessToken = nameof(AccessToken);
		public const string Address = nameof(Address);
		public const string Amount = nameof(Amount);
		public const string AnnotationId = nameof(AnnotationId);
		public const string ApiVersion = nameof(ApiVersion);
		public const string AttachReferencesAsRis = nameof(AttachReferencesAsRis);
		public const string AttachmentTooLarge = nameof(AttachmentTooLarge);
		public const string BroadcastReloadReferenceCover = nameof(BroadcastReloadReferenceCover);
		public const string BroadcastSettingChange = nameof(BroadcastSettingChange);
		public const string BibliographyGroupingSetId = nameof(BibliographyGroupingSetId);
		public const string BuildType = nameof(BuildType);
		public const string CancelJob = nameof(CancelJob);
		public const string CampusContractId = nameof(CampusContractId);
		public const string CampusContractKey = nameof(CampusContractKey);
		public const string ClientType = nameof(ClientType);
		public const string ClientVersion = nameof(ClientVersion);
		public const string ChangeLanguage = nameof(ChangeLanguage);
		public const string ChatMessage = nameof(ChatMessage);
		public const string Cleanup = nameof(Cleanup);
		public const string CloudAlert = nameof(CloudAlert);
		public const string ColorSchemeIdentifier = nameof(ColorSchemeIdentifier);
		public const string Comment = nameof(Comment);
		public const string ContactId = nameof(ContactId);
		public const string ContactKey = nameof(ContactKey);
		public const string ContactMerged = nameof(ContactMerged);
		public const string ContentType = nameof(ContentType);
		public const string ContractRenewalId = nameof(ContractRenewalId);
		/// <summary>
		/// This literal differs from the member name: the value is "NewContractId", without the
		/// ContractRenewal prefix, and the next member likewise drops it, giving "OldContractId".
		/// </summary>
		public const string ContractRenewalNewContractId = "NewContractId";
		public const string ContractRenewalOldContractId = "OldContractId";
		public const string ConvertToUtc = nameof(ConvertToUtc);
		public const string CopyOrMoveOptions = nameof(CopyOrMoveOptions);
		public const string CreateKeyType = nameof(CreateKeyType);
		public const string CreatePdfAnnotation = nameof(CreatePdfAnnotation);
		public const string DataCenter = nameof(DataCenter);
		public const string DeleteBlob = nameof(DeleteBlob);
		public const string DeleteBlobs = nameof(DeleteBlobs);
		/// <summary>
		/// This is set by a literal equal to the member name, so it yields the same string nameof
		/// would; unlike a nameof member, renaming it leaves the value "DeleteContainer" unchanged.
		/// </summary>
		public const string DeleteContainer = "DeleteContainer";
		public const string DeliveryId = nameof(DeliveryId);
		public const string DeliveryKey = nameof(DeliveryKey);
		public const string DesktopCloudChangesetDiffInfo = "DesktopCloudChangesetDiffInfo";
		public const string DestinationAttachmentId = nameof(DestinationAttachmentId);
		public const string DestinationAttachmentFileName = nameof(DestinationAttachmentFileName); 
		public const string Changeset = nameof(Changeset);
		public const string CitationStyleId = nameof(CitationStyleId);
		public const string CitaviWeb = nameof(CitaviWeb);
		public const string ClearCampusContractCache = nameof(ClearCampusContractCache);
		public const string CloudProjectConfiguration = nameof(CloudProjectConfiguration);
		public const string CopyOrMove = nameof(CopyOrMove);
		public const string Criteria = nameof(Criteria);
		public const string CloudSearchVersion = nameof(CloudSearchVersion);
		public const string ContentDisposition = nameof(ContentDisposition);
		public const string CopyProject = nameof(CopyProject);
		public const string CreateKeys = nameof(CreateKeys);
		public const string CreateProject = nameof(CreateProject);
		public const string CreateDuplicate = nameof(CreateDuplicate);
		public const string CleverbridgeProductKey = nameof(CleverbridgeProductKey);
		public const string CreateCoverFromPdfAttachement = nameof(CreateCoverFromPdfAttachement);
		public const string DestinationProjectKey = nameof(DestinationProjectKey);
		public const string DisableOtherAccountTabs = nameof(DisableOtherAccountTabs);
		public const string DisableOtherStartTabs = nameof(DisableOtherStartTabs);
		public const string DisableOtherShopTabs = nameof(DisableOtherShopTabs);
		public const string DeleteAccount = nameof(DeleteAccount);
		public const string DeleteEntities = nameof(DeleteEntities);
		public const string DeleteProject = nameof(DeleteProject);
		public const string DocumentPermissions = nameof(DocumentPermissions);
		public const string Email = nameof(Email);
		public const string EmailDomain = nameof(EmailDomain);
		public const string LinkedEmailAccountId = nameof(LinkedEmailAccountId);
		public const string EntityName = "EntityName";
		public const string EmailTemplateId = nameof(EmailTemplateId);
		public const string EmailTemplateType = nameof(EmailTemplateType);
		public const string EmailVerificationKey = nameof(EmailVerificationKey);
		public const string EmailTo = nameof(EmailTo);
		public const string EmailFrom = nameof(EmailFrom);
		/// <summary>
		/// Five EmailProjectInvitation keys share one prefix, and each value is its full member
		/// name, for example "EmailProjectInvitationProjectRole".
		/// </summary>
		public const string EmailProjectInvitationInviterEmail = nameof(EmailProjectInvitationInviterEmail);
		public const string EmailProjectInvitationInviter = nameof(EmailProjectInvitationInviter);
		public const string EmailProjectInvitationProjectName = nameof(EmailProjectInvitationProjectName);
		public const string EmailProjectInvitationProjectRole = nameof(EmailProjectInvitationProjectRole);
		public const string EmailProjectInvitationDescription = nameof(EmailProjectInvitationDescription);
		public const string EmailToCollection = nameof(EmailToCollection);
		public const string EndUserContactKey = nameof(EndUserContactKey);
		public const string EndUserContactName = nameof(EndUserContactName);
		public const string EndUserIsVerified = nameof(EndUserIsVerified);
		public const string EntityId = nameof(EntityId);
		public const string ErrorMessage = nameof(ErrorMessage);
		public const string ExcludeConnectionId = nameof(ExcludeConnectionId);
		public const string ExportOperationType = nameof(ExportOperationType);
		public const string Export = nameof(Export);
		public const string ExportCommon = nameof(ExportCommon);
		public const string ExtractFullText = nameof(ExtractFullText);
		public const string ExportType = nameof(ExportType);
		public const string ExportAllAttachments = nameof(ExportAllAttachments);
		public const string ExportIncludeAttachments = nameof(ExportIncludeAttachments);
		public const string FileFormat = "FileFormat";
		public const string FileName = nameof(FileName);
		public const string FileNames = nameof(FileNames);
		public const string FullTextExtractInfos = nameof(FullTextExtractInfos);
		/// <summary>
		/// The word order is reversed relative to the member name: FullTextDownload holds
		/// "DownloadFullText" and FullTextUpload holds "UploadFullText". Lowercased, these equal
		/// WebJobQueue_DownloadFullText and WebJobQueue_UploadFullText.
		/// </summary>
		public const string FullTextDownload = "DownloadFullText";
		public const string FullTextUpload = "UploadFullText";
		public const string HasExceededCloudSpace = nameof(HasExceededCloudSpace);
		public const string ImportReferences = nameof(ImportReferences);
		public const string ImportGroupId = nameof(ImportGroupId);
		public const string ImportGroupType = nameof(ImportGroupType);
		/// <summary>
		/// ZoteroUserId and ZoteroApiKey hold their own names, while this class has no
		/// ZoteroApiImport key, only the lowercase queue name "zoteroapiimport".
		/// </summary>
		public const string ZoteroUserId = nameof(ZoteroUserId);
		public const string ZoteroApiKey = nameof(ZoteroApiKey);
		public const string DownloadAttachments = nameof(DownloadAttachments);
		public const string DownloadAnnotations = nameof(DownloadAnnotations);
		public const string IncludeAnnotations = nameof(IncludeAnnotations);
		public const string IncludeMetadata = nameof(IncludeMetadata);
		public const string IsDemoProject = nameof(IsDemoProject);
		public const string IsProjectSaveEnabled = nameof(IsProjectSaveEnabled);
		public const string Id = nameof(Id);
		public const string Ids = nameof(Ids);
		public const string Isbn = nameof(Isbn);
		public const string IndexUpdateType = nameof(IndexUpdateType);
		public const string JobId = "JobId";
		public const string KeepSubscriptionAlive = "KeepSubscriptionAlive";
		public const string Key = nameof(Key);
		public const string KeyType = nameof(KeyType);
		public const string KnowledgeItemId = nameof(KnowledgeItemId);
		public const string KnownTaskName = nameof(KnownTaskName);
		public const string Label = "Label";
		/// <summary>
		/// LanguageCode holds "Language", not "LanguageCode", so its value is shorter than the
		/// member name.
		/// </summary>
		public const string LanguageCode = "Language";
		public const string LayoutHelper = nameof(LayoutHelper);
		public const string LinkedEmailAccountConfirmed = nameof(LinkedEmailAccountConfirmed);
		public const string LicenseFileId = nameof(LicenseFileId);
		public const string LicenseId = nameof(LicenseId);
		public const string LicenseKey = nameof(LicenseKey);
		public const string LicenseVerified = nameof(LicenseVerified);
		public const string LicenseOrdered = nameof(LicenseOrdered);
		public const string LocationId = nameof(LocationId);
		public const string LogicalName = nameof(LogicalName);
		public const string Logout = nameof(Logout);
		public const string LogoutUser = nameof(LogoutUser);
		public const string MailType = nameof(MailType);
		public const string Message = nameof(Message); 
		public const string NewValue = nameof(NewValue);
		public const string NoteTitle = nameof(NoteTitle);
		public const string NoteText = nameof(NoteText);
		public const string OcrImageUrl = nameof(OcrImageUrl);
		public const string OcrLanguage = "OrcLanguage";
		public const string OldValue = nameof(OldValue);
		public const string Organization = "Organization";
		public const string PageClass = nameof(PageClass);
		/// <summary>
		/// PdfAnnotation is set by a literal that keeps the Pdf prefix, and its lowercase form
		/// "pdfannotation" equals WebJobQueue_PdfAnnotation.
		/// </summary>
		public const string PdfAnnotation = "PdfAnnotation";
		public const string PdfAnnotationOperationType = nameof(PdfAnnotationOperationType);
		/// <summary>
		/// From here, each Pdf-prefixed member set by a literal drops the prefix, so PdfHighlight
		/// holds "Highlight" and PdfTaskItem holds "TaskItem"; PdfPassword keeps the prefix because
		/// it uses nameof.
		/// </summary>
		public const string PdfHighlight = "Highlight";
		public const string PdfQuickReference = "QuickReference";
		public const string PdfSourceAnnotLinkKnowledgeItemIds = "SourceAnnotLinkKnowledgeItemIds";
		public const string PdfAbstract = "Abstract";
		public const string PdfKnowledgeItemFile = "KnowledgeItemFile";
		public const string PdfTableOfContents = "TableOfContents";
		public const string PdfDirectQuotation = "DirectQuotation";
		public const string PdfIndirectQuotation = "IndirectQuotation";
		public const string PdfSummary = "Summary";
		/// <summary>
		/// PdfComment holds "Comment", the same string as the Comment member, so the two constants
		/// compare equal and cannot be told apart by value.
		/// </summary>
		public const string PdfComment = "Comment";
		public const string PdfPassword = nameof(PdfPassword);
		public const string PdfTaskItem = "TaskItem";
		public const string PhysicalName = nameof(PhysicalName);
		/// <summary>
		/// This is a suffix rather than a key and is the only value here that starts with a hyphen:
		/// appending it to a queue name such as "deleteblob" gives "deleteblob-poison".
		/// </summary>
		public const string PoisonQueueSuffix = "-poison";
		public const string PopReceipt = nameof(PopReceipt);
		public const string PricingKey = nameof(PricingKey);
		public const string Priority = nameof(Priority);
		public const string ProcessCompleted = nameof(ProcessCompleted);
		public const string ProcessRecycleBinItems = nameof(ProcessRecycleBinItems);
		public const string ProductId = nameof(ProductId);
		public const string ProductKey = "ProductKey";
		public const string ProgressStatus = nameof(ProgressStatus);
		public const string ProgressText = nameof(ProgressText);
		public const string ProjectAccessTokens = nameof(ProjectAccessTokens);
		public const string ProjectDeleted = nameof(ProjectDeleted);
		public const string ProjectData = nameof(ProjectData);
		public const string ProjectName = nameof(ProjectName);
		public const string ProjectDownload = nameof(ProjectDownload);
		public const string ProjectProperties = nameof(ProjectProperties);
		public const string ProjectColor = nameof(ProjectColor);
		public const string ProjectUpload = nameof(ProjectUpload);
		public const string ProjectKey = nameof(ProjectKey);
		public const string ProjectUrl = nameof(ProjectUrl);
		public const string ProjectUsers = nameof(ProjectUsers);
		public const string ProgressPercentage = nameof(ProgressPercentage);
		public const string ProjectRoleKey = nameof(ProjectRoleKey);
		public const string ProjectRoleType = nameof(ProjectRoleType);
		public const string ProjectRoleChanged = nameof(ProjectRoleChanged);
		public const string ProjectEntryChanged = nameof(ProjectEntryChanged);
		public const string ProjectInvitationConfirmed = nameof(ProjectInvitationConfirmed);
		public const string ProjectMemberInvited = nameof(ProjectMemberInvited);
		public const string ProjectMemberAdded = nameof(ProjectMemberAdded);
		public const string ProjectMemberRemoved = nameof(ProjectMemberRemoved);
		/// <summary>
		/// ProjectDescription holds the bare word "Description", so its value carries no Project
		/// prefix, unlike the nameof-based Project members around it.
		/// </summary>
		public const string ProjectDescription = "Description";
		public const string OnlineUsersChanged = nameof(OnlineUsersChanged);
		public const string Quads = nameof(Quads);
		public const string QueryString = nameof(QueryString);
		public const string ReceivedChatMessage = nameof(ReceivedChatMessage);
		/// <summary>
		/// The RecycleBin members are literals that match their names. RestoreRecycleBinItems
		/// lowercases to WebJobQueue_RestoreRecycleBinItems, and ProcessRecycleBinItems above
		/// lowercases to its queue name "processrecyclebinitems" in the same way.
		/// </summary>
		public const string RecycleBinVersion = "RecycleBinVersion";
		public const string RecycleBinInfoIds = "RecycleBinInfoIds";
		public const string RecycleBinRestoreResultState = "RecycleBinRestoreResultState";
		public const string RecycleBinWebJobItems = "RecycleBinWebJobItems";
		public const string RestoreRecycleBinItems = "RestoreRecycleBinItems";
		public const string ReferenceAttachment = nameof(ReferenceAttachment);
		public const string ReferencesCount = nameof(ReferencesCount);
		public const string ReferenceCover = nameof(ReferenceCover);
		public const string RenameAttachment = nameof(RenameAttachment);
		public const string ReferenceId = "ReferenceId";
		public const string ReferenceIdentifiers = nameof(ReferenceIdentifiers);
		public const string ReferenceJson = "ReferenceJson";
		public const string RemoveFromCrmUserCache = nameof(RemoveFromCrmUserCache);
		public const string RenewToken = nameof(RenewToken);
		public const string Result = nameof(Result);
		public const string RemoveKeywords = nameof(RemoveKeywords);
		public const string RemoveLocations = nameof(RemoveLocations);
		public const string ParseAuthorNames = nameof(ParseAuthorNames);
		public const string RetryCount = nameof(RetryCount);
		public const string RunOnWebApp = nameof(RunOnWebApp);
		public const string SaveLargeChangeset = nameof(SaveLargeChangeset);
		public const string SaveResult = nameof(SaveResult);
		public const string SaveFormat = nameof(SaveFormat);
		public const string SearchReplace = nameof(SearchReplace);
		public const string SendCrmEmail = "SendCrmEmail";
		public const string SendEmail = nameof(SendEmail);
		public const string SendFormattedReferencesByEMail = nameof(SendFormattedReferencesByEMail);
		public const string SetCrmAvailability = nameof(SetCrmAvailability);
		public const string SetCleverbridgeAvailability = nameof(SetCleverbridgeAvailability);
		public const string ShortTitle = nameof(ShortTitle);
		public const string SubscriptionKey = nameof(SubscriptionKey);
		public const string SubscriptionItemKey = nameof(SubscriptionItemKey);
		/// <summary>
		/// SubscriptionItemQuantity holds just "Quantity", and the next member holds
		/// "GetCustomerPricePreviewOnly"; both lack the Subscription prefix that the surrounding
		/// nameof members keep.
		/// </summary>
		public const string SubscriptionItemQuantity = "Quantity";
		public const string SubscriptionGetCustomerPricePreviewOnly = "GetCustomerPricePreviewOnly";
		public const string SubscriptionChanged = nameof(SubscriptionChanged);
		/// <summary>
		/// These three connection id keys each hold their full name, so "ConnectionId",
		/// "SaveChangesConnectionId" and "SignalRConnectionId" are three distinct strings.
		/// </summary>
		public const string ConnectionId = nameof(ConnectionId);
		public const string SaveChangesConnectionId = nameof(SaveChangesConnectionId);
		public const string SignalRConnectionId = nameof(SignalRConnectionId);
		public const string SingleSend = nameof(SingleSend);
		public const string SkipCrmFunction = nameof(SkipCrmFunction);
		public const string StorageAccount = nameof(StorageAccount);
		public const string SourceBlobUri = "SourceBlobUri";  
		public const string TargetId = nameof(TargetId);
		public const string TaskStatus = nameof(TaskStatus);
		public const string TemporaryContainerAccess = nameof(TemporaryContainerAccess);
		public const string TemporaryKey = nameof(TemporaryKey);
		public const string TimeZoneId = nameof(TimeZoneId);
		public const string ToggleProjectSaveEnabledDisabled = nameof(ToggleProjectSaveEnabledDisabled);
		public const string TransformerId = nameof(TransformerId);
		public const string TriggerFulltextExtraction = nameof(TriggerFulltextExtraction);
		public const string Type = nameof(Type);
		public const string Upload = nameof(Upload);
		public const string UploadOperationType = nameof(UploadOperationType);
		public const string UpdateLocalRepository = nameof(UpdateLocalRepository);
		public const string UpdateProjectUsers = nameof(UpdateProjectUsers);
		public const string Url = nameof(Url);
		public const string UserId = nameof(UserId);
		/// <summary>
		/// UserImage holds "CurrentUserImage", a longer string than the member name.
		/// </summary>
		public const string UserImage = "CurrentUserImage";
		public const string UserName = nameof(UserName);
		public const string UserSettingsAccess = nameof(UserSettingsAccess);
		/// <summary>
		/// UpdateIndex2 keeps the digit in its value, "UpdateIndex2", and WebJobQueue_UpdateIndex2
		/// lowercases it to "updateindex2".
		/// </summary>
		public const string UpdateIndex2 = nameof(UpdateIndex2);
		public const string UpdateCitaviSpace = nameof(UpdateCitaviSpace);
		public const string Value = nameof(Value);
		/// <summary>
		/// Unlike its neighbours, this key is a lowercase literal identical to
		/// WebJobQueue_UpdateLocationAndFulltextIndex, so both constants hold
		/// "updatelocationandfulltextindex" and compare equal.
		/// </summary>
		public const string UpdateLocationAndFulltextIndex = "updatelocationandfulltextindex";
		/// <summary>
		/// Queue names contain only lowercase letters and digits, with no separators. Where a key
		/// with the same words exists, the queue name is that key's value lowercased; for example,
		/// SaveLargeChangeset gives "savelargechangeset" and Cleanup gives "cleanup".
		/// </summary>
		public const string WebJobQueue_Cleanup = "cleanup";
		public const string WebJobQueue_CreateProject = "createproject";
		public const string WebJobQueue_CreateKeys = "createkeys";
		public const string WebJobQueue_CopyProject = "copyproject";
		public const string WebJobQueue_CopyOrMove = "copyormove";
		public const string WebJobQueue_DeleteAccount = "deleteaccount";
		public const string WebJobQueue_DeleteProject = "deleteproject";
		public const string WebJobQueue_DeleteBlobs = "deleteblobs";
		public const string WebJobQueue_DeleteBlob = "deleteblob";
		public const string WebJobQueue_DownloadFullText = "downloadfulltext";
		public const string WebJobQueue_Export = "export";
		public const string WebJobQueue_ExportCommon = "exportcommon";
		public const string WebJobQueue_ExtractFullText = "extractfulltext";
		public const string WebJobQueue_ImportReferences = "importreferences";
		public const string WebJobQueue_ZoteroApiImport = "zoteroapiimport";
		public const string WebJobQueue_PdfAnnotation = "pdfannotation";
		public const string WebJobQueue_ProcessRecycleBinItems = "processrecyclebinitems";
		public const string WebJobQueue_ProjectDownload = "projectdownload";
		/// <summary>
		/// ProjectUploadCleanup and ProjectUploadCreateThumbnails have no matching key in this
		/// class; their names extend "projectupload", the queue name that matches the ProjectUpload
		/// key.
		/// </summary>
		public const string WebJobQueue_ProjectUploadCleanup = "projectuploadcleanup";
		public const string WebJobQueue_ProjectUploadCreateThumbnails = "projectuploadcreatethumbnails";
		public const string WebJobQueue_ProjectUpload = "projectupload";
		public const string WebJobQueue_RestoreRecycleBinItems = "restorerecyclebinitems";
		public const string WebJobQueue_SendCrmEmail = "sendcrmemail";
		public const string WebJobQueue_SendEmail = "sendemail";
		/// <summary>
		/// The key SendFormattedReferencesByEMail has a capital M that lowercasing folds away,
		/// giving "sendformattedreferencesbyemail".
		/// </summary>
		public const string WebJobQueue_SendFormattedReferencesByEMail = "sendformattedreferencesbyemail";
		public const string WebJobQueue_Upload = "upload";
		public const string WebJobQueue_UploadFullText = "uploadfulltext";
		public const string WebJobQueue_SaveLargeChangeset = "savelargechangeset";
		public const string WebJobQueue_UpdateIndex2 = "updateindex2";
		public const string WebJobQueue_UpdateLocationAndFulltextIndex = "updatelocationandfulltextindex";
	}
}
