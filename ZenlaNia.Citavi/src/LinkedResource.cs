/*
 * Models one link from a project entity (its parent) to a local file, an attachment, a remote
 * address or plain text, and carries that link through its life cycle. A constructor parses the
 * input into a LinkedResourceType. Once a parent is assigned, AttachAsync chooses an action from
 * that type and the project type, often by starting a background task whose outcome comes back
 * through the SetAttaching… and SetCaching… methods. Resolve turns the stored strings into an
 * absolute Uri, preferring a local cache copy, and display, equality and file operations build on
 * it. LinkedResourceStatus and CachingStatus are shared state, and _detachLock keeps detaching and
 * the completion callbacks from interleaving.
 */
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Breeze.ContextProvider;
using HeyRed.Mime;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BlockBlob = Azure.Storage.Blobs.Specialized.BlockBlobClient;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Serialized through the DataContract-prefixed properties at the end of the class, whose
    /// attribute flags choose the contexts each value is written in. Among the public properties,
    /// only CacheFilePath carries a data-member attribute of its own.
    /// </summary>
    [DataContract]
    public class LinkedResource : IEquatable<LinkedResource>, IComparable<LinkedResource>
    {
        #region Fields

        /// <summary>
        /// Set after every fetch attempt, including a failed one in the synchronous
        /// FetchAttributes, so later calls skip fetching until forceRefetch is passed. ToString
        /// also reads it to decide whether a remote attachment can still be shown while offline.
        /// </summary>
        bool _attributesFetched;
        /// <summary>
        /// Backing store for ErrorMessage. The getter substitutes a generic unknown-error text when
        /// this is empty while the Error flag is set.
        /// </summary>
        string _errorMessage;
        /// <summary>
        /// Memo for the resolved full address, filled by GetFullUriString on first use. It is
        /// cleared after attaching, completion and cloning reads so that the next read recomputes
        /// it. For a resource without a parent it is returned before UriString and OriginalString.
        /// </summary>
        string _fullUriString;
        /// <summary>
        /// Created on the first read of Metadata. It is set back to null to drop all metadata when
        /// the link is detached or turned into text.
        /// </summary>
        IDictionary<string, string> _metadata;
        /// <summary>
        /// Assigned once: by the ParentInternal setter with its side effects, or directly by the
        /// constructor taking a parent and by Clone, which skip those side effects.
        /// </summary>
        IHasLinkedResourceInternal _parentInternal;
        /// <summary>
        /// Stays null until Properties is first read. SetPropertiesForFileUri and
        /// SetPropertiesForBlobAsync test the field itself, so an instance whose properties were
        /// never touched writes nothing.
        /// </summary>
        LinkedResourceProperties _properties;
        #endregion
        #region Properties
        /// <summary>
        /// Cleared by SetAttachingFailed for an oversized upload and for any resource owned by a
        /// Reference. PerformRetry does nothing while it is false, and Clone carries it over only
        /// with the Clone option.
        /// </summary>
        public bool IsRetryPossible { get; internal set; } = true;
        internal double MaxUploadAttachmentSize { get; set; } = 1024;
        public bool OptimizePdfBeforeUpload { get; set; } = true;
        #endregion

        /// <summary>
        /// Taken by DetachAsync, SetAttachingCompleted, SetCachingCompleted and SetCachingFailed. A
        /// detach and a completion report therefore cannot change type, status, addresses and cache
        /// path at the same time. SetAttachingFailed does not take it.
        /// </summary>
        private object _detachLock = new object();

        #region Constructors

        /// <summary>
        /// Leaves every member at its default; Clone and the other constructors fill in the state
        /// themselves.
        /// </summary>
        private LinkedResource()
        {
        }

        /// <summary>
        /// Rebuilds an instance from stored values without calling Parse, so the given type is kept
        /// as is. InitializeStatus then derives the starting status from that type.
        /// </summary>
        [JsonConstructor]
        internal LinkedResource(LinkedResourceType linkedResourceType, string originalString, string uriString, string errorMessage) : this()
        {
            LinkedResourceType = linkedResourceType;
            OriginalString = originalString;
            UriString = uriString;
            ErrorMessage = errorMessage;
            // Must run after the type is set, because the starting status and caching status come
            // from a switch on LinkedResourceType.
            InitializeStatus();
        }

        /// <summary>
        /// A resource of a known type: the original path and the address it has in the project
        /// (for an attachment, its file name in the attachment folder).
        /// </summary>
        internal LinkedResource(LinkedResourceType linkedResourceType, string originalString, string uriString) : this(linkedResourceType, originalString, uriString, null)
        {
        }

        /// <summary>
        /// Parses the path as a plain link: nothing is copied or moved when it is later attached.
        /// </summary>
        public LinkedResource(string sourcePath) : this(sourcePath, AttachmentAction.None, AttachmentNaming.Auto)
        {
        }

        /// <summary>
        /// The parent goes straight into the field and skips the ParentInternal setter. As a
        /// result, a non-electronic Location is not turned into text and no cached copy is looked
        /// up. A parent that does not implement the internal interface makes the cast throw.
        /// </summary>
        public LinkedResource(string sourcePath, IHasLinkedResource parent) : this(sourcePath, AttachmentAction.None, AttachmentNaming.Auto)
        {
            _parentInternal = (IHasLinkedResourceInternal)parent;
        }

        public LinkedResource(string sourcePath, AttachmentAction attachmentAction, AttachmentNaming attachmentNaming = AttachmentNaming.Auto) : this()
        {
            // The address is cleaned before parsing, so the type decision sees the normalized
            // text.
            OriginalString = LocationPropertyDescriptor.Address.Clean(sourcePath);
            AttachmentAction = attachmentAction;
            AttachmentNaming = attachmentNaming;
            // Parse resets action and naming to None and Auto for every outcome except a readable
            // absolute file path, so Copy or Move survives only for local files.
            Parse();
            InitializeStatus();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read by AttachAsync for an absolute file in a local project. None keeps the link; Copy
        /// and Move import the file through a CopyOrMoveFileAttachmentTask.
        /// </summary>
        internal AttachmentAction AttachmentAction { get; private set; }

        /// <summary>
        /// Taken from the project addresses by SetAttachingCompleted when a local import finishes.
        /// </summary>
        internal bool AttachmentFolderWasInFallbackMode { get; private set; }

        internal AttachmentNaming AttachmentNaming { get; private set; }

        /// <summary>
        /// Path of the local copy of a remote attachment or remote address. It is filled by
        /// SetCachingCompleted or by finding a file named after the owning entity. While
        /// CachingStatus is Available, Resolve returns this path in preference to the remote
        /// address.
        /// </summary>
        [CitaviDataMember(Breeze = false, DesktopCloud = false, OnlineSearch = false, WordAddIn = false)]
        public string CacheFilePath { get; private set; }

        /// <summary>
        /// Where the local copy of a remote address is kept: the owning entity's id with the
        /// extension of the address (".html" for a page without one), in the folder the project
        /// keeps that kind of entity's files in.
        /// </summary>
        internal string AbsoluteFilePathInternal
        {
            // For an entity with id 42 and an address whose path ends in report.pdf, the result is
            // 42.pdf in that folder. If the path has no extension, or the string does not parse as
            // an absolute Uri, the result is 42.html. Returns null when there is no parent or
            // project.
            get
            {
                var entity = ParentInternal?.CitaviEntity;
                if (entity?.Project == null)
                    return null;

                // This is the same folder and the same id-based name that TryFindAndSetCachedFile
                // matches, so a file at this path is recognized there as the cache copy.
                var folder = entity.Project.Addresses.GetFolderPath(ParentInternal.CitaviFolder);
                // UriString is preferred over OriginalString. Only the path part counts, so a
                // query string does not affect the extension.
                var extension = Uri.TryCreate(UriString ?? OriginalString, UriKind.Absolute, out var uri) ? Path.GetExtension(uri.AbsolutePath) : null;

                return Path.Combine(folder, entity.Id + (string.IsNullOrEmpty(extension) ? ".html" : extension));
            }
        }

        /// <summary>
        /// Waiting means no local copy is known, Running means a caching task is active, and
        /// Available means CacheFilePath points at the copy. RefreshCachingStatus moves between
        /// these by checking the disk.
        /// </summary>
        public CachingStatus CachingStatus { get; internal set; }

        public string ErrorMessage
        {
            get => string.IsNullOrEmpty(_errorMessage) && LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error) ? Strings.LinkedResource_Error_Unknown : _errorMessage;
            private set => _errorMessage = value;
        }

        /// <summary>
        /// Set by SetAttachingFailed. A MaxAttachmentSizeExceededException stored here also
        /// disables retries.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// The plain path kept when a sync-folder path is stored in its environment-variable form.
        /// ResolveAbsoluteFileUri falls back to it when expanding the stored form gives an empty
        /// string.
        /// </summary>
        public string FallbackUriString { get; private set; }

        /// <summary>
        /// When true, AttachAsync does not adopt a file that already lies inside the attachments
        /// folder, and copies or moves it as requested instead. Clone sets it so that a copied
        /// reference gets its own file.
        /// </summary>
        internal bool ForceCopy { get; set; }

        /// <summary>
        /// Reading computes and memoizes through GetFullUriString; writing only replaces the memo.
        /// </summary>
        private string FullUriString
        {
            get => GetFullUriString();
            set => _fullUriString = value;
        }

        /// <summary>
        /// Set by Clone on a copy of a remote attachment that carries the source's full resolved
        /// address.
        /// </summary>
        internal bool IsCloudCopy { get; private set; }

        internal bool IsCloudRestore { get; set; }

        /// <summary>
        /// In a cloud project, marks an absolute file link that AttachAsync keeps on local disk
        /// instead of uploading it.
        /// </summary>
        public bool IsLocalCloudProjectFileLink { get; set; }

        public int LastProgress { get; internal set; }

        public LinkedResourceType LinkedResourceType { get; internal set; }

        public LinkedResourceStatus LinkedResourceStatus { get; internal set; }

        /// <summary>
        /// Created on first access, so reading never returns null. The FetchAttributes methods
        /// clear and refill it, and the SetMetadata methods write it back.
        /// </summary>
        public IDictionary<string, string> Metadata => LazyInitializer.EnsureInitialized(ref _metadata, () => new Dictionary<string, string>());

        /// <summary>
        /// The text the resource was created from. It is kept for text links and is the fallback in
        /// equality, hashing and resolution without a project.
        /// </summary>
        public string OriginalString { get; private set; }

        /// <summary>
        /// Can be set exactly once to a non-null parent; a second assignment throws, even with the
        /// same parent.
        /// </summary>
        internal IHasLinkedResourceInternal ParentInternal
        {
            get => _parentInternal;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(ParentInternal));
                }

                if (_parentInternal != null)
                {
                    throw new InvalidOperationException($"Cannot change the parent of a {nameof(LinkedResource)}.");
                }

                _parentInternal = value;

                // A Location that is not an electronic address cannot hold a link, so the resource
                // is reduced to its text.
                if (_parentInternal is Location && ((Location)_parentInternal).LocationType != LocationType.ElectronicAddress)
                {
                    ConvertToText();
                }

                // Remote types look for an existing cache copy as soon as a project is known,
                // because RefreshCachingStatus does nothing without one.
                switch (LinkedResourceType)
                {
                    case LinkedResourceType.AttachmentRemote:
                    case LinkedResourceType.RemoteUri:
                        RefreshCachingStatus();
                        break;
                }
            }
        }

        public IHasLinkedResource Parent => ParentInternal;

        public LinkedResourceProperties Properties
        {
            // The parameterless EnsureInitialized overload creates the instance with the type's
            // default constructor on first read. After null is assigned, the next read creates a
            // fresh empty instance.
            get => LazyInitializer.EnsureInitialized(ref _properties);
            set => _properties = value;
        }

        /// <summary>
        /// Finds the Reference that owns the link: the parent itself, or the reference of a
        /// knowledge item or location parent. Returns null for any other parent or for none.
        /// </summary>
        public Reference ParentReference
        {
            get
            {
                var hasLinkedResource = Parent;
                switch (hasLinkedResource)
                {
                    case KnowledgeItem knowledgeItem:
                        return knowledgeItem.Reference;
                    case Reference reference:
                        return reference;
                    case Location location:
                        return location.Reference;
                    default:
                        return null;
                }
            }
        }

        public SyncFolderType SyncFolderType { get; private set; }

        /// <summary>
        /// Its meaning depends on the type. It is the part combined with the parent's folder for
        /// attachment files, the relative text for relative links, and a local path for absolute
        /// links. For remote attachments it is the blob name in cloud projects and an absolute
        /// address otherwise.
        /// </summary>
        public string UriString { get; private set; }

        /// <summary>
        /// Writes the address without changing the status, clearing the memoized full address or
        /// notifying the parent.
        /// </summary>
        public void SetUriStringInternal(string value)
        {
            UriString = value;
        }

        /// <summary>
        /// Changes only the type; status and addresses are left as they are.
        /// </summary>
        public void SetLinkedResourceTypeInternal(LinkedResourceType value)
        {
            LinkedResourceType = value;
        }

        /// <summary>
        /// An alternate source path used when cloning with CopyFromTemporaryUriString; when it is
        /// set, the clone moves that file instead of copying it.
        /// </summary>
        internal string TemporaryUriString { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The <see cref="BackgroundTask"/> that attaches the <see cref="LinkedResource"/> based on the <see cref="LinkedResourceType"/> and <see cref="ProjectType"/> of the parent.
        /// </summary>
        internal void AttachAsync(bool isRetry = false)
        {
            // Despite its name, this runs synchronously and only starts background tasks. For
            // project types other than the two desktop kinds and the cloud kind, it only clears
            // the memo.
            if (ParentInternal == null)
            {
                throw new ArgumentNullException(paramName: nameof(ParentInternal));
            }
            // Without isRetry, a resource that is already attached, failed or attaching is left
            // alone, so repeated calls start at most one task. PerformRetry passes true after
            // clearing the Error flag to get past this check.
            if (!isRetry && (
                LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) ||
                LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error) ||
                LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attaching)))
            {
                return;
            }

            switch (ParentInternal.CitaviEntity.Project.ProjectType)
            {
                // DESKTOP - SQLite
                // DESKTOP - SQL Server
                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopSqlServer:
                    switch (LinkedResourceType)
                    {
                        // A local file in a local project is adopted if it already sits in the
                        // attachments folder; otherwise it is kept, copied or moved according to
                        // AttachmentAction.
                        case LinkedResourceType.AbsoluteFileUri:
                            FileInfo fileInfo;
                            try
                            {
                                // FileInfo throws for malformed paths. The catch below logs that,
                                // and the code falls through to the action handling with the link
                                // kept as it is.
                                fileInfo = new FileInfo(UriString);
                                // The file is adopted in place when its immediate folder is
                                // neither RecycleBin nor Covers, it lies below the attachments
                                // folder, and ForceCopy is off. For example, a file placed
                                // directly in the attachments folder becomes an AttachmentFile
                                // without any copy.
                                if (!fileInfo.Directory.Name.Equals("RecycleBin") &&
                                    !fileInfo.Directory.Name.Equals("Covers") &&
                                    fileInfo.IsBelowFolder(ParentInternal.CitaviEntity.Project.Addresses.AttachmentsFolderPath) &&
                                    !ForceCopy)
                                {
                                    AttachmentAction = AttachmentAction.None;
                                    LinkedResourceType = LinkedResourceType.AttachmentFile;
                                    // An adopted attachment keeps only its project-relative
                                    // address, and the original path is dropped.
                                    OriginalString = null;
                                    UriString = ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(fileInfo.FullName).ToString();
                                    LinkedResourceStatus = LinkedResourceStatus.Attached;
                                    ParentInternal.NotifyChange(true,
                                        true);
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                Telemetry.TrackException(ex, SeverityLevel.Information, ExceptionFlow.Triage, ("Invalid Uri", UriString));
                                // if the url is invalid we just want the link to be display but not be opened
                            }

                            switch (AttachmentAction)
                            {
                                // Keep as is
                                case AttachmentAction.None:
                                    // Converting to a relative link only succeeds on the drive of
                                    // the attachments folder; on any other drive the link stays
                                    // absolute.
                                    if (ParentInternal.CitaviEntity.Project.Engine.Settings.General.UseRelativePaths)
                                    {
                                        Convert(UriKind.Relative);
                                    }

                                    // A path inside a sync folder is stored in its
                                    // environment-variable form, with the plain path kept as a
                                    // fallback. ResolveAbsoluteFileUri reverses this when
                                    // resolving.
                                    if (Path2.IsSyncFolder(UriString, out var syncFolderType))
                                    {
                                        SyncFolderType = syncFolderType;
                                        FallbackUriString = UriString;
                                        UriString = Environment.CollapseEnvironmentVariables(UriString);
                                    }
                                    LinkedResourceStatus = LinkedResourceStatus.Attached;
                                    break;
                                // Import by copying or moving
                                case AttachmentAction.Copy:
                                case AttachmentAction.Move:
                                    // Attaching is set before the task starts, so GetAttachingTask
                                    // can find the task and a second AttachAsync returns early.
                                    // SetAttachingCompleted later turns the result into an
                                    // AttachmentFile.
                                    LinkedResourceStatus = LinkedResourceStatus.Attaching;
                                    new CopyOrMoveFileAttachmentTask(this).Start();
                                    ParentInternal.NotifyChange(true, true);
                                    break;
                            }

                            break;
                        // The stored original text is resolved against the attachments address
                        // into an absolute file link. The recursive call then handles it as an
                        // AbsoluteFileUri.
                        case LinkedResourceType.RelativeFileUri:
                            UriString = OriginalString;
                            Convert(UriKind.Absolute, false);
                            AttachAsync();
                            break;
                        // A remote attachment in a local project is handed to a
                        // DownloadRemoteAttachmentTask. The Attaching status lets GetAttachingTask
                        // find that task.
                        case LinkedResourceType.AttachmentRemote:
                            LinkedResourceStatus = LinkedResourceStatus.Attaching;
                            Telemetry.TrackTrace("LinkedResource.AttachAsync:DownloadRemoteAttachmentTask(this).Start");
                            new DownloadRemoteAttachmentTask(this, null).Start();
                            ParentInternal.NotifyChange(false, true);
                            break;
                    }

                    break;

                // DESKTOP - CLOUD
                case ProjectType.DesktopCloud:
                    switch (LinkedResourceType)
                    {
                        case LinkedResourceType.AbsoluteFileUri:

                            // A link marked as a local cloud project file link stays on disk, with
                            // the same sync-folder handling as in local projects.
                            if (IsLocalCloudProjectFileLink)
                            {
                                if (Path2.IsSyncFolder(UriString, out var syncFolderType))
                                {
                                    SyncFolderType = syncFolderType;
                                    FallbackUriString = UriString;
                                    UriString = Environment.CollapseEnvironmentVariables(UriString);
                                }
                                LinkedResourceStatus = LinkedResourceStatus.Attached;
                            }
                            else
                            {
                                // LOCAL FILE
                                OriginalString = UriString;
                                // The local path moves to OriginalString, and the type becomes
                                // AttachmentRemote before the upload starts. UriString keeps the
                                // local path until SetAttachingCompleted stores the address
                                // reported on completion.
                                LinkedResourceType = LinkedResourceType.AttachmentRemote;
                                LinkedResourceStatus = LinkedResourceStatus.Attaching;
                                new UploadFileAttachmentTask(this).Start();
                            }

                            break;

                        case LinkedResourceType.RelativeFileUri:
                            UriString = OriginalString;
                            Convert(UriKind.Absolute, false);
                            AttachAsync();
                            break;

                        // Because of the guard at the top, status Attaching can only be seen here
                        // when isRetry is true; in that case a CopyCloudAttachmentBackgroundTask
                        // starts from UriString. Otherwise the resource waits for the server
                        // transaction that a later SetAttachingCompleted call finishes.
                        case LinkedResourceType.AttachmentRemote:
                            // The LinkedResource was added to an existing Reference e.g. collaboration
                            if (LinkedResourceStatus == LinkedResourceStatus.Attaching)
                            {
                                new CopyCloudAttachmentBackgroundTask(UriString, this).Start();
                            }
                            else
                            {
                                LinkedResourceStatus = LinkedResourceStatus.WaitingForServerTransaction;
                            }

                            break;
                        default:
                            // Do nothing. Attaching isn't supported for other types.
                            break;
                    }

                    break;
            }

            // Type or address may have changed above, so the memoized full address is discarded
            // and recomputed on the next read.
            _fullUriString = null;
        }

        /// <summary>
        /// Turns a file link into an attachment by copying or moving the file. Returns the Task of
        /// the attaching background task, or a completed Task when nothing was started. Existing
        /// attachments are left unchanged.
        /// </summary>
        public Task AttachLinkedFileAsync(bool move, AttachmentNaming attachmentNaming = AttachmentNaming.Auto)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AttachmentRemote:
                    // No op
                    break;
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    AttachmentAction = move ? AttachmentAction.Move : AttachmentAction.Copy;
                    AttachmentNaming = attachmentNaming;
                    // An absolute link whose parent is missing, or whose entity is not bound, has
                    // nothing to attach into yet. The chosen action stays stored for a later
                    // AttachAsync.
                    if (LinkedResourceType == LinkedResourceType.AbsoluteFileUri
                        && (ParentInternal == null || !ParentInternal.CitaviEntity.IsBound))
                    {
                        // No operation possible.
                        return Task.CompletedTask;
                    }
                    // Resetting the status lets AttachAsync pass its guard even for a link that is
                    // already attached.
                    LinkedResourceStatus = LinkedResourceStatus.Unknown;
                    AttachAsync();
                    // GetAttachingTask returns null when AttachAsync finished synchronously, for
                    // instance when a file already inside the attachments folder was adopted in
                    // place. In that case the completed Task is returned.
                    return GetAttachingTask()?.Task ?? Task.CompletedTask;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Waits for the whole caching run, and completes at once when StartCacheAsync starts
        /// nothing.
        /// </summary>
        public async Task CacheAsync(RemoteUriCacheInfo remoteUriCacheInfo = null)
        {
            var task = await StartCacheAsync(remoteUriCacheInfo);
            if (task != null)
            {
                await task.AwaitBackgroundTask();
            }
        }

        /// <summary>
        /// Starts or finds the task that stores a local copy of a remote attachment or remote
        /// address, and returns it. Returns null when there is nothing to do: a remote attachment
        /// while offline, a copy that is already Available, or any other type.
        /// </summary>
        public async Task<BackgroundTask> StartCacheAsync(RemoteUriCacheInfo remoteUriCacheInfo = null)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentRemote:
                    // Remote attachments are only fetched while the cloud connection state is
                    // Connected.
                    if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected)
                    {
                        return null;
                    }

                    // An attach in progress has to finish first, and the recursive call then
                    // reevaluates with the status it leaves behind. If there is no task to wait
                    // for, the code goes on with the current caching status.
                    if (LinkedResourceStatus == LinkedResourceStatus.Attaching && CachingStatus != CachingStatus.Available)
                    {
                        var attachingTask = GetAttachingTask();
                        if (attachingTask != null)
                        {
                            await attachingTask.AwaitBackgroundTask();
                            return await StartCacheAsync(remoteUriCacheInfo);
                        }
                    }

                    switch (CachingStatus)
                    {
                        case CachingStatus.Waiting:
                            // Waiting combined with the Error flag means a previous attempt
                            // failed. PerformRetry restarts it, and the running caching task, if
                            // there is one, is returned.
                            if (LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                            {
                                // Retry
                                PerformRetry();
                                return GetCachingTask();
                            }

                            // Unlike the RemoteUri branch, this branch notifies the parent of the
                            // new caching run.
                            var newCachingTask = new CacheRemoteAttachmentTask(this);
                            newCachingTask.Start();
                            ParentInternal.NotifyChange(false, true);
                            return newCachingTask;

                        case CachingStatus.Running:
                            // If the status is Running but no matching task exists, the code falls
                            // through to the null result.
                            var task = GetCachingTask();
                            if (task != null)
                            {
                                return task;
                            }
                            break;
                    }
                    break;

                case LinkedResourceType.RemoteUri:
                    switch (CachingStatus)
                    {
                        case CachingStatus.Waiting:
                            // The optional cache info is handed to the task before it starts.
                            var cacheRemoteUriAttachmentTask = new CacheRemoteUriAttachmentTask(this)
                            {
                                RemoteUriCacheInfo = remoteUriCacheInfo
                            };
                            cacheRemoteUriAttachmentTask.Start();
                            return cacheRemoteUriAttachmentTask;

                        case CachingStatus.Running:
                            var task = GetCachingTask();
                            if (task != null)
                            {
                                return task;
                            }
                            break;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Moves or copies a local file to a new path, or only relinks it, and updates type and
        /// address to match where the file ends up. Works only for local or server projects and for
        /// absolute links or attachment files; anything else throws NotSupportedException.
        /// </summary>
        public async Task ChangeFilePathAsync(Uri newUri, AttachmentAction attachmentAction = AttachmentAction.Move, CancellationToken cancellationToken = default)
        {
            if (ParentInternal?.CitaviEntity?.Project?.ProjectType
                is not ProjectType.DesktopSQLite
                and not ProjectType.DesktopSqlServer)
            {
                throw new NotSupportedException("Only local projects or server projects are supported");
            }

            if (LinkedResourceType
                is not LinkedResourceType.AbsoluteFileUri
                and not LinkedResourceType.AttachmentFile)
            {
                throw new NotSupportedException("Only AbsoluteFileUri and  AttachmentFile are supported");
            }

            // Both paths are normalized by FileInfo. An unchanged full path, compared ordinally,
            // makes the call a no-op.
            var sourceFile = new FileInfo(Resolve().GetLocalPathSafe());
            var destinationFile = new FileInfo(newUri.GetLocalPathSafe());
            if (sourceFile.FullName == destinationFile.FullName)
            {
                return; // nothing changed
            }

            // For Copy and Move, the source must exist and the destination must not, so nothing is
            // overwritten. With None, the file is left alone and only the stored address changes.
            if (attachmentAction != AttachmentAction.None)
            {
                if (!sourceFile.Exists)
                {
                    throw new FileNotFoundException(sourceFile.FullName);
                }

                if (destinationFile.Exists)
                {
                    throw new InvalidOperationException($"{destinationFile.FullName} already exists");
                }
            }

            switch (attachmentAction)
            {
                case AttachmentAction.Copy:
                    await sourceFile.CopyToAsync(destinationFile.FullName, cancellationToken: cancellationToken);
                    break;

                case AttachmentAction.Move:
                    await sourceFile.MoveToAsync(destinationFile.FullName, cancellationToken: cancellationToken);
                    break;
            }

            // The new type depends on where the file ends up: in or below the attachments folder
            // it becomes an AttachmentFile with a relative address, anywhere else an absolute
            // link. For example, moving an absolute link into a subfolder of the attachments
            // folder turns it into an attachment.
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                    if (Path2.IsBelowOrInSameFolder(new DirectoryInfo(destinationFile.DirectoryName), ParentInternal.CitaviEntity.Project.Addresses.AttachmentsFolderPath))
                    {
                        // UpdateUriString notifies the parent only when the stored string actually
                        // changes.
                        UpdateUriString(destinationFile.FullName, true);
                    }
                    else
                    {
                        LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                        UpdateUriString(destinationFile.FullName);
                    }
                    break;

                case LinkedResourceType.AbsoluteFileUri:
                    if (Path2.IsBelowOrInSameFolder(new DirectoryInfo(destinationFile.DirectoryName), ParentInternal.CitaviEntity.Project.Addresses.AttachmentsFolderPath))
                    {
                        LinkedResourceType = LinkedResourceType.AttachmentFile;
                        UpdateUriString(destinationFile.FullName, true);
                    }
                    else
                    {
                        UpdateUriString(destinationFile.FullName);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stores the remote attachment of a cloud project at the given path and converts the <see cref="LinkedResource"/> to a link to that local file.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the project is not a cloud project or the instance already is a file link.</exception>
        public async Task ConvertToCloudProjectFileLinkAsync(string path)
        {
            // Both precondition checks throw before the try block. Failures after that are logged
            // and swallowed, so the caller sees a completed task either way.
            if (this.ParentInternal?.CitaviEntity?.Project?.ProjectType != ProjectType.DesktopCloud)
            {
                throw new InvalidOperationException("No cloud project");
            }

            if (IsLocalCloudProjectFileLink)
            {
                throw new InvalidOperationException("Is already a file link");
            }

            try
            {
                // The task writes the attachment to the given path. Its FileName is the path
                // actually written, and that file is checked on disk before any state changes.
                var storeAttachmentTask = new StoreRemoteAttachmentTask(this, path);
                storeAttachmentTask.Start();
                await storeAttachmentTask.AwaitBackgroundTask();

                var fileInfo = new FileInfo(storeAttachmentTask.FileName);
                if (!fileInfo.Exists)
                {
                    throw new ApplicationException("Failed to store remote attachment");
                }

                // From here on the resource is an absolute local file link, which AttachAsync
                // keeps on disk because IsLocalCloudProjectFileLink is set.
                LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                UriString = fileInfo.FullName;
                IsLocalCloudProjectFileLink = true;

                if (Path2.IsSyncFolder(UriString, out var syncFolderType))
                {
                    this.SyncFolderType = syncFolderType;
                    FallbackUriString = UriString;
                    UriString = Environment.CollapseEnvironmentVariables(UriString);
                }

                // The local file takes the place of the cache copy, so the copy is deleted.
                // File.Exists returns false for a null path, so with no cache path nothing is
                // deleted.
                if (File.Exists(CacheFilePath))
                {
                    File.Delete(CacheFilePath);
                    CacheFilePath = null;
                }

                ParentInternal.NotifyChange(true, true);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        public async Task ConvertToCloudRemoteAttachmentAsync()
        {
            // Throws before the try block unless the project is a cloud project and the resource
            // is a local file link; later failures are only logged.
            if (this.ParentInternal?.CitaviEntity?.Project?.ProjectType != ProjectType.DesktopCloud)
            {
                throw new InvalidOperationException("No cloud project");
            }

            if (!IsLocalCloudProjectFileLink)
            {
                throw new InvalidOperationException("Is already a remote attachment");
            }

            try
            {
                IsLocalCloudProjectFileLink = false;
                // Resolve runs while the type is still AbsoluteFileUri and the sync-folder state
                // is intact. UriString therefore receives the expanded local path before the type
                // switches.
                UriString = Resolve().GetLocalPathSafe();
                LinkedResourceType = LinkedResourceType.AttachmentRemote;
                // Attaching with type AttachmentRemote is the same state the cloud branch of
                // AttachAsync sets up before an upload. GetAttachingTask finds the upload task
                // through the parent entity.
                LinkedResourceStatus = LinkedResourceStatus.Attaching;
                SyncFolderType = default;
                FallbackUriString = null;

                var uploadFileAttachmentTask = new UploadFileAttachmentTask(this);
                uploadFileAttachmentTask.Start();
                await uploadFileAttachmentTask.AwaitBackgroundTask();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <param name="cloneOption">
        /// Specifies how to copy the <see cref="LinkedResource"/>:
        /// either as a new link to the same file or by copying the internal state (<see cref="LinkedResourceCloneOption.Clone"/>).
        /// </param>
        /// <param name="forceCopy">Specifies whether the linked file must be copied.</param>
        /// <returns>Returns a copy of this instance.</returns>
        internal LinkedResource Clone(IHasLinkedResourceInternal parent, LinkedResourceCloneOption cloneOption = LinkedResourceCloneOption.Copy, bool forceCopy = false)
        {
            // Starts from the private constructor, so nothing is parsed. The settings below are
            // copied for every clone option.
            var newLinkedResource = new LinkedResource();
            // The parent is written to the field directly, so the setter's one-time check, text
            // conversion and cache lookup do not run, and a null parent is accepted.
            newLinkedResource._parentInternal = parent;
            newLinkedResource.AttachmentNaming = AttachmentNaming;
            newLinkedResource.AttachmentAction = AttachmentAction;
            newLinkedResource.MaxUploadAttachmentSize = MaxUploadAttachmentSize;
            newLinkedResource.SyncFolderType = SyncFolderType;

            switch (cloneOption)
            {
                case LinkedResourceCloneOption.Copy:
                case LinkedResourceCloneOption.CopyFromTemporaryUriString:
                case LinkedResourceCloneOption.CopyFromRecycleBin:
                case LinkedResourceCloneOption.CopyAndAttachLinkedFiles:

                    // Copy options produce a fresh link: status Unknown means AttachAsync on the
                    // target processes it instead of skipping it.
                    newLinkedResource.LinkedResourceStatus = LinkedResourceStatus.Unknown;
                    switch (LinkedResourceType)
                    {
                        case LinkedResourceType.AbsoluteFileUri:

                            // With CopyAndAttachLinkedFiles, an existing linked file is marked
                            // Copy, so attaching it in the target imports a copy. If the file is
                            // missing or the check throws, the action copied above is kept.
                            if (cloneOption == LinkedResourceCloneOption.CopyAndAttachLinkedFiles)
                            {
                                try
                                {
                                    if (File.Exists(UriString))
                                    {
                                        newLinkedResource.AttachmentAction = AttachmentAction.Copy;
                                        // gets attached on target project insert
                                        newLinkedResource.LinkedResourceStatus = LinkedResourceStatus.Unknown;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            newLinkedResource.LinkedResourceType = LinkedResourceType;
                            newLinkedResource.OriginalString = OriginalString;
                            newLinkedResource.UriString = UriString;
                            newLinkedResource.IsLocalCloudProjectFileLink = IsLocalCloudProjectFileLink;
                            newLinkedResource.FallbackUriString = FallbackUriString;
                            break;

                        // In most branches below, an attachment file is handed over as an absolute
                        // path to the source file, so the target's AttachAsync copies or moves it
                        // into its own folder.
                        case LinkedResourceType.AttachmentFile:
                            newLinkedResource.OriginalString = OriginalString;
                            switch (cloneOption)
                            {
                                case LinkedResourceCloneOption.Copy:
                                case LinkedResourceCloneOption.CopyAndAttachLinkedFiles:
                                    // Reading FullUriString memoizes the source's address, and the
                                    // memo is cleared right after so the source is left as it was.
                                    newLinkedResource.UriString = FullUriString;
                                    _fullUriString = null;
                                    break;

                                case LinkedResourceCloneOption.CopyFromTemporaryUriString:
                                    // Uses TemporaryUriString when it is set, and the normal
                                    // attachment path otherwise.
                                    newLinkedResource.UriString = GetFullUriString(LinkedResourceResolveType.TemporaryUri);
                                    _fullUriString = null;
                                    break;

                                case LinkedResourceCloneOption.CopyFromRecycleBin:
                                    // Points at the file inside the recycle bin folder.
                                    newLinkedResource.UriString = GetFullUriString(LinkedResourceResolveType.RecycleBin);
                                    _fullUriString = null;
                                    break;
                            }

                            // A temporary file is moved into the target rather than copied; every
                            // other source file is copied.
                            if (cloneOption == LinkedResourceCloneOption.CopyFromTemporaryUriString && !string.IsNullOrEmpty(TemporaryUriString))
                            {
                                newLinkedResource.AttachmentAction = AttachmentAction.Move;
                            }
                            else
                            {
                                newLinkedResource.AttachmentAction = AttachmentAction.Copy;
                            }

                            // Reference created on new project
                            if (_parentInternal == null)
                            {
                                // reference attach never called to resolve the local path, so use the auto-generated path
                                newLinkedResource.LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                            }
                            else
                            {
                                // A source in a volatile project keeps the attachment type only
                                // when the target is volatile too. Otherwise the target gets an
                                // absolute link and ForceCopy from the argument. The checks below
                                // dereference parent, so a non-null target parent is required
                                // here.
                                if (_parentInternal.CitaviEntity.Project.ProjectType == ProjectType.Volatile)
                                {
                                    // loaded from an existing project
                                    if (parent.CitaviEntity.Project.ProjectType == ProjectType.Volatile)
                                    {
                                        // from volatile to volatile (Add-Ins)
                                        newLinkedResource.LinkedResourceType = LinkedResourceType;
                                    }
                                    else
                                    {
                                        // Reference: Volatile => DesktopCloud: DnD in ReferenceEditor
                                        newLinkedResource.LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                                        newLinkedResource.ForceCopy = forceCopy;
                                    }
                                }
                                else if (cloneOption == LinkedResourceCloneOption.CopyFromRecycleBin)
                                {
                                    // recovered from the recycle bin
                                    newLinkedResource.LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                                    // Restoring from the recycle bin moves the file out of it
                                    // rather than leaving a copy behind.
                                    newLinkedResource.AttachmentAction = AttachmentAction.Move;
                                }
                                else if (parent.CitaviEntity.Project.ProjectType == ProjectType.Volatile)
                                {
                                    // add-in: insert new reference
                                    newLinkedResource.LinkedResourceType = LinkedResourceType; // is always an attachment file
                                }
                                else
                                {
                                    // reference created by WS / OS / KM
                                    newLinkedResource.LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                                    // ForceCopy stops the target's AttachAsync from adopting the
                                    // path in place. Without it, both entities would point at the
                                    // same file whenever the source file lies inside the target's
                                    // attachments folder.
                                    newLinkedResource.ForceCopy = true;
                                }
                            }

                            break;

                        case LinkedResourceType.AttachmentRemote:
                            newLinkedResource.LinkedResourceType = LinkedResourceType.AttachmentRemote;
                            // A failed remote attachment keeps its error status. Otherwise the
                            // copy waits for the server transaction and shares the source's cache
                            // file path.
                            if (LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                            {
                                newLinkedResource.LinkedResourceStatus = LinkedResourceStatus;
                            }
                            else
                            {
                                newLinkedResource.LinkedResourceStatus = LinkedResourceStatus.WaitingForServerTransaction;
                                newLinkedResource.CacheFilePath = CacheFilePath;

                                // A clone from the recycle bin reuses the stored address as it is.
                                // Any other copy receives the fully resolved address, keeps it as
                                // its own memo and is flagged IsCloudCopy.
                                if (cloneOption == LinkedResourceCloneOption.CopyFromRecycleBin)
                                {
                                    newLinkedResource.UriString = this.UriString;
                                }
                                else
                                {
                                    newLinkedResource.UriString = this.FullUriString;
                                    newLinkedResource._fullUriString = newLinkedResource.UriString;
                                    newLinkedResource.IsCloudCopy = true;
                                }
                            }

                            break;

                        case LinkedResourceType.Empty:
                        case LinkedResourceType.NotAnUri:
                            newLinkedResource.LinkedResourceStatus = LinkedResourceStatus;
                            newLinkedResource.LinkedResourceType = LinkedResourceType;
                            newLinkedResource.OriginalString = OriginalString;
                            break;

                        // OriginalString gets the path resolved against the source project, while
                        // UriString keeps the relative text. Because the target's AttachAsync
                        // starts from OriginalString, it reaches the source's file rather than
                        // resolving the relative text in its own project.
                        case LinkedResourceType.RelativeFileUri:
                            newLinkedResource.LinkedResourceType = LinkedResourceType;
                            newLinkedResource.OriginalString = FullUriString;
                            newLinkedResource.UriString = UriString;
                            newLinkedResource.FallbackUriString = FallbackUriString;
                            break;

                        case LinkedResourceType.RemoteUri:
                            // Copy state (needed for Online Search)
                            newLinkedResource.LinkedResourceType = LinkedResourceType;
                            newLinkedResource.LinkedResourceStatus = LinkedResourceStatus;
                            newLinkedResource.OriginalString = OriginalString;
                            newLinkedResource.UriString = UriString;
                            break;
                    }

                    break;

                // The Clone option copies the state as it is, including caching state, properties
                // and retry data.
                case LinkedResourceCloneOption.Clone:
                    // Copy state (needed for Online Search)
                    newLinkedResource.LinkedResourceStatus = LinkedResourceStatus;
                    newLinkedResource.LinkedResourceType = LinkedResourceType;
                    newLinkedResource.CacheFilePath = CacheFilePath;
                    newLinkedResource.CachingStatus = CachingStatus;
                    // A remote attachment cloned into a local or server project becomes an
                    // AttachmentFile named by the fetched file name, falling back to UriString.
                    // FetchAttributes runs on the source and may read the blob's properties.
                    if (LinkedResourceType == LinkedResourceType.AttachmentRemote &&
                        ((parent != null && parent.CitaviEntity.Project.ProjectType == ProjectType.DesktopSQLite) ||
                        (parent != null && parent.CitaviEntity.Project.ProjectType == ProjectType.DesktopSqlServer)))
                    {
                        FetchAttributes();
                        newLinkedResource.UriString = !(string.IsNullOrEmpty(Properties?.FileName)) ? Properties.FileName : UriString;
                        newLinkedResource.LinkedResourceType = LinkedResourceType.AttachmentFile;
                    }
                    else
                    {
                        newLinkedResource.UriString = UriString;
                    }
                    newLinkedResource.OriginalString = OriginalString;
                    newLinkedResource.Properties = Properties;
                    newLinkedResource.AttachmentAction = AttachmentAction;
                    newLinkedResource.IsRetryPossible = IsRetryPossible;
                    newLinkedResource.LastProgress = LastProgress;
                    // A null target parent takes the default branch.
                    switch (parent?.CitaviEntity.Project.ProjectType)
                    {
                        // Do "Save Project As"
                        default:
                            // If the source project is a volatile one, we want the file to be transferred again to the new local project, so we'll change the
                            // LinkedResourceStatus from Attaching to Attached
                            if (_parentInternal?.CitaviEntity.Project.ProjectType == ProjectType.Volatile)
                            {
                                // A copy coming from a volatile project is marked Attached,
                                // whatever status was copied above.
                                newLinkedResource.LinkedResourceStatus = LinkedResourceStatus.Attached;
                            }

                            break;

                        // Do nothing
                        case ProjectType.Volatile:
                            break;
                    }

                    break;
            }
            return newLinkedResource;
        }

        /// <summary>
        /// Orders first by the numeric order of LinkedResourceType, then by display text,
        /// culture-aware and case-insensitive. Because ToString returns status texts, an attaching
        /// attachment sorts by its attaching text rather than its file name. A null other sorts
        /// before this instance.
        /// </summary>
        public int CompareTo(LinkedResource other)
        {
            if (other == null)
            {
                return 1;
            }

            var compareTo = LinkedResourceType.CompareTo(other.LinkedResourceType);
            if (compareTo != 0)
            {
                return compareTo;
            }

            return StringComparer.CurrentCultureIgnoreCase.Compare(ToString(), other.ToString());
        }

        /// <summary>
        /// Decides whether two links are of compatible kinds across project types, not whether they
        /// point at the same place. Any two local absolute or relative links count as equal
        /// whatever their paths. A local file link or attachment on the left matches a remote
        /// attachment on the right, while a remote attachment on the left matches only a local
        /// AttachmentFile. All other combinations compare types.
        /// </summary>
        public static bool IsEqualSmart(LinkedResource x, LinkedResource y)
        {
            // Both a null or empty LinkedResource
            if (IsNullOrEmpty(x) && IsNullOrEmpty(y))
            {
                return true;
            }

            // One of both is null or empty LinkedResource
            if (IsNullOrEmpty(x) || IsNullOrEmpty(y))
            {
                return false;
            }

            // Once both are non-empty, both must reach a project, otherwise ArgumentNullException
            // is thrown.
            if (x.ParentInternal?.CitaviEntity?.Project == null || y?.ParentInternal?.CitaviEntity?.Project == null)
            {
                throw new ArgumentNullException(nameof(CitaviEntity.Project));
            }

            switch (x.ParentInternal.CitaviEntity.Project.ProjectType)
            {
                // Left side of the equal statement is a local attachment link
                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopSqlServer:
                    switch (y.ParentInternal.CitaviEntity.Project.ProjectType)
                    {
                        case ProjectType.DesktopSQLite:
                        case ProjectType.DesktopSqlServer:
                            // Between local projects, an absolute or relative link on the left
                            // equals either kind on the right. An AttachmentFile on the left falls
                            // through to the type comparison at the end.
                            switch (x.LinkedResourceType)
                            {
                                case LinkedResourceType.AbsoluteFileUri:
                                case LinkedResourceType.RelativeFileUri:
                                    if (y.LinkedResourceType == LinkedResourceType.RelativeFileUri)
                                    {
                                        return true;
                                    }

                                    return y.LinkedResourceType == LinkedResourceType.AbsoluteFileUri;
                            }
                            break;

                        // Left side is a local attachment link, right side is a cloud attachment link
                        case ProjectType.DesktopCloud:
                            switch (x.LinkedResourceType)
                            {
                                case LinkedResourceType.AttachmentFile:
                                case LinkedResourceType.AbsoluteFileUri:
                                case LinkedResourceType.RelativeFileUri:
                                    return y.LinkedResourceType == LinkedResourceType.AttachmentRemote;
                            }
                            break;
                    }
                    break;

                // Left side of the equal statement is a cloud attachment link
                case ProjectType.DesktopCloud:
                    switch (y.ParentInternal.CitaviEntity.Project.ProjectType)
                    {
                        case ProjectType.DesktopSQLite:
                        case ProjectType.DesktopSqlServer:
                            if (x.LinkedResourceType == LinkedResourceType.AttachmentRemote)
                            {
                                return y.LinkedResourceType == LinkedResourceType.AttachmentFile;
                            }
                            break;
                    }
                    break;
            }

            return x.LinkedResourceType == y.LinkedResourceType;
        }

        /// <summary>
        /// Expects the extension with its leading dot and compares after lowercasing, so ".JPG"
        /// counts. The argument must not be null.
        /// </summary>
        public static bool IsValidImageType(string extension)
        {
            var ext = extension.ToLower();
            if (ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This public form always notifies the parent after a successful conversion.
        /// </summary>
        public void Convert(UriKind uriKind)
        {
            Convert(uriKind, true);
        }
        /// <summary>
        /// Switches between absolute and relative file links. Any other type, or a file on a
        /// different drive from the attachments folder, leaves the resource unchanged without an
        /// error.
        /// </summary>
        private void Convert(UriKind uriKind, bool notifyParent)
        {
            switch (uriKind)
            {
                case UriKind.Absolute:
                    if (LinkedResourceType != LinkedResourceType.RelativeFileUri)
                    {
                        // not supported
                        return;
                    }

                    // Resolve resolves the relative text against the attachments address, and the
                    // local path of that result becomes the new absolute address.
                    UriString = Resolve().GetLocalPathSafe();
                    LinkedResourceType = LinkedResourceType.AbsoluteFileUri;

                    if (notifyParent)
                    {
                        ParentInternal.NotifyChange(true, true);
                    }
                    break;

                case UriKind.Relative:
                    // Only convert to relative URIs on the drive of the attachments folder
                    if (LinkedResourceType != LinkedResourceType.AbsoluteFileUri)
                    {
                        // not supported
                        return;
                    }

                    // For example, with attachments on C:\ a file on D:\ has a different root and
                    // cannot be expressed relative to the attachments folder, so it stays
                    // absolute. The root comparison ignores case.
                    string root = Path.GetPathRoot(ParentInternal.CitaviEntity.Project.Addresses.AttachmentsFolderPath);
                    if (!Path.GetPathRoot(UriString).Equals(root, StringComparison.OrdinalIgnoreCase))
                    {
                        // unable to convert
                        return;
                    }

                    UriString = ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(UriString).ToString();
                    // OriginalString follows the relative text, because AttachAsync resolves a
                    // RelativeFileUri from OriginalString.
                    OriginalString = UriString;
                    LinkedResourceType = LinkedResourceType.RelativeFileUri;

                    if (notifyParent)
                    {
                        ParentInternal.NotifyChange(true, true);
                    }

                    break;
            }
        }

        /// <summary>
        /// Builds the serialized database form of a link from a raw path without a project. The
        /// result is marked Attached, so it needs no attaching when loaded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string ConvertToJson(string sourcePath, LocationType locationType = LocationType.ElectronicAddress, string rootPath = null)
        {
            var linkedResource = new LinkedResource(sourcePath);
            if (locationType == LocationType.ElectronicAddress)
            {
                if (linkedResource.LinkedResourceType == LinkedResourceType.RelativeFileUri)
                {
                    // A path that climbs out of its folder with ../ or ..\ is made absolute
                    // against rootPath; for example, rootPath C:\proj and ..\docs\a.pdf give
                    // C:\docs\a.pdf. If rootPath is missing or the path cannot be resolved, the
                    // raw text is kept but still typed as an absolute link.
                    if (sourcePath.StartsWith("../") || sourcePath.StartsWith("..\\"))
                    {
                        try
                        {
                            if (rootPath == null)
                            {
                                throw new ArgumentNullException(nameof(rootPath));
                            }

                            var absolutePath = Path.GetFullPath(Path.Combine(rootPath, sourcePath));
                            linkedResource.UriString = absolutePath;
                            linkedResource.OriginalString = absolutePath;
                            linkedResource.LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                        }
                        catch
                        {
                            linkedResource.UriString = sourcePath;
                            linkedResource.OriginalString = sourcePath;
                            linkedResource.LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                        }
                    }
                    else
                    {
                        // Any other relative path is taken as the file name of an attachment.
                        linkedResource.LinkedResourceType = LinkedResourceType.AttachmentFile;
                        linkedResource.UriString = sourcePath;
                    }
                }
            }
            else
            {
                // Locations other than electronic addresses keep their text as NotAnUri.
                linkedResource.LinkedResourceType = LinkedResourceType.NotAnUri;
            }

            linkedResource.LinkedResourceStatus = LinkedResourceStatus.Attached;
            return CitaviJsonConvert.SerializeObject(linkedResource, CitaviSerializationContextType.Database);
        }

        /// <summary>
        /// Convert this <see cref="LinkedResource"/> instance to a <seealso cref="LocationType.Text"/> location.
        /// </summary>
        internal void ConvertToText()
        {
            // Empty and NotAnUri already hold no address and stay untouched.
            switch (LinkedResourceType)
            {
                case LinkedResourceType.Empty:
                case LinkedResourceType.NotAnUri:
                    return;
            }

            // OriginalString is kept, so ToString shows the same text while address, metadata and
            // properties are dropped. The status becomes Attached, which stops AttachAsync from
            // acting on the resource.
            AttachmentAction = AttachmentAction.None;
            AttachmentNaming = AttachmentNaming.Auto;
            LinkedResourceType = LinkedResourceType.NotAnUri;
            LinkedResourceStatus = LinkedResourceStatus.Attached;

            _metadata = null;
            _properties = null;
            UriString = null;
        }

        /// <summary>
        /// Detaches the <see cref="LinkedResource"/>.
        /// </summary>
        internal void DetachAsync()
        {
            // Skip detaching in the Word add-in
            if (ParentInternal != null && ParentInternal.CitaviEntity != null
                && ParentInternal.CitaviEntity.Project.Engine.EngineType == CitaviEngineType.WordAddIn)
            {
                // In the WordAddIn engine, detaching does nothing, so no files are removed from
                // there.
                return;
            }

            // Runs synchronously despite its name. The lock keeps the completion callbacks from
            // changing the state halfway through.
            lock (_detachLock)
            {
                // Only an exact Attaching status matches here, so Attaching combined with Error
                // goes on to the type-based handling below.
                switch (LinkedResourceStatus)
                {
                    case LinkedResourceStatus.Attaching:
                        // The running attach task is cancelled and the link emptied;
                        // OriginalString and the status are kept.
                        GetAttachingTask()?.Cancel();

                        LinkedResourceType = LinkedResourceType.Empty;

                        _metadata = null;
                        _properties = null;
                        UriString = null;
                        return;
                }

                switch (LinkedResourceType)
                {
                    // Local attachments
                    case LinkedResourceType.AttachmentFile:
                        // A local attachment file goes to the recycle bin only when no resource of
                        // another entity in the project resolves to the same Uri. Resolve(true)
                        // skips cache copies, so the real file addresses are compared. This scans
                        // every linked resource of locations, knowledge items and references the
                        // project returns.
                        var linkedResources = ParentInternal.CitaviEntity.Project.GetLinkedResources(typeof(Location), typeof(KnowledgeItem), typeof(Reference));
                        try
                        {
                            var any = linkedResources
                                .Any(item => item.ParentInternal.CitaviEntity != ParentInternal.CitaviEntity &&
                                             item.Resolve(true) == Resolve(true));

                            if (!any)
                            {
                                if (Telemetry.GetCurrentScope() is TelemetryScope.ClientWordAddin)
                                {
                                    Telemetry.TrackTrace($"MoveFileToRecycleBinTask triggered with Stacktrace: {System.Environment.StackTrace}");
                                }

                                new MoveFileToRecycleBinTask(ParentInternal.CitaviEntity.Project, Resolve().GetLocalPathSafe()).Start();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures are only logged; the link below is emptied in any case.
                            Telemetry.TrackException(ex, SeverityLevel.Information, ExceptionFlow.Triage);
                        }

                        LinkedResourceType = LinkedResourceType.Empty;
                        OriginalString = null;
                        _metadata = null;
                        _properties = null;
                        UriString = null;

                        break;

                    // Cloud attachments
                    case LinkedResourceType.AttachmentRemote:
                        // For a remote attachment only the local cache copy is deleted, and type
                        // and address are kept. If caching is still running, the caching task is
                        // cancelled and the method returns without deleting anything.
                        switch (CachingStatus)
                        {
                            case CachingStatus.Available:
                                new DeleteFileTask(CacheFilePath).Start();
                                break;

                            case CachingStatus.Running:
                                var cachingTask = CitaviEngine.BackgroundTasks.OfType<CacheRemoteAttachmentTask>()
                                    .Where(task => task.LinkedResource == this).FirstOrDefault();
                                if (cachingTask != null)
                                {
                                    cachingTask.Cancel();
                                    return;
                                }
                                break;
                        }
                        break;

                    // A remote address loses its cache copy, caching state, metadata and
                    // properties but keeps its address.
                    case LinkedResourceType.RemoteUri:
                        if (CachingStatus == CachingStatus.Available)
                        {
                            new DeleteFileTask(CacheFilePath).Start();
                        }
                        CacheFilePath = null;
                        CachingStatus = CachingStatus.None;
                        _metadata = null;
                        _properties = null;

                        break;
                }
            }
        }

        public override bool Equals(object obj)
            => Equals(obj as LinkedResource);

        /// <summary>
        /// An other without a parent is never equal. For address-bearing types, the resolved Uris
        /// (ignoring the cache) must match, and then the statuses must match too. When either side
        /// cannot be resolved, the original strings are compared case-insensitively. Other types
        /// need the same type and an ordinal match of OriginalString.
        /// </summary>
        public bool Equals(LinkedResource other)
        {
            if (other == null || other.ParentInternal == null)
            {
                return false;
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AttachmentRemote:
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RemoteUri:
                    var uri = Resolve(true);
                    if (uri == null)
                    {
                        return string.Equals(OriginalString, other.OriginalString, StringComparison.OrdinalIgnoreCase);
                    }
                    else
                    {
                        var otherUri = other.Resolve(true);
                        if (otherUri == null)
                        {
                            return string.Equals(OriginalString, other.OriginalString, StringComparison.OrdinalIgnoreCase);
                        }

                        // In this branch the other's type is not compared, only its resolved
                        // address and its status.
                        var equals = uri == otherUri;
                        if (equals)
                        {
                            equals = this.LinkedResourceStatus == other.LinkedResourceStatus;
                        }
                        return equals;
                    }
                case LinkedResourceType.Empty:
                    return other.LinkedResourceType == LinkedResourceType.Empty;
            }

            return LinkedResourceType == other.LinkedResourceType &&
                string.Equals(OriginalString, other.OriginalString, StringComparison.Ordinal);
        }

        public void FetchAttributes()
        {
            FetchAttributes(false);
        }

        /// <summary>
        /// Loads file name, content type and metadata from the best available source, once per
        /// instance. It runs only while the Attached flag is set, and Attached combined with Error
        /// also passes.
        /// </summary>
        public void FetchAttributes(bool forceRefetch)
        {
            if (!LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
            {
                return;
            }

            if (_attributesFetched && !forceRefetch)
            {
                return;
            }

            // Errors are only traced. _attributesFetched is still set below, so a failed fetch is
            // not repeated until forceRefetch is passed. Remote addresses and the remaining types
            // load nothing here.
            try
            {
                switch (LinkedResourceType)
                {
                    case LinkedResourceType.AttachmentFile:
                    case LinkedResourceType.AbsoluteFileUri:
                    case LinkedResourceType.RelativeFileUri:
                        FetchAttributesFromFileUri(Resolve());
                        break;

                    // A remote attachment prefers its cache copy; otherwise the blob is queried,
                    // but only while connected. Offline without a cache copy, nothing is loaded.
                    case LinkedResourceType.AttachmentRemote:
                        RefreshCachingStatus();
                        if (CachingStatus == CachingStatus.Available)
                        {
                            FetchAttributesFromCacheFile(CacheFilePath);
                        }
                        else
                        {
                            if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected)
                            {
                                FetchAttributesFromBlob(GetBlob());
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackTrace(ex.Message);
            }

            _attributesFetched = true;
        }

        public Task FetchAttributesAsync(CancellationToken cancellationToken)
        {
            return FetchAttributesAsync(false, cancellationToken);
        }

        /// <summary>
        /// Unlike FetchAttributes, this skips the Attached check and the try block and also handles
        /// remote addresses. It marks the attributes as fetched only when no exception escapes.
        /// </summary>
        public async Task FetchAttributesAsync(bool forceRefetch, CancellationToken cancellationToken)
        {
            if (_attributesFetched && !forceRefetch)
            {
                return;
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    FetchAttributesFromFileUri(Resolve());
                    break;

                case LinkedResourceType.AttachmentRemote:
                    RefreshCachingStatus();
                    if (CachingStatus == CachingStatus.Available)
                    {
                        FetchAttributesFromCacheFile(CacheFilePath);
                    }
                    else
                    {
                        // There is no connectivity check on this path, and blob errors reach the
                        // caller.
                        await FetchAttributesFromBlobAsync(GetBlob(), cancellationToken);
                    }
                    break;

                case LinkedResourceType.RemoteUri:
                    if (CachingStatus == CachingStatus.Available)
                    {
                        FetchAttributesFromCacheFile(CacheFilePath);
                    }
                    else
                    {
                        await FetchAttributesFromRemoteUriAsync(Resolve(), cancellationToken);
                    }
                    break;
            }

            _attributesFetched = true;
        }

        /// <summary>
        /// Reads the blob's properties synchronously and takes over content disposition, content
        /// type and the whole metadata set. The file name in Properties is not changed.
        /// </summary>
        public void FetchAttributesFromBlob(BlockBlob blob)
        {
            var properties = blob.GetProperties().Value;

            Properties.ContentDisposition = properties.ContentDisposition;
            Properties.ContentType = properties.ContentType;

            Metadata.Clear();
            foreach (var keyValuePair in properties.Metadata)
            {
                Metadata[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        private async Task FetchAttributesFromBlobAsync(BlockBlob blob, CancellationToken cancellationToken)
        {
            var properties = (await blob.GetPropertiesAsync()).Value;

            Properties.ContentDisposition = properties.ContentDisposition;
            Properties.ContentType = properties.ContentType;

            Metadata.Clear();
            foreach (var keyValuePair in properties.Metadata)
            {
                Metadata[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        /// <summary>
        /// The cache file stores content disposition and content type as metadata entries alongside
        /// the user metadata. Here those two keys go to Properties and the rest goes to Metadata.
        /// Metadata is cleared first, even when the file has none.
        /// </summary>
        private void FetchAttributesFromCacheFile(string cacheFilePath)
        {
            var metadata = new FileInfo(cacheFilePath).GetMetadata();

            Metadata.Clear();
            if (metadata == null)
            {
                return;
            }

            foreach (var keyValuePair in metadata)
            {
                switch (keyValuePair.Key)
                {
                    case "ContentDisposition":
                        Properties.ContentDisposition = keyValuePair.Value;
                        break;

                    case "ContentType":
                        Properties.ContentType = keyValuePair.Value;
                        break;

                    default:
                        Metadata[keyValuePair.Key] = keyValuePair.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// The file name comes from the file itself and the content type from its extension through
        /// MimeTypesMap, so .pdf gives application/pdf. The file's metadata replaces the current
        /// set.
        /// </summary>
        private void FetchAttributesFromFileUri(Uri fileUri)
        {
            var file = fileUri.GetFileInfo();
            Properties.FileName = file.Name;
            Properties.ContentType = MimeTypesMap.GetMimeType(file.Extension);

            Metadata.Clear();
            var metadata = fileUri.GetFileInfo().GetMetadata();
            if (metadata == null)
            {
                return;
            }

            foreach (var keyValuePair in metadata)
            {
                Metadata[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        private Task FetchAttributesFromRemoteUriAsync(Uri remoteUri, CancellationToken cancellationToken)
        {
            throw new NotImplementedException("FetchAttributesFromRemoteUriAsync needs implementation.");
        }

        /// <summary>
        /// Finds the background task behind an Attaching status. Any other status, including
        /// Attaching combined with Error, returns null.
        /// </summary>
        public BackgroundTask GetAttachingTask()
        {
            if (LinkedResourceStatus != LinkedResourceStatus.Attaching)
            {
                return null;
            }

            switch (ParentInternal.CitaviEntity.Project.ProjectType)
            {
                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopSqlServer:
                    // In local projects this is the copy or move task for this very instance, or
                    // else a download task for it.
                    var task = CitaviEngine.BackgroundTasks.OfType<CopyOrMoveFileAttachmentTask>()
                        .Where(task => task.LinkedResource == this)
                        .FirstOrDefault();

                    if (task != null)
                    {
                        return task;
                    }

                    return CitaviEngine.BackgroundTasks.OfType<DownloadRemoteAttachmentTask>()
                        .Where(task => task.LinkedResource == this)
                        .FirstOrDefault();

                case ProjectType.DesktopCloud:
                    // Cloud projects match upload and cloud-copy tasks by the parent entity, not
                    // by instance, so a task started for another resource of the same entity is
                    // also returned.
                    var uploadFileAttachmentTask = CitaviEngine.BackgroundTasks.OfType<UploadFileAttachmentTask>()
                        .Where(task => task.LinkedResource.ParentInternal.CitaviEntity == ParentInternal.CitaviEntity)
                        .FirstOrDefault();

                    if (uploadFileAttachmentTask != null)
                    {
                        return uploadFileAttachmentTask;
                    }

                    return CitaviEngine.BackgroundTasks.OfType<CopyCloudAttachmentBackgroundTask>()
                        .Where(task => task.DestinationLinkedResource.ParentInternal.CitaviEntity == ParentInternal.CitaviEntity)
                        .FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Resolve(true) skips the cache, so a local copy's path is never used. In a cloud project,
        /// the resolved address carries the container's shared access signature as its query, and
        /// the client authenticates with it.
        /// </summary>
        internal BlockBlob GetBlob()
        {
            return new(Resolve(true));
        }

        /// <summary>
        /// With runningOnly false, the task is looked up whatever the caching status, which lets
        /// PerformRetry restart a caching task that has ended.
        /// </summary>
        public BackgroundTask GetCachingTask(bool runningOnly = true)
        {
            if (runningOnly && CachingStatus != CachingStatus.Running)
            {
                return null;
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentRemote:
                    return CitaviEngine.BackgroundTasks.OfType<CacheRemoteAttachmentTask>().FirstOrDefault(i =>
                        i.LinkedResource == this);

                case LinkedResourceType.RemoteUri:
                    return CitaviEngine.BackgroundTasks.OfType<CacheRemoteUriAttachmentTask>().FirstOrDefault(i =>
                        i.LinkedResource == this);
            }

            return null;
        }

        private string GetFullUriString()
        {
            return GetFullUriString(LinkedResourceResolveType.Default);
        }

        /// <summary>
        /// Returns the memo first whenever it is set, whatever resolveType asks for. A non-default
        /// resolveType therefore takes effect only while the memo is empty, and Clone clears the
        /// memo after each of its reads.
        /// </summary>
        private string GetFullUriString(LinkedResourceResolveType resolveType)
        {
            // Volatile project
            if (ParentInternal == null)
            {
                // Without a parent nothing can be resolved, so the memo is returned, then
                // UriString, then OriginalString.
                return _fullUriString ?? UriString ?? OriginalString;
            }

            // Desktop/WAddIn project
            if (_fullUriString != null)
            {
                return _fullUriString;
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentRemote:
                case LinkedResourceType.RemoteUri:
                    // Remote addresses are not resolved in volatile projects; since the memo is
                    // empty at this point, the result is null.
                    if (ParentInternal.CitaviEntity?.Project?.ProjectType == ProjectType.Volatile)
                    {
                        return _fullUriString;
                    }

                    // For a cloud attachment this string includes the access signature query, and
                    // it is memoized.
                    return _fullUriString = Resolve(true)?.ToString();

                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    // File types are memoized as local file paths rather than as Uri strings.
                    return _fullUriString = Resolve(true, resolveType).GetLocalPathSafe();
            }

            return null;
        }

        /// <summary>
        /// Hashes the resolved Uri (a cache copy included). When nothing resolves, it hashes the
        /// lowercased original string.
        /// </summary>
        public override int GetHashCode()
        {
            var uri = Resolve();
            return uri != null ? uri.GetHashCode() : OriginalString.ToLowerInvariant().GetHashCode();
        }
        /// <summary>
        /// Chooses a short location prefix for display: by type, by the kind of drive the resolved
        /// path lies on for file links, and by status for attachments.
        /// </summary>
        public string GetLabel()
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.Empty:
                    return Strings.ElectronicAddressInfo_Empty_LocationPrefix;

                case LinkedResourceType.RemoteUri:
                    return Strings.ElectronicAddressInfo_Remote_LocationPrefix;

                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    try
                    {
                        // Drive detection can throw for unusual paths; the failure is logged and
                        // the unknown-drive prefix is returned.
                        return Resolve().GetLocalPathSafe().GetDriveType() switch
                        {
                            DriveType.CDRom => Strings.ElectronicAddressInfo_CDRom_LocationPrefix,
                            DriveType.Fixed => Strings.ElectronicAddressInfo_Local_LocationPrefix,
                            DriveType.Network => Strings.ElectronicAddressInfo_Lan_LocationPrefix,
                            DriveType.Ram => Strings.ElectronicAddressInfo_Ram_LocationPrefix,
                            DriveType.Removable => Strings.ElectronicAddressInfo_Removable_LocationPrefix,
                            _ => Strings.ElectronicAddressInfo_UnknownDriveType_LocationPrefix,
                        };
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Triage);
                        return Strings.ElectronicAddressInfo_UnknownDriveType_LocationPrefix;
                    }

                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AttachmentRemote:
                    // Attaching and waiting for the server both show the attaching prefix. An
                    // Error flag on any other status shows the error prefix.
                    switch (LinkedResourceStatus)
                    {
                        case LinkedResourceStatus.Attaching:
                        case LinkedResourceStatus.WaitingForServerTransaction:
                            return Strings.ResourceType_AttachmentAttaching_LocationPrefix;

                        default:
                            if (LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                            {
                                return Strings.ResourceType_Error_LocationPrefix;
                            }

                            return Strings.ElectronicAddressInfo_Attachments_LocationPrefix;
                    }

                default:
                    // NotAnUri and any other type fall back to the not-an-address prefix.
                    return Strings.ElectronicAddressInfo_NotAnUri_LocationPrefix;
            }
        }

        /// <summary>
        /// Follows the same decision tree as GetLabel, but returns a group label in its short or
        /// long form.
        /// </summary>
        public string GetGroupByRowLabel(bool longVersion = false)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AttachmentRemote:
                    switch (LinkedResourceStatus)
                    {
                        case LinkedResourceStatus.Attaching:
                        case LinkedResourceStatus.WaitingForServerTransaction:
                            return !longVersion ? Strings.LinkedResource_AttachmentsAttaching_LocationLabel_short : Strings.LinkedResource_AttachmentsAttaching_LocationLabel;

                        default:
                            if (LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                            {
                                return !longVersion ? Strings.LinkedResource_Error_LocationLabel_short : Strings.LinkedResource_Error_LocationLabel;
                            }

                            return !longVersion ? Strings.ElectronicAddressInfo_Attachments_LocationLabel_short : Strings.ElectronicAddressInfo_Attachments_LocationLabel;
                    }

                case LinkedResourceType.Empty:
                    return !longVersion ? Strings.ElectronicAddressInfo_Empty_LocationLabel_short : Strings.ElectronicAddressInfo_Empty_LocationLabel_short;

                case LinkedResourceType.RemoteUri:
                    return !longVersion ? Strings.ElectronicAddressInfo_Remote_LocationLabel_short : Strings.ElectronicAddressInfo_Remote_LocationLabel;

                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    try
                    {
                        switch (Resolve().GetLocalPathSafe().GetDriveType())
                        {
                            case DriveType.CDRom:
                                return longVersion ? Strings.ElectronicAddressInfo_CDRom_LocationLabel : Strings.ElectronicAddressInfo_CDRom_LocationLabel_short;

                            case DriveType.Fixed:
                                return longVersion ? Strings.ElectronicAddressInfo_Local_LocationLabel : Strings.ElectronicAddressInfo_Local_LocationLabel_short;

                            case DriveType.Network:
                                return longVersion ? Strings.ElectronicAddressInfo_Lan_LocationLabel : Strings.ElectronicAddressInfo_Lan_LocationLabel_short;

                            case DriveType.Ram:
                                return longVersion ? Strings.ElectronicAddressInfo_Ram_LocationLabel : Strings.ElectronicAddressInfo_Ram_LocationLabel_short;

                            case DriveType.Removable:
                                return longVersion ? Strings.ElectronicAddressInfo_Removable_LocationLabel : Strings.ElectronicAddressInfo_Removable_LocationLabel_short;

                            default:
                                return longVersion ? Strings.ElectronicAddressInfo_UnknownDriveType_LocationLabel : Strings.ElectronicAddressInfo_UnknownDriveType_LocationLabel_short;
                        }
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Triage);
                        return longVersion ? Strings.ElectronicAddressInfo_UnknownDriveType_LocationLabel : Strings.ElectronicAddressInfo_UnknownDriveType_LocationLabel_short;
                    }
            }

            return !longVersion ? Strings.ElectronicAddressInfo_NotAnUri_LocationLabel_short : Strings.ElectronicAddressInfo_NotAnUri_LocationLabel;
        }

        /// <summary>
        /// Only remote addresses with a non-empty original string are tested, against the pattern
        /// held by UriUtility.
        /// </summary>
        public bool IsArxivId()
        {
            if (LinkedResourceType != LinkedResourceType.RemoteUri || string.IsNullOrEmpty(OriginalString))
            { return false; }
            return UriUtility.ArxivRegex.IsMatch(OriginalString);
        }

        public bool IsDoi()
        {
            if (LinkedResourceType != LinkedResourceType.RemoteUri || string.IsNullOrEmpty(OriginalString))
            { return false; }
            return UriUtility.DoiRegex.IsMatch(OriginalString);
        }

        /// <summary>
        /// Null and the Empty type are treated alike; IsEqualSmart builds on this.
        /// </summary>
        public static bool IsNullOrEmpty(LinkedResource value)
            => value is null || value.LinkedResourceType == LinkedResourceType.Empty;

        /// <summary>
        /// Remote addresses and plain text need no attaching and start Attached. Remote attachments
        /// start Unknown with caching Waiting, so a cache copy can be searched for. File links and
        /// every other type start Unknown, which lets AttachAsync process them.
        /// </summary>
        private void InitializeStatus()
        {
            LinkedResourceStatus = LinkedResourceStatus.Unknown;
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentRemote:
                    CachingStatus = CachingStatus.Waiting;
                    break;

                case LinkedResourceType.RemoteUri:
                    LinkedResourceStatus = LinkedResourceStatus.Attached;
                    break;

                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    LinkedResourceStatus = LinkedResourceStatus.Unknown;
                    break;

                case LinkedResourceType.NotAnUri:
                    LinkedResourceStatus = LinkedResourceStatus.Attached;
                    break;
            }
        }

        public bool IsPmcId()
        {
            if (LinkedResourceType != LinkedResourceType.RemoteUri || string.IsNullOrEmpty(OriginalString))
            { return false; }
            return UriUtility.PmcIdRegex.IsMatch(OriginalString);
        }

        /// <summary>
        /// True when the resource is a remote address whose original text is numeric.
        /// </summary>
        public bool IsPubMedId()
        {
            return LinkedResourceType == LinkedResourceType.RemoteUri && StringUtility.IsNumeric(OriginalString);
        }

        /// <summary>
        /// After the attachments folder has moved, local attachments are re-imported from the
        /// previous location and relative links are rebased. Cloud projects and resources without a
        /// parent are skipped.
        /// </summary>
        internal void MoveToNewAttachmentsFolderAsync(Uri previousAttachmentsUri)
        {
            if (ParentInternal == null || ParentInternal.CitaviEntity.Project.ProjectType == ProjectType.DesktopCloud)
            {
                return;
            }

            if (LinkedResourceStatus == LinkedResourceStatus.Attaching)
            {
                throw new InvalidOperationException("Cannot run MoveToNewAttachmentsFolderAsync() when an attaching operation is still in progress.");
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                    string folderName = string.Empty;
                    if (ParentInternal.CitaviFolder == CitaviFolder.Covers)
                    {
                        folderName = "Covers";
                    }
                    // For example, previous folder C:\Old\Attachments and UriString a.pdf give
                    // C:\Old\Attachments\a.pdf, or C:\Old\Attachments\Covers\a.pdf for a cover.
                    // Path.Combine ignores the empty folder name.
                    UriString = new Uri(Path.Combine(previousAttachmentsUri.LocalPath, folderName, UriString)).GetLocalPathSafe();
                    // As an absolute link with Move, the file is handed to a
                    // CopyOrMoveFileAttachmentTask, and SetAttachingCompleted later makes it an
                    // AttachmentFile again.
                    LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                    AttachmentAction = AttachmentAction.Move;
                    LinkedResourceStatus = LinkedResourceStatus.Attaching;
                    new CopyOrMoveFileAttachmentTask(this).Start();
                    ParentInternal.NotifyChange(true, true);
                    break;

                case LinkedResourceType.RelativeFileUri:
                    // A relative link is rewritten so that it still points at the same file from
                    // the new attachments address.
                    UpdateRelativeUri(previousAttachmentsUri, ParentInternal.CitaviEntity.Project.Addresses.AttachmentsUri);
                    break;
            }
        }

        /// <summary>
        /// Classifies OriginalString. Empty text leaves the type at its default, text that is not
        /// an address becomes NotAnUri, and an absolute file address becomes AbsoluteFileUri. Any
        /// other absolute address becomes RemoteUri, and a relative address becomes
        /// RelativeFileUri.
        /// </summary>
        private void Parse()
        {
            if (string.IsNullOrEmpty(OriginalString))
            {
                AttachmentAction = AttachmentAction.None;
                AttachmentNaming = AttachmentNaming.Auto;
                return;
            }

            Uri uri = OriginalString.CreateUri(false);
            if (uri == null)
            {
                AttachmentAction = AttachmentAction.None;
                AttachmentNaming = AttachmentNaming.Auto;
                LinkedResourceType = LinkedResourceType.NotAnUri;
                return;
            }

            if (uri.IsAbsoluteUri)
            {
                if (uri.IsFile)
                {
                    try
                    {
                        // A file address without a usable FileInfo is kept as text.
                        var fileInfo = uri.GetFileInfo();
                        if (fileInfo == null)
                        {
                            // not a valid file path
                            AttachmentAction = AttachmentAction.None;
                            AttachmentNaming = AttachmentNaming.Auto;
                            LinkedResourceType = LinkedResourceType.NotAnUri;
                            return;
                        }
                        UriString = uri.GetLocalPathSafe();
                        LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                    }
                    catch (Exception ex)
                    {
                        // A PathTooLongException adds the offending path to the telemetry. Any
                        // failure turns the link into text and records the exception's message.
                        var description = ex is PathTooLongException ? $"Path too long: {uri.GetLocalPathSafe()}" : null;
                        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Triage, ("Description", description));
                        AttachmentAction = AttachmentAction.None;
                        AttachmentNaming = AttachmentNaming.Auto;
                        LinkedResourceStatus |= LinkedResourceStatus.Error;
                        LinkedResourceType = LinkedResourceType.NotAnUri;
                        ErrorMessage = ex.Message;
                    }
                }
                else
                {
                    AttachmentAction = AttachmentAction.None;
                    AttachmentNaming = AttachmentNaming.Auto;
                    LinkedResourceType = LinkedResourceType.RemoteUri;
                    // A remote address keeps the Uri's string form as UriString.
                    UriString = uri.ToString();
                    return;
                }
            }
            else
            {
                // A relative address is kept as written; AttachAsync and Resolve later resolve it
                // against the attachments address.
                UriString = uri.ToString();
                LinkedResourceType = LinkedResourceType.RelativeFileUri;
                AttachmentAction = AttachmentAction.None;
                AttachmentNaming = AttachmentNaming.Auto;
            }
        }

        /// <summary>
        /// Reconciles CachingStatus with the disk. Waiting searches for a cache copy, Available
        /// checks that the copy still exists, and None on a remote type becomes Waiting. Running is
        /// left alone. Resources without a project and volatile projects are skipped.
        /// </summary>
        public void RefreshCachingStatus()
        {
            if (!IsValidProjectForCaching()) return;

            switch (CachingStatus)
            {
                case CachingStatus.Waiting:
                    RefreshWaitingStatus();
                    break;
                case CachingStatus.Available:
                    RefreshAvailableStatus();
                    break;
                // None only moves to Waiting for the two remote types; file links keep None.
                case CachingStatus.None when LinkedResourceType is LinkedResourceType.AttachmentRemote or LinkedResourceType.RemoteUri:
                    RefreshNoneStatus();
                    break;
            }
        }

        private bool IsValidProjectForCaching()
        {
            if (ParentInternal?.CitaviEntity?.Project == null)
            {
                return false;
            }

            return ParentInternal.CitaviEntity.Project.ProjectType != ProjectType.Volatile;
        }

        private void RefreshWaitingStatus()
        {
            if (LinkedResourceType != LinkedResourceType.RemoteUri && LinkedResourceType != LinkedResourceType.AttachmentRemote) return;
            TryFindAndSetCachedFile();
        }

        /// <summary>
        /// The cache copy is recognized by name alone: any file in the parent's folder whose name
        /// without extension equals the entity id. An id of 42 matches 42.pdf or 42.html, and the
        /// first such file in directory order wins.
        /// </summary>
        private void TryFindAndSetCachedFile()
        {
            string cacheFolder = ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(ParentInternal.CitaviFolder);
            if (!Directory.Exists(cacheFolder)) return;

            string entityId = ParentInternal.CitaviEntity.Id.ToString();
            foreach (string fileName in Directory.GetFiles(cacheFolder))
            {
                if (Path.GetFileNameWithoutExtension(fileName) != entityId) continue;

                CacheFilePath = Path.Combine(ParentInternal.CitaviEntity.Project.Addresses.AttachmentsFolderPath, fileName);
                CachingStatus = CachingStatus.Available;
                return;
            }
        }

        /// <summary>
        /// A cache copy that has vanished sends the status back to Waiting, so the next refresh or
        /// caching run looks again.
        /// </summary>
        private void RefreshAvailableStatus()
        {
            if (IsCacheFileValid()) return;

            CachingStatus = CachingStatus.Waiting;
            CacheFilePath = null;
        }

        /// <summary>
        /// Any exception is logged and counts as no copy.
        /// </summary>
        private bool IsCacheFileValid()
        {
            try
            {
                return File.Exists(CacheFilePath);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Triage);
                return false;
            }
        }

        private void RefreshNoneStatus()
        {
            if (LinkedResourceType == LinkedResourceType.AttachmentRemote || LinkedResourceType == LinkedResourceType.RemoteUri)
            {
                CachingStatus = CachingStatus.Waiting;
            }
        }

        /// <summary>
        /// Performs search and replace over the full path of a file link, case-insensitive and over
        /// every occurrence. Other types are ignored. Nothing changes unless there was a match and
        /// the result is still a valid absolute address.
        /// </summary>
        public void ReplaceTextInPaths(string findText, string replacementText)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    break;
                default:
                    return;
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AbsoluteFileUri:
                    if (Uri.TryCreate(UriString, UriKind.Absolute, out var uri))
                    {
                        // A search text containing a forward slash is matched against the file Uri
                        // form; any other search text is matched against the local path with
                        // backslashes.
                        string result = findText.Contains('/') ? uri.ToString() : uri.LocalPath;
                        int index = result.IndexOf(findText, 0, StringComparison.OrdinalIgnoreCase);
                        bool anyMatch = false;
                        // Each search continues after the inserted text, so a replacement that
                        // contains the search text is not replaced again. For example,
                        // C:\Old\old.pdf with search text old and replacement New becomes
                        // C:\New\old.pdf; the search then resumes at index 6 and yields
                        // C:\New\New.pdf.
                        while (index != -1)
                        {
                            anyMatch = true;
                            result = result.Substring(0, index) + replacementText + result.Substring(index + findText.Length);
                            index = result.IndexOf(findText, index + replacementText.Length, StringComparison.OrdinalIgnoreCase);
                        }
                        if (!anyMatch || !Uri.TryCreate(result, UriKind.Absolute, out uri))
                        {
                            break;
                        }
                        // UriString receives the file Uri form and OriginalString the local path.
                        UriString = uri.ToString();
                        OriginalString = uri.LocalPath;
                        ParentInternal?.NotifyChange(true, true);
                    }
                    else
                    {
                        break;
                    }
                    break;

                case LinkedResourceType.RelativeFileUri:
                    // A relative link is resolved against the attachments address, edited in Uri
                    // form and made relative again. OriginalString and UriString both hold the new
                    // relative text.
                    if (!Uri.TryCreate(ParentInternal.CitaviEntity.Project.Addresses.AttachmentsUri, UriString, out uri)) break;

                    string findResult = uri.ToString();
                    int findIndex = findResult.IndexOf(findText, 0, StringComparison.OrdinalIgnoreCase);
                    bool match = false;
                    while (findIndex != -1)
                    {
                        match = true;
                        findResult = findResult.Substring(0, findIndex) + replacementText + findResult.Substring(findIndex + findText.Length);
                        findIndex = findResult.IndexOf(findText, findIndex + replacementText.Length, StringComparison.OrdinalIgnoreCase);
                    }
                    if (match && Uri.TryCreate(findResult, UriKind.Absolute, out uri))
                    {
                        UriString = ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(uri).ToString();
                        OriginalString = UriString;
                        ParentInternal.NotifyChange(true, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// This regex form edits OriginalString instead of the resolved path. The parent is
        /// notified after any successful parse, even when the pattern matched nothing.
        /// </summary>
        public void ReplaceTextInPaths(Regex findRegex, string replacement)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    break;
                default:
                    return;
            }

            string result = findRegex.Replace(OriginalString, replacement);
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AbsoluteFileUri:
                    // An absolute result must parse as an absolute Uri, and UriString then holds
                    // its string form.
                    if (!Uri.TryCreate(result, UriKind.Absolute, out var uri)) break;
                    OriginalString = result;
                    UriString = uri.ToString();
                    ParentInternal?.NotifyChange(true, true);
                    break;

                case LinkedResourceType.RelativeFileUri:
                    // A relative result is resolved against the attachments address and stored
                    // relative again in UriString, while OriginalString keeps the edited text.
                    if (!Uri.TryCreate(ParentInternal.CitaviEntity.Project.Addresses.AttachmentsUri, result, out uri)) break;

                    OriginalString = result;
                    UriString = ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(uri).ToString();
                    ParentInternal?.NotifyChange(true, true);
                    break;
            }
        }

        /// <summary>
        /// Resolves this instance and returns an absolute <see cref="Uri"/>.
        /// </summary>
        /// <returns>Returns an absolute <see cref="Uri"/>.</returns>
        public Uri Resolve()
        {
            return Resolve(false);
        }

        /// <summary>
        /// Resolves this instance and returns an absolute <see cref="Uri"/>.
        /// </summary>
        public Uri Resolve(bool ignoreCache)
        {
            return Resolve(ignoreCache, LinkedResourceResolveType.Default);
        }

        internal Uri Resolve(bool ignoreCache, LinkedResourceResolveType resolveType)
        {
            // All Resolve overloads end in ResolveForDesktop.
            return ResolveForDesktop(ignoreCache, resolveType);
        }

        /// <summary>
        /// Tries an Available cache copy first unless ignoreCache is set, then plain parsing when
        /// there is no project, then type-specific resolution within the project.
        /// </summary>
        private Uri ResolveForDesktop(bool ignoreCache, LinkedResourceResolveType resolveType)
        {
            var cachedUri = TryResolveCachedUri(ignoreCache);
            if (cachedUri != null)
                return cachedUri;

            if (ParentInternal?.CitaviEntity?.Project == null)
                return TryResolveUnboundResource();

            return ResolveByResourceType(resolveType);
        }

        private Uri TryResolveCachedUri(bool ignoreCache)
        {
            if (ignoreCache) return null;

            // Refreshing first means a deleted cache copy is noticed before its path is returned.
            RefreshCachingStatus();
            return CachingStatus == CachingStatus.Available ? new Uri(CacheFilePath) : null;
        }

        /// <summary>
        /// Without a project only absolute strings can be resolved: UriString for remote addresses
        /// and absolute links, and otherwise OriginalString for any type.
        /// </summary>
        private Uri TryResolveUnboundResource()
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.RemoteUri or LinkedResourceType.AbsoluteFileUri:
                    if (Uri.TryCreate(UriString, UriKind.Absolute, out Uri uriAbsolute1))
                        return uriAbsolute1;
                    break;
            }

            if (!string.IsNullOrEmpty(OriginalString) && Uri.TryCreate(OriginalString, UriKind.Absolute, out Uri uriAbsolute2))
                return uriAbsolute2;

            return null;
        }

        private Uri ResolveByResourceType(LinkedResourceResolveType resolveType)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                    return ResolveAttachmentFile(resolveType);

                case LinkedResourceType.RelativeFileUri:
                    return ResolveRelativeFileUri();

                case LinkedResourceType.AttachmentRemote:
                    return ResolveAttachmentRemote();

                case LinkedResourceType.AbsoluteFileUri:
                    return ResolveAbsoluteFileUri();

                case LinkedResourceType.RemoteUri:
                    return ResolveRemoteUri();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Any exception while building the path or the Uri is logged and yields null.
        /// </summary>
        private Uri ResolveAttachmentFile(LinkedResourceResolveType resolveType)
        {
            try
            {
                var absolutePath = GetAttachmentFilePath(resolveType);
                return new Uri(absolutePath);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Triage);
                return null;
            }
        }

        /// <summary>
        /// UriString names the file inside the parent's folder. The resolve type picks the folder
        /// (the normal folder or the recycle bin) or the temporary path.
        /// </summary>
        private string GetAttachmentFilePath(LinkedResourceResolveType resolveType)
        {
            switch (resolveType)
            {
                case LinkedResourceResolveType.Default:
                    return Path.Combine(ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(ParentInternal.CitaviFolder), UriString);

                case LinkedResourceResolveType.TemporaryUri:
                    return TemporaryUriString ?? Path.Combine(ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(ParentInternal.CitaviFolder), UriString);

                case LinkedResourceResolveType.RecycleBin:
                    return Path.Combine(ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(CitaviFolder.RecycleBin), UriString);

                default:
                    throw new InvalidOperationException();
            }
        }

        private Uri ResolveRelativeFileUri()
        {
            if (Uri.TryCreate(ParentInternal.CitaviEntity.Project.Addresses.AttachmentsUri, UriString, out Uri uriRelativeFile))
                return uriRelativeFile;

            if (Uri.TryCreate(UriString, UriKind.Relative, out Uri uriAbsoluteFile))
                return uriAbsoluteFile;

            return null;
        }

        /// <summary>
        /// Cloud projects build a signed blob address, local, server and volatile projects parse
        /// UriString as it stands, and the WordAddIn project type prefers its cache file.
        /// </summary>
        private Uri ResolveAttachmentRemote()
        {
            switch (ParentInternal.CitaviEntity.Project.ProjectType)
            {
                case ProjectType.DesktopCloud:
                    return ResolveDesktopCloudAttachment();

                case ProjectType.DesktopSQLite:
                case ProjectType.DesktopSqlServer:
                case ProjectType.Volatile:
                    // new Uri throws for a string that is not absolute.
                    return new Uri(UriString);

                case ProjectType.WordAddIn:
                    return ResolveWordAddInAttachment();

                default:
                    return null;
            }
        }

        private Uri ResolveDesktopCloudAttachment()
        {
            if (UriString == null)
                return null;

            try
            {
                // Blocks until the access token check has finished, so this synchronous method can
                // use the async call. The container's signature, without its leading '?', then
                // becomes the query of the blob address named by UriString.
                Task.WaitAll(Task.Run(async () => await ParentInternal.CitaviEntity.Project.DesktopProjectConfiguration.CloudProjectInfo.EnsureAccessTokenIsValidAsync()));
                return new UriBuilder(ParentInternal.CitaviEntity.Project.DesktopProjectConfiguration.CloudProjectInfo.Container.GetBlockBlobClient(UriString).Uri)
                {
                    Query = ParentInternal.CitaviEntity.Project.DesktopProjectConfiguration.CloudProjectInfo.AccessTokens.Container.SharedAccessSignature.TrimStart('?')
                }.Uri;
            }
            catch (NotConnectedToCloudException ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Verbose, ExceptionFlow.Triage);
                return null;
            }
        }

        /// <summary>
        /// Uses the cache file when its path parses as an absolute Uri, and UriString otherwise.
        /// </summary>
        private Uri ResolveWordAddInAttachment()
        {
            return !Uri.TryCreate(CacheFilePath, UriKind.Absolute, out Uri uri) ?
                   new Uri(UriString) :
                   CacheFilePath is null ? null : new Uri(CacheFilePath);
        }

        /// <summary>
        /// Sync-folder paths are stored with environment variables collapsed and are expanded again
        /// here. An empty expansion falls back to the plain path kept in FallbackUriString.
        /// </summary>
        private Uri ResolveAbsoluteFileUri()
        {
            var uriString = UriString;
            if (SyncFolderType != SyncFolderType.None)
            {
                uriString = Environment.ExpandEnvironmentVariables(UriString);
                if (string.IsNullOrEmpty(uriString))
                {
                    uriString = FallbackUriString;
                }
            }
            return !Uri.TryCreate(uriString, UriKind.Absolute, out Uri uri) ? null : uri;
        }

        private Uri ResolveRemoteUri()
        {
            return !Uri.TryCreate(UriString, UriKind.Absolute, out Uri uriRemote) ? null : uriRemote;
        }

        /// <summary>
        /// Retries a failed attach or caching run. It needs a bound entity, IsRetryPossible and the
        /// Error flag; it clears the flag and then acts on the remaining status.
        /// </summary>
        public void PerformRetry()
        {
            if (ParentInternal?.CitaviEntity?.IsBound is not true)
            {
                return;
            }

            if (!IsRetryPossible)
            {
                return;
            }

            if (!LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
            {
                return;
            }

            // reset error
            LinkedResourceStatus &= ~LinkedResourceStatus.Error;
            switch (LinkedResourceStatus)
            {
                case LinkedResourceStatus.Attaching:
                    // An entity that the persistence manager reports as Unchanged is tracked as
                    // Added again.
                    if (ParentInternal.CitaviEntity.Project.PersistenceManager?.GetEntityState(ParentInternal.CitaviEntity)?.HasFlag(Breeze.ContextProvider.EntityState.Unchanged) is true)
                    {
                        ParentInternal.CitaviEntity.Project.PersistenceManager.TrackAdded(ParentInternal.CitaviEntity);
                    }

                    // Re-Attach the file
                    var task = GetAttachingTask();
                    // When no task exists, AttachAsync runs again with isRetry so it passes its
                    // guard. In a cloud project the type returns to AbsoluteFileUri first, so the
                    // upload path runs again from the local path still held in UriString.
                    if (task == null)
                    {
                        if (ParentInternal.CitaviEntity.Project.ProjectType == ProjectType.DesktopCloud)
                        {
                            LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                        }
                        AttachAsync(true);
                    }
                    else
                    {
                        // An existing task is started again as it is.
                        task.Start();
                    }
                    break;

                case LinkedResourceStatus.Attached:
                    // For an attached resource the failure was in caching. An existing caching
                    // task is run again; otherwise CacheAsync starts a new one without being
                    // awaited.
                    var cachingTask = GetCachingTask(false);
                    if (cachingTask == null)
                    {
                        // create new caching task
                        _ = CacheAsync();
                    }
                    else
                    {
                        // run existing caching task again
                        cachingTask.Start();
                    }
                    break;
            }
            // The parent is notified for every status, including when neither branch applied.
            ParentInternal.NotifyChange(false, true);
        }

        /// <summary>
        /// Completion callback for attaching; uriString is the address or path that the finished
        /// work produced.
        /// </summary>
        internal void SetAttachingCompleted(string uriString)
        {
            lock (_detachLock)
            {
                Telemetry.TrackTrace($"LinkedResource.{nameof(SetAttachingCompleted)}:");
                // Type and address change below, so the memo and the pending action are reset
                // first.
                _fullUriString = null;
                AttachmentAction = AttachmentAction.None;

                switch (ParentInternal.CitaviEntity.Project.ProjectType)
                {
                    // Cloud projects complete in two steps. A first call moves Attaching to
                    // WaitingForServerTransaction, and a second moves that to Attached; both store
                    // the reported address.
                    case ProjectType.DesktopCloud:
                        switch (LinkedResourceStatus)
                        {
                            case LinkedResourceStatus.Attaching:
                                // File attached (upload only)
                                LinkedResourceStatus = LinkedResourceStatus.WaitingForServerTransaction;
                                UriString = uriString;
                                ParentInternal.NotifyChange(true, false);
                                break;
                            case LinkedResourceStatus.WaitingForServerTransaction:
                                LinkedResourceStatus = LinkedResourceStatus.Attached;
                                UriString = uriString;
                                ParentInternal.NotifyChange(false, false);
                                break;
                            // Unknown at completion is handled as an undo. The address becomes an
                            // absolute file link with Move, and AttachAsync runs again, which in a
                            // cloud project starts a new upload unless the resource is a local
                            // file link.
                            case LinkedResourceStatus.Unknown:
                                // Undo => local link
                                LinkedResourceType = LinkedResourceType.AbsoluteFileUri;
                                AttachmentAction = AttachmentAction.Move;
                                UriString = uriString;
                                AttachAsync();
                                break;
                        }
                        break;

                    case ProjectType.DesktopSQLite:
                    case ProjectType.DesktopSqlServer:
                        if (LinkedResourceStatus == LinkedResourceStatus.Attaching)
                        {
                            // The imported file is stored by file name only: a result path ending
                            // in Attachments\a (2).pdf leaves a (2).pdf, which
                            // ResolveAttachmentFile combines with the parent's folder.
                            LinkedResourceStatus = LinkedResourceStatus.Attached;
                            OriginalString = null;
                            UriString = Path.GetFileName(uriString);
                            LinkedResourceType = LinkedResourceType.AttachmentFile;
                            AttachmentFolderWasInFallbackMode = ParentInternal.CitaviEntity.Project.Addresses.IsAttachmentsFolderInFallbackMode;
                            ParentInternal.NotifyChange(true, true);
                        }
                        else
                        {
                            // If the resource is no longer Attaching, the produced file is not
                            // adopted but handed to the recycle bin task.
                            if (Telemetry.GetCurrentScope() is TelemetryScope.ClientWordAddin)
                            {
                                Telemetry.TrackTrace($"MoveFileToRecycleBinTask triggered with Stacktrace: {System.Environment.StackTrace}");
                            }
                            Telemetry.TrackTrace($"LinkedResource.{nameof(SetAttachingCompleted)}:MoveFileToRecycleBinTask.Start");
                            new MoveFileToRecycleBinTask(ParentInternal.CitaviEntity.Project, uriString).Start();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The Error flag is added to the existing status, so an import reads as Attaching plus
        /// Error. GetAttachingTask and the exact-status checks no longer see it as attaching, and
        /// AttachAsync's guard blocks it. PerformRetry can then clear the flag and find Attaching
        /// again.
        /// </summary>
        internal void SetAttachingFailed(string message = null, Exception exception = null)
        {
            LinkedResourceStatus |= LinkedResourceStatus.Error;
            ErrorMessage = message;
            Exception = exception;
            // A file over the size limit would fail the same way again, so retries are disabled.
            if (Exception is MaxAttachmentSizeExceededException)
            {
                IsRetryPossible = false;
            }

            // For a Reference parent, retries are disabled as well. The original CoverPath value
            // recorded in the pending change is removed; if there is no such entry and the
            // reference is newly added, its cover path field is cleared.
            if (ParentInternal.CitaviEntity is Reference reference)
            {
                IsRetryPossible = false;
                if (ParentInternal.CitaviEntity.Project.PersistenceManager.LiveMap.TryGetValue(ParentInternal.CitaviEntity, out var change))
                {
                    if (change.OriginalValuesMap.ContainsKey("CoverPath"))
                    {
                        Telemetry.TrackTrace($"{nameof(LinkedResource)}.{nameof(SetAttachingFailed)}:change.OriginalValuesMap.Remove");
                        change.OriginalValuesMap.Remove("CoverPath");
                    }
                    else if (change.EntityState.HasFlag(EntityState.Added))
                    {
                        reference._coverPath = null;
                    }
                }
            }
            ParentInternal.NotifyChange(false, false);
        }

        /// <summary>
        /// Accepted only for the two remote types; a resource that has become another type in the
        /// meantime ignores the report.
        /// </summary>
        internal void SetCachingCompleted(string cacheFilePath)
        {
            lock (_detachLock)
            {
                switch (LinkedResourceType)
                {
                    case LinkedResourceType.AttachmentRemote:
                    case LinkedResourceType.RemoteUri:
                        CacheFilePath = cacheFilePath;
                        CachingStatus = CachingStatus.Available;
                        ParentInternal.NotifyChange(false, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the cache path. A remote attachment goes back to Waiting with the Error flag, so
        /// StartCacheAsync routes it through PerformRetry. A remote address simply waits for the
        /// next attempt.
        /// </summary>
        internal void SetCachingFailed()
        {
            lock (_detachLock)
            {
                CacheFilePath = null;
                switch (LinkedResourceType)
                {
                    case LinkedResourceType.AttachmentRemote:
                        CachingStatus = CachingStatus.Waiting;
                        LinkedResourceStatus |= LinkedResourceStatus.Error;
                        ParentInternal.NotifyChange(false, true);
                        break;

                    case LinkedResourceType.RemoteUri:
                        CachingStatus = CachingStatus.Waiting;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets only the path; CachingStatus is left as it is.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void SetWAICacheFilePath(string path)
        {
            this.CacheFilePath = path;
        }

        /// <summary>
        /// Valid only for a remote attachment in exactly the Attaching state. Caching starts over
        /// at Waiting, because the new address has no local copy yet.
        /// </summary>
        internal void SetCloudCopyAttachingCompleted(string uriString)
        {
            if (LinkedResourceType != LinkedResourceType.AttachmentRemote || LinkedResourceStatus != LinkedResourceStatus.Attaching)
            {
                throw new InvalidOperationException();
            }

            LinkedResourceStatus = LinkedResourceStatus.Attached;
            CachingStatus = CachingStatus.Waiting;
            UriString = uriString;
            ParentInternal.NotifyChange(false, true);
        }

        /// <summary>
        /// Writes the in-memory Metadata back into the file for file links. For remote attachments
        /// it writes into the cache copy and then passes the resolved address to
        /// SetMetadataForRemoteAttachmentAsync. Other types do nothing.
        /// </summary>
        public async Task SetMetadataAsync(CancellationToken cancellationToken)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    SetMetadataForFileUri(Resolve());
                    break;

                case LinkedResourceType.AttachmentRemote:
                    if (CachingStatus == CachingStatus.Available)
                    {
                        SetMetadataForCacheFile(CacheFilePath);
                    }
                    await SetMetadataForRemoteAttachmentAsync(Resolve());
                    break;
            }
        }

        /// <summary>
        /// Merges Metadata into the cache file's stored metadata while keeping the file's
        /// ContentDisposition and ContentType entries. The file is written only when something
        /// differs.
        /// </summary>
        private void SetMetadataForCacheFile(string cacheFilePath)
        {
            var cacheFile = new FileInfo(cacheFilePath);
            var metadata = cacheFile.GetMetadata() ?? new Dictionary<string, string>();
            metadata.TryGetValue("ContentDisposition", out string cacheFileContentDisposition);
            metadata.TryGetValue("ContentType", out string cacheFileContentType);
            // The two property keys are set aside, matched case-insensitively, so that only user
            // metadata is compared.
            metadata = metadata
                .Where(pair => !pair.Key.Equals("ContentDisposition", StringComparison.OrdinalIgnoreCase) && !pair.Key.Equals("ContentType", StringComparison.OrdinalIgnoreCase))
                .ToDictionary(pair => pair.Key, pair => pair.Value);

            bool changed = false;
            // Iterates over a snapshot, because entries change during the loop. For example, with
            // file entries a=1, b=2 and Metadata a=3, c=4, a becomes 3 and b is removed here, and
            // c is added in the next loop. The file is then written with a=3, c=4 plus its two
            // property keys.
            foreach (var keyValuePair in metadata.ToList())
            {
                if (Metadata.TryGetValue(keyValuePair.Key, out var value))
                {
                    if (!keyValuePair.Value.Equals(value, StringComparison.Ordinal))
                    {
                        metadata[keyValuePair.Key] = value;
                        changed = true;
                    }
                }
                else
                {
                    metadata.Remove(keyValuePair.Key);
                    changed = true;
                }
            }

            foreach (var keyValuePair in Metadata.Where(pair => !metadata.ContainsKey(pair.Key)))
            {
                metadata[keyValuePair.Key] = keyValuePair.Value;
                changed = true;
            }

            if (changed)
            {
                // The property entries are put back only when the file is rewritten anyway.
                if (cacheFileContentDisposition != null)
                {
                    metadata["ContentDisposition"] = cacheFileContentDisposition;
                }
                if (cacheFileContentType != null)
                {
                    metadata["ContentType"] = cacheFileContentType;
                }
                cacheFile.SetMetadata(metadata);
            }
        }

        /// <summary>
        /// Replaces the file's metadata with the in-memory set.
        /// </summary>
        private void SetMetadataForFileUri(Uri fileUri)
        {
            fileUri.GetFileInfo().SetMetadata(Metadata);
        }

        private async Task SetMetadataForRemoteAttachmentAsync(Uri remoteAttachmentUri)
        {
            await Task.Delay(100);
            throw new NotImplementedException("SetMetadataForRemoteAttachmentAsync needs implementation.");
        }

        /// <summary>
        /// Applies Properties: a file link may be renamed to match them, and a remote attachment's
        /// cache copy gets updated entries before the resolved address is passed on.
        /// </summary>
        public async Task SetPropertiesAsync(CancellationToken cancellationToken)
        {
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    SetPropertiesForFileUri(Resolve());
                    break;

                case LinkedResourceType.AttachmentRemote:
                    if (CachingStatus == CachingStatus.Available)
                    {
                        SetPropertiesForCacheFile(CacheFilePath);
                    }
                    await SetPropertiesForRemoteAttachmentAsync(Resolve());
                    break;
            }
        }

        /// <summary>
        /// Writes content disposition and content type as the blob's HTTP headers. Nothing is sent
        /// when properties were never created or hold neither a file name nor a content type. The
        /// file name is not part of the headers.
        /// </summary>
        private async Task SetPropertiesForBlobAsync(BlockBlob blob, CancellationToken cancellationToken)
        {
            if (_properties == null || (string.IsNullOrEmpty(Properties.FileName) && string.IsNullOrEmpty(Properties.ContentType)))
            {
                return;
            }

            var headers = new BlobHttpHeaders()
            {
                ContentDisposition = Properties.ContentDisposition,
                ContentType = Properties.ContentType,
            };
            await blob.SetHttpHeadersAsync(headers, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Brings the cache file's ContentDisposition and ContentType entries in line with
        /// Properties. An empty property removes its entry and a differing value replaces it, but
        /// an entry the file lacks is not added. The file is written only when something changed.
        /// </summary>
        internal void SetPropertiesForCacheFile(string cacheFilePath)
        {
            var cacheFile = new FileInfo(cacheFilePath);
            var metadata = cacheFile.GetMetadata() ?? new Dictionary<string, string>();

            bool requireUpdateCacheFile = false;
            if (string.IsNullOrEmpty(Properties.ContentDisposition))
            {
                if (metadata.ContainsKey(nameof(Properties.ContentDisposition)))
                {
                    metadata.Remove(nameof(Properties.ContentDisposition));
                    requireUpdateCacheFile = true;
                }
            }
            else
            {
                if (metadata.TryGetValue(nameof(Properties.ContentDisposition), out string value) && !value.Equals(Properties.ContentDisposition, StringComparison.Ordinal))
                {
                    metadata[nameof(Properties.ContentDisposition)] = Properties.ContentDisposition;
                    requireUpdateCacheFile = true;
                }
            }

            if (string.IsNullOrEmpty(Properties.ContentType))
            {
                if (metadata.ContainsKey(nameof(Properties.ContentType)))
                {
                    metadata.Remove(nameof(Properties.ContentType));
                    requireUpdateCacheFile = true;
                }
            }
            else
            {
                if (metadata.TryGetValue(nameof(Properties.ContentType), out string value) && !value.Equals(Properties.ContentType, StringComparison.Ordinal))
                {
                    metadata[nameof(Properties.ContentType)] = Properties.ContentType;
                    requireUpdateCacheFile = true;
                }
            }

            if (requireUpdateCacheFile)
            {
                cacheFile.SetMetadata(metadata);
            }
        }

        /// <summary>
        /// Renames the linked file to match Properties: to FileName when that differs, otherwise to
        /// the extension derived from ContentType. For example, a.txt with content type
        /// application/pdf and no file name becomes a.pdf.
        /// </summary>
        private void SetPropertiesForFileUri(Uri fileUri)
        {
            if (_properties == null || (string.IsNullOrEmpty(Properties.FileName) && string.IsNullOrEmpty(Properties.ContentType)))
            {
                return;
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AbsoluteFileUri:

                    var file = fileUri.GetFileInfo();
                    string fileName = null;
                    string newPath;
                    if (!string.IsNullOrEmpty(Properties.FileName) && !file.Name.Equals(Properties.FileName, StringComparison.Ordinal))
                    {
                        fileName = Properties.FileName;
                    }
                    else if (!string.IsNullOrEmpty(Properties.ContentType))
                    {
                        string extension = MimeTypesMap.GetExtension(Properties.ContentType);
                        if (!string.IsNullOrEmpty(extension))
                        {
                            extension = extension.TrimStart('.');
                            if (!extension.Equals(file.Extension.TrimStart('.'), StringComparison.Ordinal))
                            {
                                fileName = Path.ChangeExtension(file.Name, extension);
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(fileName))
                    {
                        return;
                    }

                    // A case-only change, such as a.PDF to a.pdf, first moves the file to a random
                    // name in the same folder, because a case-insensitive file system treats both
                    // names as the same file.
                    if (file.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        newPath = Path2.GetUniqueFilePath(file.Directory, Path.GetRandomFileName());
                        file.MoveTo(newPath);
                    }
                    else
                    {
                        newPath = file.FullName;
                    }

                    // GetUniqueFilePath picks the final name within the folder, and File.Move
                    // renames from the original or temporary path.
                    fileName = Path2.GetUniqueFilePath(file.Directory, fileName);
                    File.Move(newPath, fileName);
                    OriginalString = null;
                    // An absolute link stores the new full path.
                    UriString = fileName;
                    ParentInternal.NotifyChange(true, true);

                    break;

                // Attachment files and relative links are renamed the same way; only the stored
                // address differs, being made relative through the project addresses.
                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.RelativeFileUri:

                    file = fileUri.GetFileInfo();
                    fileName = null;
                    if (!string.IsNullOrEmpty(Properties.FileName) && !file.Name.Equals(Properties.FileName, StringComparison.Ordinal))
                    {
                        fileName = Properties.FileName;
                    }
                    else if (!string.IsNullOrEmpty(Properties.ContentType))
                    {
                        string extension = MimeTypesMap.GetExtension(Properties.ContentType);
                        if (!string.IsNullOrEmpty(extension))
                        {
                            extension = extension.TrimStart('.');
                            if (!extension.Equals(file.Extension.TrimStart('.'), StringComparison.Ordinal))
                            {
                                fileName = Path.ChangeExtension(file.Name, extension);
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(fileName))
                    {
                        return;
                    }

                    if (file.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        newPath = Path2.GetUniqueFilePath(file.Directory, Path.GetRandomFileName());
                        file.MoveTo(newPath);
                    }
                    else
                    {
                        newPath = file.FullName;
                    }

                    fileName = Path2.GetUniqueFilePath(file.Directory, fileName);
                    File.Move(newPath, fileName);
                    OriginalString = null;
                    UriString = ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(fileName).ToString();
                    ParentInternal.NotifyChange(true, true);
                    break;
            }
        }

        private async Task SetPropertiesForRemoteAttachmentAsync(Uri remoteAttachmentUri)
        {
            await Task.Delay(100);
            throw new NotImplementedException("SetPropertiesForRemoteAttachmentAsync needs implementation.");
        }

        internal void UpdateRelativeUri(Uri oldBaseUri, Uri newBaseUri)
        {
            if (LinkedResourceType != LinkedResourceType.RelativeFileUri)
            {
                return;
            }

            // Without an old base, the current resolution (cache included) gives the absolute
            // target.
            var uri = oldBaseUri == null ? Resolve() : new Uri(oldBaseUri, UriString);
            // Without a new base, the project addresses produce the relative form. An explicit
            // base goes through MakeRelativeUri and then the project's Unescape extension.
            UriString = newBaseUri == null ? ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(uri).ToString() : newBaseUri.MakeRelativeUri(uri).Unescape(UriKind.Relative).ToString();
        }

        /// <summary>
        /// Stores an address, optionally made relative through the project addresses, and notifies
        /// the parent only when the stored text changes. Storing the same path twice notifies once.
        /// </summary>
        internal void UpdateUriString(string uriString, bool makeRelativeUri = false)
        {
            var newUriString = string.Empty;

            if (makeRelativeUri)
            {
                newUriString = ParentInternal.CitaviEntity.Project.Addresses.MakeRelativeUri(uriString).ToString();
            }
            else
            {
                newUriString = uriString;
            }

            if (UriString == newUriString)
            {
                return;
            }

            UriString = newUriString;
            ParentInternal.NotifyChange(true, true);
        }

        public override string ToString()
        {
            return ToString(UriFormatStyle.Auto, false);
        }

        /// <summary>
        /// Converts this instance to a <see cref="string"/> in the requested style.
        /// </summary>
        /// <returns>Returns the status text, the file name or the address of this instance.</returns>
        public string ToString(UriFormatStyle style, bool ignoreStatus = false)
        {
            // Unless ignoreStatus is set, the status text takes precedence over the address.
            // Attaching and waiting show fixed texts. Any other status with the Error flag,
            // including Attaching plus Error, shows ErrorMessage.
            if (!ignoreStatus)
            {
                switch (LinkedResourceStatus)
                {
                    case LinkedResourceStatus.Attaching:
                        return Strings.LinkedResourceAttachmentAttaching;

                    case LinkedResourceStatus.WaitingForServerTransaction:
                        return Strings.LinkedResourceAttachmentWaitingForServerTransaction;

                    default:
                        if (LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
                        {
                            return ErrorMessage;
                        }
                        break;
                }
            }

            switch (LinkedResourceType)
            {
                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RemoteUri:
                    // Compact shows the stored text; other styles format the freshly resolved Uri.
                    return style == UriFormatStyle.Compact ? UriString : Resolve(true).ToString(style);

                case LinkedResourceType.AttachmentFile:
                case LinkedResourceType.RelativeFileUri:
                    // For attachment files and relative links, every style up to Compact in enum
                    // order shows the stored text.
                    return style <= UriFormatStyle.Compact ? UriString : Resolve(true).ToString(style);

                case LinkedResourceType.AttachmentRemote:
                    string text = string.Empty;
                    // When offline and without fetched attributes, a remote attachment is shown by
                    // name only if a cache copy exists.
                    if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected && !(_attributesFetched))
                    {
                        RefreshCachingStatus();
                        if (CachingStatus != CachingStatus.Available)
                        {
                            return Strings.LinkedResourceOfflineNotAvailable;
                        }
                    }

                    if (style == UriFormatStyle.ToTitleString)
                    {
                        text = Resolve(true).ToString(style);
                    }
                    else
                    {
                        // This may read the cache copy or the blob to get the file name. The
                        // stored address is shown when no name is known.
                        FetchAttributes();
                        text = string.IsNullOrEmpty(Properties.FileName) ? UriString : Properties.FileName;
                    }

                    return text;

                case LinkedResourceType.Empty:
                    return string.Empty;

                default:
                    // Text links and any other type show the original text.
                    return OriginalString;
            }
        }

        /// <summary>
        /// Renames this instance.
        /// </summary>
        /// <param name="fileName">The new filename.</param>
        public void Rename(string fileName, bool allowSameFilenameCloud = false)
        {
            // Renames the underlying file, or for remote attachments only the file name in
            // Properties. Every branch except an unchanged name ends by marking the entity
            // modified and notifying the parent, even when the file was not found.
            switch (LinkedResourceType)
            {
                case LinkedResourceType.AttachmentRemote:
                    RefreshCachingStatus();
                    FetchAttributes();
                    if (fileName == Properties.FileName)
                    {
                        //same name, return as there is nothing to do
                        return;
                    }

                    // Unless allowSameFilenameCloud is set, the name goes through the parent's
                    // CreateUniqueAttachmentFile with the current naming mode.
                    Properties.FileName = allowSameFilenameCloud ? fileName : ParentInternal.CreateUniqueAttachmentFile(fileName, AttachmentNaming);
                    ParentInternal.CitaviEntity.Project.PersistenceManager.TrackModified(ParentInternal.CitaviEntity, LocationPropertyDescriptor.Address.PropertyId);

                    // A cache copy gets the new properties written into its metadata.
                    if (CachingStatus == CachingStatus.Available)
                    {
                        SetPropertiesForCacheFile(CacheFilePath);
                    }
                    ParentInternal.NotifyChange(false, true);
                    break;

                case LinkedResourceType.AttachmentFile:
                    string sourceFileName = Resolve(true).GetLocalPathSafe();
                    if (File.Exists(sourceFileName))
                    {
                        var file = new FileInfo(sourceFileName);
                        // An identical name ends the rename without marking anything modified.
                        if (Path.GetFileName(sourceFileName).Equals(fileName, StringComparison.Ordinal))
                        {
                            //same name, return as there is nothing to do
                            return;
                        }
                        else if (Path.GetFileName(sourceFileName).Equals(fileName, StringComparison.OrdinalIgnoreCase))
                        {
                            // in the case of case only renames, rename the file to a different name.
                            sourceFileName = Path.Combine(file.DirectoryName, Path.GetRandomFileName());
                            file.MoveTo(sourceFileName); //insensitive filesystems can't move the file anywhere else so move it to a GUID (random file name) instead
                            file = new FileInfo(sourceFileName);
                        }

                        // The final name is made unique in the parent's folder, and UriString
                        // stores just the file name, as for other attachment files. Renaming
                        // paper.pdf to Paper.pdf goes through a random temporary name first.
                        fileName = Path2.GetUniqueFilePath(new DirectoryInfo(ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(ParentInternal.CitaviFolder)), fileName);
                        file.MoveTo(fileName); //do actual file move (rename)

                        UriString = Path.GetFileName(fileName);
                    }
                    break;

                case LinkedResourceType.AbsoluteFileUri:
                case LinkedResourceType.RelativeFileUri:
                    sourceFileName = Resolve(true).GetLocalPathSafe();
                    if (File.Exists(sourceFileName))
                    {
                        var file = new FileInfo(sourceFileName);
                        if (Path.GetFileName(sourceFileName).Equals(fileName, StringComparison.Ordinal))
                        {
                            //same name, return as there is nothing to do
                            return;
                        }
                        else if (Path.GetFileName(sourceFileName).Equals(fileName, StringComparison.OrdinalIgnoreCase))
                        {
                            // in the case of case only renames, rename the file to a different name.
                            sourceFileName = Path.Combine(file.DirectoryName, Path.GetRandomFileName());
                            file.MoveTo(sourceFileName); //insensitive filesystems can't move the file anywhere else so move it to a GUID (random file name) instead
                            file = new FileInfo(sourceFileName);
                        }

                        // For file links, uniqueness is checked in the file's own folder and
                        // UriString receives the full new path.
                        fileName = Path2.GetUniqueFilePath(new DirectoryInfo(Path.GetDirectoryName(sourceFileName)), fileName);
                        file.MoveTo(fileName); //do actual file move (rename)
                        UriString = fileName;
                    }
                    break;

                default:
                    // Remote addresses, text and empty links cannot be renamed.
                    throw new NotSupportedException($"Can not rename {nameof(LinkedResource)} of type: {LinkedResourceType.ToString()}");
            }

            ParentInternal.CitaviEntity.Project.PersistenceManager.TrackModified(ParentInternal.CitaviEntity, LocationPropertyDescriptor.Address.PropertyId);
            ParentInternal.NotifyChange(false, true);
        }

        /// <summary>
        /// Returns ToString's text, so an attaching or failed resource converts to its status text
        /// rather than its address.
        /// </summary>
        public static implicit operator string(LinkedResource linkedResource)
        {
            return linkedResource.ToString();
        }

        /// <summary>
        /// Parses the string like the single-argument constructor; the result has no parent.
        /// </summary>
        public static implicit operator LinkedResource(string address)
        {
            return new LinkedResource(address);
        }

        #endregion

        #region DataContract Properties

        /// <summary>
        /// Not written to the database. The getter includes the generic unknown-error text when the
        /// Error flag is set without a message.
        /// </summary>
        [CitaviDataMember(Database = false)]
        private string DataContractErrorMessage { get => ErrorMessage; set => ErrorMessage = value; }

        /// <summary>
        /// Type, original string, address and status are written in every context. These private
        /// accessors exist for serialization.
        /// </summary>
        [CitaviDataMember]
        private LinkedResourceType DataContractLinkedResourceType { get => LinkedResourceType; set => LinkedResourceType = value; }

        [CitaviDataMember]
        private string DataContractOriginalString { get => OriginalString; set => OriginalString = value; }

        [CitaviDataMember]
        private string DataContractUriString { get => UriString; set => UriString = value; }

        [CitaviDataMember]
        private LinkedResourceStatus DataContractLinkedResourceStatus { get => LinkedResourceStatus; set => LinkedResourceStatus = value; }

        /// <summary>
        /// Not written to the database. Reading it during serialization creates an empty Properties
        /// instance when none existed.
        /// </summary>
        [CitaviDataMember(Database = false)]
        private LinkedResourceProperties DataContractProperties { get => Properties; set => Properties = value; }

        [CitaviDataMember(Breeze = false)]
        [DefaultValue(typeof(SyncFolderType), "None")]
        public SyncFolderType DataContractSyncFolderType
        {
            get => SyncFolderType;
            set => SyncFolderType = value;
        }

        [CitaviDataMember(Breeze = false)]
        [DefaultValue(false)]
        public bool DataContractIsLocalCloudProjectFileLink
        {
            get => IsLocalCloudProjectFileLink;
            set => IsLocalCloudProjectFileLink = value;
        }

        [CitaviDataMember(Database = false)]
        public bool DataContractIsCloudRestore { get => IsCloudRestore; set => IsCloudRestore = value; }

        [CitaviDataMember(Database = false)]
        public bool DataContractIsCloudCopy { get => IsCloudCopy; set => IsCloudCopy = value; }

        /// <summary>
        /// Reading resolves the full address, which for a cloud attachment checks the access token.
        /// Writing fills the memo directly, so a deserialized value is returned until the memo is
        /// cleared.
        /// </summary>
        [EntitiesDataMember]
        public string DataContractFullUriString { get => FullUriString; set => _fullUriString = value; }

        [CitaviDataMember(Breeze = false)]
        public string DataContractFallbackUriString { get => FallbackUriString; set => FallbackUriString = value; }

        /// <summary>
        /// Keeps a pending Copy or Move across serialization, so a deserialized resource still
        /// knows what AttachAsync should do with its file.
        /// </summary>
        [EntitiesDataMember]
        public AttachmentAction DataContractAttachmentAction { get => AttachmentAction; set => AttachmentAction = value; }

        [CitaviDataMember(Breeze = false)]
        [DefaultValue(false)]
        public bool DataContractAttachmentFolderWasInFallbackMode { get => AttachmentFolderWasInFallbackMode; set => AttachmentFolderWasInFallbackMode = value; }
        #endregion
    }
}
