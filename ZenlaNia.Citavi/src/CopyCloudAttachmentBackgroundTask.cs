/*
 * Copies a cloud blob into the attachment behind a linked resource of a DesktopCloud project. The
 * constructor rejects every other project type. RunAsync first tries to place a local copy of any
 * cache file in the project folder, then posts a copy request to the web API and updates the
 * linked resource from the snapshot id the API returns. Any failure marks the attachment as failed
 * and is rethrown, so the task faults.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class CopyCloudAttachmentBackgroundTask : BackgroundTask
    {

        /// <summary>
        /// At most five of these tasks may run at once, under the ProjectSpecific behavior set
        /// below.
        /// </summary>
        public override int AllowedNumberOfParallelTasks => 5;

        public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.ProjectSpecific;

        public LinkedResource DestinationLinkedResource { get; private set; }

        /// <summary>
        /// When Properties is null or has no file name, the source URI is shown instead.
        /// </summary>
        public override string LongName => string.IsNullOrEmpty(DestinationLinkedResource.Properties?.FileName) ? SourceUri : DestinationLinkedResource.Properties.FileName;

        public override Project Project => DestinationLinkedResource.ParentInternal.CitaviEntity.Project;

        public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Warning;

        public string SourceUri { get; set; }

        public override string ShortName => Strings.CopyCloudAttachmentBackgroundTask_ShortName;

        #region Constructors
        public CopyCloudAttachmentBackgroundTask(string sourceUri, LinkedResource destinationLinkedResource)
        {
            // The project type is checked before any field is set, so a rejected call leaves no
            // half-built task.
            if (destinationLinkedResource.ParentInternal.CitaviEntity.Project.ProjectType != ProjectType.DesktopCloud)
            {
                throw new NotSupportedException();
            }

            SourceUri = sourceUri;
            DestinationLinkedResource = destinationLinkedResource;
        }
        #endregion

        #region Methods
        protected override async Task RunAsync()
        {
            try
            {
                // TriggerFulltextExtraction is "True" only when the parent entity's exact runtime
                // type is Location, because GetType() == typeof compares exact types; a derived
                // type sends "False".
                Dictionary<string, string> content = new Dictionary<string, string>()
                {
                    { "SourceBlobUri", SourceUri },
                    { "DestinationAttachmentId", DestinationLinkedResource.ParentInternal.CitaviEntity.Id.ToString() },
                    { "TriggerFulltextExtraction", (DestinationLinkedResource.ParentInternal.CitaviEntity.GetType() == typeof(Location)).ToString() }
                };

                // This local copy is best effort. The target name is the entity id plus the cache
                // file's extension, e.g. "<Id>.pdf" for a cached "paper.pdf". A copy error,
                // including an existing target, which File.Copy without overwrite rejects, is only
                // sent to telemetry, and the request below is still made.
                if (!string.IsNullOrEmpty(DestinationLinkedResource.CacheFilePath))
                {
                    try
                    {
                        var extension = Path.GetExtension(DestinationLinkedResource.CacheFilePath);
                        File.Copy(DestinationLinkedResource.CacheFilePath, Path.Combine(DestinationLinkedResource.ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(DestinationLinkedResource.ParentInternal.CitaviFolder), $"{DestinationLinkedResource.ParentInternal.CitaviEntity.Id}{extension}"));
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);

                    }
                }

                var response = await DestinationLinkedResource.ParentInternal.CitaviEntity.Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.PostToCitaviApiAsJsonAsync("copyAttachmentBlob", content);
                // A non-success status throws here and ends in the outer catch, which marks
                // attaching as failed.
                response.EnsureSuccessStatusCode();
                // The body is read as a raw JSON string, so the surrounding quotes are stripped
                // below, e.g. "\"abc\"" becomes abc. An empty body marks the attachment as failed
                // without a message.
                var snapshotId = await response.Content.ReadAsStringAsync();
                if (!string.IsNullOrEmpty(snapshotId))
                {
                    DestinationLinkedResource.RefreshCachingStatus();
                    DestinationLinkedResource.SetCloudCopyAttachingCompleted(snapshotId.Replace("\"", ""));
                }
                else
                {
                    DestinationLinkedResource.SetAttachingFailed();
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded on the resource before the rethrow, so the resource
                // shows the error even though the task itself faults.
                DestinationLinkedResource.SetAttachingFailed(ex.Message);
                throw;
            }
        }
        #endregion
    }
}
