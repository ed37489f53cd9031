/*
 * Saves a project's pending changes to the cloud through a web API. SaveChangesAsync first pulls
 * or reconciles other users' changes through the lazily created multi-user manager. It then widens
 * dirty rich-text property groups and serializes the change map with the current changeset into a
 * temp file. That file is posted directly or, when it is large or deletes many entities, uploaded
 * gzipped as a blob and handed to a background web job. The returned changeset becomes the
 * project's new one, and remote attachments waiting on the server are marked completed or failed.
 * OnSaveException decides which failures are retried, and _divergenceRecoveryBaseline carries the
 * first save's changeset across retries.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Breeze.ContextProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ApplicationInsights = ZenlaNia.ApplicationInsights.Telemetry;
using Strings = ZenlaNia.Resources.Strings;
using Environ = System.Environment;
using System.IO;
using System.Text.RegularExpressions;
using System.IO.Compression;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Specialized;

namespace ZenlaNia.Citavi.Persistence
{
    /// <summary>
    /// Cloud variant of DesktopProjectSaver that replaces consolidation, change-map filling, retry
    /// decisions and the save call itself.
    /// </summary>
    internal class DesktopCloudProjectSaver : DesktopProjectSaver
    {
        private DesktopCloudMultiUserManager _multiUserManager;
        protected override DesktopMultiUserManager MultiUserManager
        {
            // Created on first access for this saver's project; LazyInitializer stores only one
            // instance even if two threads reach this getter at once.
            get { return LazyInitializer.EnsureInitialized(ref _multiUserManager, () => new DesktopCloudMultiUserManager(Project)); }
        }

        public DesktopCloudProjectSaver(Project project) : base(project)
        { }

        public Progress<PercentageAndTextProgressInfo> Progress { get; set; }

        /// <summary>
        /// Unlike the database saver, this doesn't call the base consolidation and completes
        /// synchronously. Each ToList takes a snapshot of the matching modified entries before any
        /// of them is changed.
        /// </summary>
        protected override Task ConsolidateAsync(CancellationToken cancellationToken)
        {
            // Consolidate Abstracts, Evaluations or TableOfContents in Projects Saved in the Cloud
            // to ensure Complexity Values and SourceTextFormats are set right.

            foreach (var pair in Project.PersistenceManager.ChangeMap
                                        .OfKeyType<KnowledgeItem>()
                                        .Where(item => item.EntityChange.EntityState == EntityState.Modified)
                                        .ToList())
            {
                // Any one of the three text forms being dirty marks all five text properties
                // dirty. For example, an edit that only dirtied TextRtf also sends Text, TextHtml,
                // TextComplexity and TextSourceTextFormat. Items with none of the three dirty are
                // skipped.
                if (!pair.EntityChange.IsDirty(KnowledgeItemPropertyId.Text) &&
                    !pair.EntityChange.IsDirty(KnowledgeItemPropertyId.TextRtf) &&
                    !pair.EntityChange.IsDirty(KnowledgeItemPropertyId.TextHtml))
                    continue;

                pair.EntityChange.SetDirty(KnowledgeItemPropertyId.Text, null);
                pair.EntityChange.SetDirty(KnowledgeItemPropertyId.TextRtf, null);
                pair.EntityChange.SetDirty(KnowledgeItemPropertyId.TextHtml, null);
                pair.EntityChange.SetDirty(KnowledgeItemPropertyId.TextComplexity, null);
                pair.EntityChange.SetDirty(KnowledgeItemPropertyId.TextSourceTextFormat, null);
            }

            foreach (var pair in Project.PersistenceManager.ChangeMap
                                        .OfKeyType<Reference>()
                                        .Where(item => item.EntityChange.EntityState == EntityState.Modified)
                                        .ToList())
            {
                // The same rule is applied separately to each of the three groups Abstract,
                // Evaluation and TableOfContents, so a dirty member in one group marks only that
                // group's five properties dirty.
                if (pair.EntityChange.IsDirty(ReferencePropertyId.Abstract) ||
                    pair.EntityChange.IsDirty(ReferencePropertyId.AbstractRtf) ||
                    pair.EntityChange.IsDirty(ReferencePropertyId.AbstractHtml))
                {
                    pair.EntityChange.SetDirty(ReferencePropertyId.Abstract, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.AbstractRtf, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.AbstractHtml, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.AbstractComplexity, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.AbstractSourceTextFormat, null);
                }

                if (pair.EntityChange.IsDirty(ReferencePropertyId.Evaluation) ||
                    pair.EntityChange.IsDirty(ReferencePropertyId.EvaluationRtf) ||
                    pair.EntityChange.IsDirty(ReferencePropertyId.EvaluationHtml))
                {
                    pair.EntityChange.SetDirty(ReferencePropertyId.Evaluation, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.EvaluationRtf, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.EvaluationHtml, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.EvaluationComplexity, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.EvaluationSourceTextFormat, null);
                }

                if (pair.EntityChange.IsDirty(ReferencePropertyId.TableOfContents) ||
                    pair.EntityChange.IsDirty(ReferencePropertyId.TableOfContentsRtf) ||
                    pair.EntityChange.IsDirty(ReferencePropertyId.TableOfContentsHtml))
                {
                    pair.EntityChange.SetDirty(ReferencePropertyId.TableOfContents, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.TableOfContentsRtf, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.TableOfContentsHtml, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.TableOfContentsComplexity, null);
                    pair.EntityChange.SetDirty(ReferencePropertyId.TableOfContentsSourceTextFormat, null);
                }
            }

            return Task.CompletedTask;
        }

        protected override void FillChangeMapFromLiveMap()
        {
            // Takes every live entry that isn't detached and orders it by entity state index, then
            // by the type's save order index. After that, references without a ParentReference
            // come before those with one, since false sorts ahead of true.
            Project.PersistenceManager.ChangeMap = ChangeMapUtility.Clone(Project.PersistenceManager.LiveMap
                                                                                 .Where(pair => !pair.Value.EntityState.HasFlag(EntityState.Detached))
                                                                                 .OrderBy(pair => DbProjectSaver.GetEntityStateOrderIndex(pair.Value.EntityState))
                                                                                 .ThenBy(pair => DbProjectSaver.GetSaveOrderIndex(pair.Key.GetType()))
                                                                                 .ThenBy(pair => pair.Key is Reference reference && reference.ParentReference != null));
        }

        // 128k changes, 500 deletions
        private const int MaxLengthForDirectSaveCall = 131072;
        private const int MaxDeletedEntitiesForDirectSaveCall = 500;
        private const int MaxWebJobFaultRetries = 2;

        /// <summary>
        /// For example, a serialized length of 200,000 bytes exceeds 131,072 and selects the web
        /// job path. A 10,000-byte bundle also goes there if the change map holds 501 deleted
        /// entries.
        /// </summary>
        private bool IsLargeChangesetRequired(long jsonLength)
        {
            if (jsonLength > MaxLengthForDirectSaveCall) return true;
            if (Project.PersistenceManager.ChangeMap.Where(pair => pair.Value.EntityState == EntityState.Deleted).Count() > MaxDeletedEntitiesForDirectSaveCall) return true;
            return false;
        }

        /// <summary>
        /// Forbidden and Gone end the save with specific exceptions instead of a retry decision,
        /// and RequestEntityTooLarge is not retried. Other web API errors and all other exceptions
        /// retry while retryCounter is at most 5, and web job failures while it is at most
        /// MaxWebJobFaultRetries. So a web job fault at counter 3 stops, while a generic error at 3
        /// retries.
        /// </summary>
        internal override void OnSaveException(Exception x, int retryCounter, out bool retrySave)
        {
            switch (x)
            {
                case CitaviWebApiException cwe:
                    switch (cwe.Response.StatusCode)
                    {
                        case HttpStatusCode.Forbidden:
                            throw new CloudSaveForbiddenException();

                        case HttpStatusCode.Gone:
                            throw new CloudProjectNotFoundException(Project.Key);

                        case HttpStatusCode.RequestEntityTooLarge:
                            // Don't retry since we would just repeat the same large load that is too large and fail again.
                            retrySave = false;
                            break;

                        default:
                            retrySave = retryCounter <= 5;
                            break;
                    }
                    break;

                case CitaviWebJobException cw:
                    retrySave = retryCounter <= MaxWebJobFaultRetries;
                    break;

                default:
                    retrySave = retryCounter <= 5;
                    break;
            }
        }

        /// <summary>
        /// Only for retries. We have no divergence recovery point to compare against on the first save.
        /// </summary>
        private long? _divergenceRecoveryBaseline;

        protected override async Task SaveChangesAsync(CancellationToken cancellationToken)
        {
            // Runs before any server request in this method.
            CitaviAccount.EnsureIsLoggedInAndConnected();

            // Without read-write permission nothing is uploaded. If the local repository should be
            // updated, remote changes are pulled and the performed actions record an update but
            // not a save. Otherwise the change map is reset to the live map.
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
            {
                if (Project.UpdateLocalRepository)
                {
                    await MultiUserManager.ExecuteAsync(cancellationToken);
                    PerformedSaveActions |= SaveActionType.MultiUserUpdate;
                    PerformedSaveActions &= ~SaveActionType.MultiUserSave;
                    return;
                }
                else
                {
                    // Nothing to be saved
                    ResetChangeMapToLiveMap();
                    return;
                }

            }

            // Capture the divergence-recovery baseline before any pull on the first save.
            if (!Project.PersistenceManager.IsSaveRetry)
            {
                _divergenceRecoveryBaseline = Project.PersistenceManager.Changeset;
            }

            if (Project.PersistenceManager.UpdateLocalRepository || Project.PersistenceManager.IsSaveRetry)
            {
                // On a retry whose baseline is older than the current changeset, the cloud manager
                // tries to reconcile from the baseline. For example, with baseline 40 and
                // changeset 43 it reconciles from 40. Only if a condition fails or reconciling
                // returns false does the full multi-user update run. In either case the retry flag
                // is then cleared.
                if (Project.PersistenceManager.IsSaveRetry
                    && _divergenceRecoveryBaseline.HasValue
                    && _divergenceRecoveryBaseline.Value < Project.PersistenceManager.Changeset
                    && MultiUserManager is DesktopCloudMultiUserManager cloud
                    && await cloud.ReconcileFromChangesetAsync(_divergenceRecoveryBaseline.Value, cancellationToken)) { }
                else
                {
                    await MultiUserManager.ExecuteAsync(cancellationToken);
                }
                PerformedSaveActions |= SaveActionType.MultiUserUpdate;
                Project.PersistenceManager.IsSaveRetry = false;
            }

            if (Project.PersistenceManager.ChangeMap.Count == 0)
            {
                Project.PersistenceManager.IsSaveRetry = false; // Because MultiUser might have added something to the ChangeMap
                return;
            }

            await ConsolidateAsync(cancellationToken);

            DesktopCloudSaveResult saveResult = null;

            // Serializing to a temp file lets the same content be measured, then either loaded for
            // the direct post or streamed to the blob upload. The finally block schedules its
            // deletion.
            var tempFile = Path.GetTempFileName();
            try
            {
                // The bundle carries the change map's entities plus a save tag holding the current
                // changeset, throw-on-conflict handling and the desktop-cloud operation.
                var saveBundle = new
                {
                    entities = Project.PersistenceManager.ChangeMap.Select(pair => pair.Key),
                    saveOptions = new
                    {
                        tag = new
                        {
                            Changeset = Project.PersistenceManager.Changeset,
                            ConflictHandling = KeyedEntityConflictHandling.Throw,
                            Operation = CloudProjectOperation.SaveFromDesktopCloud
                        }
                    }
                };

                // The semaphore is held while SaveMapExtractor points at this ChangeMap and the
                // bundle is serialized. It is released in finally even if serialization throws.
                await Project.PersistenceManager.SaveMapExtractorSemaphore.WaitAsync();
                long serializedLength;
                try
                {
                    Project.PersistenceManager.SaveMapExtractor = () => Project.PersistenceManager.ChangeMap;

                    var serializerSettings = new JsonSerializerSettings();
                    // Configured for the Csn context, keeping original entity ids.
                    CitaviJsonConfig.Configure(serializerSettings, CitaviSerializationContextType.Csn, StreamingContextStates.All, CitaviEntityCloneOption.RetainOriginalId, Project, null);

                    var serializer = JsonSerializer.Create(serializerSettings);

                    using var stream = File.OpenWrite(tempFile);
                    using var sw = new StreamWriter(stream);
                    using var writer = new JsonTextWriter(sw);

                    serializer.Serialize(writer, saveBundle);
                    // JsonTextWriter.Flush also flushes the StreamWriter, so the stream's Position
                    // below is the full byte length of the bundle. Without the flush, buffered
                    // text would be left out of the measurement.
                    writer.Flush();

                    serializedLength = stream.Position; //complete serialized length
                }
                finally
                {
                    Project.PersistenceManager.SaveMapExtractorSemaphore.Release();
                }

                lock (Project.PersistenceManager.LiveMapLockingObj)
                {
                    // A changed live-map count means entities were added or removed while the
                    // bundle was written. In that case the save is aborted instead of sending a
                    // changeset that no longer matches.
                    if (Project.PersistenceManager.LiveMap.Count != LiveMapCheckCount)
                    {
                        throw new LiveMapModifiedWhileSavingException();
                    }
                }

                if (IsLargeChangesetRequired(serializedLength))
                {
                    saveResult = await SaveLargeChangesetAsync(tempFile, cancellationToken);
                }
                else
                {
                    JObject json;
                    using (var file = File.OpenText(tempFile))
                    using (var reader = new JsonTextReader(file))
                    {
                        // The direct path loads the whole file into memory as a JObject and posts
                        // it to the saveChanges endpoint.
                        json = JObject.Load(reader);
                    }
                    var httpResult = await Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.PostToCitaviApiAsJsonAsync<JObject>("saveChanges", json, cancellationToken, true);
                    saveResult = await httpResult.Content.ReadAsAsync<DesktopCloudSaveResult>(cancellationToken);
                }

                // With no result, the changeset stays unchanged and no attachment status is
                // updated.
                if (saveResult == null)
                {
                    return;
                }

                // The server's changeset becomes the project's current changeset, which the next
                // save bundle sends.
                Project.PersistenceManager.Changeset = saveResult.Changeset;

                var cloudSpaceExceeded = false;
                // Only remote attachments still waiting for the server transaction are checked.
                // Each is matched to a failure entry by its parent entity's Id. Without a matching
                // entry, the attachment is marked completed with that Id as text.
                foreach (var linkedResource in Project.PersistenceManager.ChangeMap.Select(i => i.Key)
                                                                                   .OfType<IHasLinkedResource>()
                                                                                   .Where(i => i.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote
                                                                                               && i.Address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction))
                {
                    try
                    {
                        var linkedResourceCitaviEntity = linkedResource.Address.ParentInternal.CitaviEntity;
                        // If AttachingFailures is null, every waiting attachment counts as
                        // completed. More than one entry for the same Id makes SingleOrDefault
                        // throw, and the catch below then tracks it and marks the attachment
                        // failed.
                        var result = saveResult.AttachingFailures?.SingleOrDefault(i => i.Id == linkedResourceCitaviEntity.Id);
                        if (result is not null)
                        {
                            switch (result.AttachingFailureReason)
                            {
                                // When cloud space is exceeded, the attachment is marked failed
                                // and its parent entity is removed from its owner. A Location is
                                // removed from its reference, a quotation from its reference's
                                // Quotations, and a knowledge item without a reference from the
                                // project's Thoughts. The null-reference case must stay ahead of
                                // the general KnowledgeItem case.
                                case AttachingFailureReason.CloudSpaceExceeded:
                                    cloudSpaceExceeded = true;
                                    linkedResource.Address.SetAttachingFailed(nameof(AttachingFailureReason.CloudSpaceExceeded), null);
                                    switch (linkedResource.Address.ParentInternal)
                                    {
                                        case Location location:
                                            location.Reference.Locations.Remove(location);
                                            break;

                                        case KnowledgeItem quotation when quotation.Reference is null:
                                            Project.Thoughts.Remove(quotation);
                                            break;

                                        case KnowledgeItem quotation:
                                            quotation.Reference.Quotations.Remove(quotation);
                                            break;
                                    }

                                    break;

                                default:
                                    linkedResource.Address.SetAttachingFailed(Strings.SaveFileUnknownError, null);
                                    break;
                            }
                        }
                        else
                        {
                            linkedResource.Address.SetAttachingCompleted(linkedResourceCitaviEntity.Id.ToString());
                        }

                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                        linkedResource.Address.SetAttachingFailed(Strings.SaveFileUnknownError, null);
                    }
                }

                // Raised once after the loop, however many attachments hit the limit.
                if (cloudSpaceExceeded)
                    Project.OnCloudSpaceExceeded(Project);
            }
            finally
            {
                try
                {
                    // Deletion is handed to DeleteFileTask. A failure starting it is only tracked,
                    // so it doesn't replace an exception thrown by the save itself.
                    new DeleteFileTask(tempFile).Start();
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex);
                }
            }
        }

        /// <summary>
        /// Uploads the serialized bundle gzipped to a blob named by a new GUID in a temporary
        /// container. It then runs the SaveLargeChangeset web job with the project key, container
        /// name, job id, contact key and current changeset. Finally it deserializes the JSON string
        /// in the output's SaveResult entry.
        /// </summary>
        private async Task<DesktopCloudSaveResult> SaveLargeChangesetAsync(string tempFilePath, CancellationToken cancellationToken)
        {
            var jobId = Guid.NewGuid().ToString();
            var uploadAccess = await Project.DesktopProjectConfiguration.CloudProjectInfo.GetTemporaryContainerAsync();

            var fullContainerGarretraUrl = uploadAccess.Uri + uploadAccess.SharedAccessSignature;
            var container = new BlobContainerClient(new Uri(fullContainerGarretraUrl));

            var blob = container.GetBlockBlobClient(jobId);
            using (var blobStream = await blob.OpenWriteAsync(overwrite: true, cancellationToken: cancellationToken))
            {
                // leaveOpen lets the inner using declarations dispose the file and then the
                // GZipStream, which writes the gzip trailer, before the outer block disposes the
                // blob stream.
                using var zipStream = new GZipStream(blobStream, CompressionLevel.Optimal, leaveOpen: true);
                using var file = File.OpenRead(tempFilePath);
                await file.CopyToAsync(zipStream);
            }
            var jobParameters = new Dictionary<String, String>();
            jobParameters["ProjectKey"] = Project.Key;
            // The container name is taken from the upload access first, then from the container
            // client, then from the blob client.
            jobParameters["TemporaryKey"] = !string.IsNullOrEmpty(uploadAccess.ContainerName) ? uploadAccess.ContainerName
                                          : !string.IsNullOrEmpty(container?.Name) ? container.Name
                                          : !string.IsNullOrEmpty(blob?.BlobContainerName) ? blob.BlobContainerName
                                          : "";
            jobParameters["JobId"] = jobId;
            jobParameters["ContactKey"] = CitaviAccount.UserInfo.ContactKey;
            jobParameters["Changeset"] = Project.PersistenceManager.Changeset.ToString();

            var webJob = new CitaviWebJob(Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient, "SaveLargeChangeset");
            var output = await webJob.RunAsync(jobParameters, cancellationToken, null, 180000);

            return Newtonsoft.Json.JsonConvert.DeserializeObject<DesktopCloudSaveResult>(output["SaveResult"]);
        }

        /// <summary>
        /// Runs the multi-user update on its own, without sending any changes.
        /// </summary>
        protected override async Task UpdateMultiUserChangesAsync(CancellationToken cancellationToken)
        {
            await MultiUserManager.ExecuteAsync(cancellationToken);
        }
    }
}
