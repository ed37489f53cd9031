/*
 * Downloads a cloud attachment from Azure Blob Storage into the parent entity's local attachment
 * folder and marks the linked resource as attached. The constructor accepts only DesktopCloud and
 * WebCloud projects. RunAsync reads the blob's properties to pick a file name, reserves a unique
 * local path, and then either copies an existing cache file or streams the blob through a
 * ProgressStream. Any failure marks the resource failed and is rethrown, and LastProgress is reset
 * to 0 in every case.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Downloads a remote attachment to the local computer with an progressbar.
    /// </summary>
    public class DownloadRemoteAttachmentTask : BackgroundTask
    {
        /// <summary>
        /// Set once the local file name has been reserved. It is used as the copy or download
        /// target and is passed to SetAttachingCompleted.
        /// </summary>
        private string _destinationPath;

        #region Properties

        /// <inheritdoc/>
        public override int AllowedNumberOfParallelTasks => 1;

        /// <summary>
        /// <see cref="Internal.LinkedResource"/>
        /// </summary>
        internal LinkedResource LinkedResource { get; }

        /// <inheritdoc/>
        public override Project Project => LinkedResource.ParentInternal.CitaviEntity.Project;

        /// <inheritdoc/>
        public override string LongName => LinkedResource;

        /// <inheritdoc/>
        public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Warning;

        /// <inheritdoc/>
        public override string ShortName => Strings.DownloadRemoteAttachmentTask_ShortName;

        #endregion Properties

        #region Constructors

        internal DownloadRemoteAttachmentTask(LinkedResource linkedResource, BackgroundTaskSettings settings = null) : base(settings)
        {
            if (linkedResource is null) throw new ArgumentNullException(nameof(linkedResource));
            // Only the two cloud project types pass this check. Any other type throws an
            // ArgumentException that names the rejected type.
            if (linkedResource.ParentInternal.CitaviEntity.Project.ProjectType is ProjectType.DesktopCloud == false && linkedResource.ParentInternal.CitaviEntity.Project.ProjectType is ProjectType.WebCloud == false) throw new ArgumentException($"{nameof(ProjectType)} {linkedResource.ParentInternal.CitaviEntity.Project.ProjectType} is not supported by {nameof(DownloadRemoteAttachmentTask)}");
            LinkedResource = linkedResource;
        }
        #endregion Constructors

        #region Methods

        /// <inheritdoc/>
        protected override async Task RunAsync()
        {
            try
            {
                Telemetry.TrackTrace("DownloadRemoteAttachmentTask.RunAsync:");
                // The address is resolved past the local cache so the client receives the blob
                // URI rather than a local path.
                var blob = new global::Azure.Storage.Blobs.Specialized.BlockBlobClient(LinkedResource.Resolve(ignoreCache: true));

                // A missing blob reaches the else branch, which throws a plain Exception. The
                // general catch marks the resource failed with that message and rethrows it.
                if (await blob.ExistsAsync())
                {
                    var blobProperties = (await blob.GetPropertiesAsync(cancellationToken: CancellationToken)).Value;
                    string fileName = null;
                    // The blob's Content-Disposition header is the first source for the file name.
                    if (!string.IsNullOrEmpty(blobProperties.ContentDisposition))
                        fileName = LinkedResourceUtility.FileNameFromContentDisposition(blobProperties.ContentDisposition);

                    if (string.IsNullOrEmpty(fileName))
                    {
                        // Falls back to a random name. For a Content-Type of application/pdf,
                        // MimeTypesMap yields pdf, so ChangeExtension turns the random name into
                        // one ending in .pdf; an unknown type keeps the random extension.
                        fileName = Path.GetRandomFileName();
                        if (!string.IsNullOrEmpty(blobProperties.ContentType))
                        {
                            var ext =  HeyRed.Mime.MimeTypesMap.GetExtension(blobProperties.ContentType);
                            if (!string.IsNullOrEmpty(ext))
                                fileName = Path.ChangeExtension(fileName, ext);
                        }
                        
                        Telemetry.TrackTrace($"DownloadRemoteAttachmentTask.RunAsync:fileName" + fileName);
                    }

                    // Cloud downloads always use AttachmentNaming.Auto, whatever naming the
                    // resource carries.
                    _destinationPath = LinkedResource.ParentInternal.CreateUniqueAttachmentFile(fileName, AttachmentNaming.Auto);

                    // The local cache is reused only when a cache file exists and the blob has a
                    // Content-Disposition. Otherwise the blob is downloaded.
                    if (File.Exists(LinkedResource.CacheFilePath) && !string.IsNullOrEmpty(blobProperties.ContentDisposition))
                    {
                        Telemetry.TrackTrace($"DownloadRemoteAttachmentTask.RunAsync:Copy" + _destinationPath);
                        // Overwrite is required because File.Copy throws when the reserved path
                        // already exists as a file.
                        File.Copy(LinkedResource.CacheFilePath, _destinationPath, overwrite: true);
                    }
                    else
                    {
                        // FileMode.Create creates the file or truncates an existing one at the
                        // reserved path.
                        using (var fileStream = new FileStream(_destinationPath, FileMode.Create))
                        {
                            var progress = new Progress<int>(percentage =>
                            {
                                LinkedResource.LastProgress = percentage;
                                ReportProgress(percentage);
                            });

                            using (var progressStream = new ProgressStream(fileStream, progress))
                            {
                                // The length is taken from the blob's ContentLength, so no local
                                // size is needed before the download starts.
                                progressStream.SetLength(blobProperties.ContentLength);
                                Telemetry.TrackTrace("DownloadRemoteAttachmentTask.RunAsync:DownloadToStreamAsync" + _destinationPath);
                                // Cancelling through CancellationToken ends the download with an
                                // OperationCanceledException, which is caught below.
                                await blob.DownloadToAsync(progressStream, CancellationToken);
                            }
                        }
                    }
                    LinkedResource.SetAttachingCompleted(_destinationPath);
                }
                else
                {
                    throw new Exception("The blob does not exist.");
                }
            }
            catch (OperationCanceledException)
            {
                LinkedResource.SetAttachingFailed(Strings.LinkedResourceAttachingCanceled);
                // Unlike the copy task, failures are rethrown here, so the background task itself
                // ends cancelled or faulted.
                throw;
            }
            catch (Exception ex)
            {
                LinkedResource.SetAttachingFailed(Strings.LinkedResourceAttachingError.FormatString(ex.Message));
                throw;
            }
            finally
            {
                // Runs after the catch blocks, so LastProgress returns to 0 even when the
                // exception propagates.
                LinkedResource.LastProgress = 0;
            }
           
        }
        #endregion Methods
    }
}
