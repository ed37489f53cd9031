/*
 * Saves one attachment into an existing folder as a background task. It is built either from a
 * linked resource that must be a URI type and attached without error, or from a blob URI. Both
 * public constructors chain to the private one that checks the folder. RunAsync picks a source: a
 * copy, a blob download or a web download. It also picks a file name when none was given, then
 * makes the name unique in the folder. It writes the file while reporting progress, can mark it
 * read-only, and stores the final path in FileName.
 */
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Specialized;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Resources;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class StoreRemoteAttachmentTask : BackgroundTask
    {
        private enum StoreAction
        {
            Copy,
            DownloadFromBlob,
            DownloadFromWeb,
            Unknown
        }

        public override int AllowedNumberOfParallelTasks => 1;
        public string BlobUri { get; private set; }
        public string DirectoryName { get; set; }
        /// <summary>
        /// Holds the requested name, possibly null, before the run and the full path actually
        /// written after it.
        /// </summary>
        public string FileName { get; private set; }
        public LinkedResource LinkedResource { get; set; }
        public override string LongName => (string)LinkedResource;
        public override Project Project => LinkedResource.ParentInternal.CitaviEntity.Project;
        public bool SetReadOnly { get; private set; }
        public override string ShortName => Strings.StoreRemoteAttachmentTask_ShortName;

        public StoreRemoteAttachmentTask(LinkedResource linkedResource, string directoryName, string fileName = null, bool setReadOnly = false)
            : this(directoryName)
        {
            if (linkedResource is null)
            {
                throw new ArgumentNullException(nameof(linkedResource));
            }

            LinkedResource = linkedResource;
            FileName = fileName;
            SetReadOnly = setReadOnly;

            // NotAnUri and Empty resources are rejected here, before the status check.
            switch (LinkedResource.LinkedResourceType)
            {
                case LinkedResourceType.NotAnUri:
                case LinkedResourceType.Empty:
                    throw new InvalidOperationException(LinkedResource.LinkedResourceType.ToString());
            }

            // Requires the Attached flag and no Error flag at the same time.
            if (linkedResource.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error) || !linkedResource.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
            {
                throw new InvalidOperationException("LinkedResourceStatus has Error or is not Attached");
            }
        }

        public StoreRemoteAttachmentTask(string blobUri, string directoryName)
            : this(directoryName)
        {
            if (string.IsNullOrEmpty(blobUri))
            {
                throw new ArgumentNullException(nameof(blobUri));
            }

            BlobUri = blobUri;
        }

        /// <summary>
        /// Both public constructors run this first, so DirectoryName always names a folder that
        /// existed when the task was built.
        /// </summary>
        private StoreRemoteAttachmentTask(string directoryName)
        {
            if (string.IsNullOrEmpty(directoryName))
            {
                throw new ArgumentNullException(nameof(directoryName));
            }

            if (!Directory.Exists(directoryName))
            {
                throw new DirectoryNotFoundException(directoryName);
            }

            DirectoryName = directoryName;
        }

        /// <summary>
        /// Copies from the cache file path and first sets the target stream's length to the source
        /// file's size.
        /// </summary>
        private async Task CopyAsync(ProgressStream stream)
        {
            var fileInfo = new FileInfo(LinkedResource.CacheFilePath);
            stream.SetLength(fileInfo.Length);
            await fileInfo.CopyToAsync(stream, CancellationToken);
        }

        private async Task DownloadFromBlobAsync(ProgressStream stream, BlockBlobClient blob)
        {
            var response = await blob.GetPropertiesAsync();

            // A missing ContentLength throws before any bytes are written, though RunAsync has
            // already created the target file by then.
            if (response.Value.ContentLength is long fileLength)
            {
                stream.SetLength(fileLength);

                await blob.DownloadToAsync(stream, CancellationToken);
            }
            else
            {
                throw new InvalidOperationException("Unable to determine blob size.");
            }
        }

        private async Task DownloadFromWebAsync(string fileName, IProgress<int> progress)
        {
            using (var client = new WebClient())
            {
                // Progress comes from WebClient's DownloadProgressChanged events, and WebClient
                // writes the file to fileName itself.
                client.DownloadProgressChanged += (o, args) =>        ReportProgress(args.ProgressPercentage);

                await client.DownloadFileTaskAsync(LinkedResource.Resolve(), fileName);
            }
        }

        protected override async Task RunAsync()
        {
            var storeAction = StoreAction.Unknown;
            var fileName = FileName;
            var progress = new Progress<int>(percentage => ReportProgress(percentage));
            BlockBlobClient blob = null;

            // A null LinkedResource means the blob-URI constructor was used.
            if (LinkedResource == null)
            {
                // We can assume that BlobUri is set; because the constructor requires it
                storeAction = StoreAction.DownloadFromBlob;
                blob = new BlockBlobClient(new Uri(BlobUri));
                // The name is read from Content-Disposition only when the blob exists and no name
                // was passed in.
                if (await blob.ExistsAsync() && string.IsNullOrEmpty(fileName))
                {
                    var response = await blob.GetPropertiesAsync();
                    fileName = LinkedResourceUtility.FileNameFromContentDisposition(response.Value.ContentDisposition);
                }
            }
            else
            {
                // Refreshed first so that a resource already in the local cache is copied,
                // whatever its type, instead of downloaded.
                LinkedResource.RefreshCachingStatus();
                if (LinkedResource.CachingStatus == CachingStatus.Available)
                {
                    if (string.IsNullOrEmpty(fileName))
                    {
                        // Remote attachments take the name from their fetched properties; other
                        // types take it from the local path of the resolved URI.
                        if (LinkedResource.LinkedResourceType == LinkedResourceType.AttachmentRemote)
                        {
                            LinkedResource.FetchAttributes();
                            fileName = LinkedResource.Properties.FileName;
                        }
                        else
                        {
                            fileName = UriUtility.GetLocalPathSafe(LinkedResource.Resolve());
                        }
                    }

                    storeAction = StoreAction.Copy;
                }
                else
                {
                    // Not cached: remote attachments come from blob storage and remote URIs from
                    // the web, while all other types are copied.
                    switch (LinkedResource.LinkedResourceType)
                    {
                        case LinkedResourceType.AttachmentRemote:
                            blob = new BlockBlobClient(LinkedResource.Resolve());
                            if (await blob.ExistsAsync() && string.IsNullOrEmpty(fileName))
                            {
                                var response = await blob.GetPropertiesAsync();
                                fileName = LinkedResourceUtility.FileNameFromContentDisposition(response.Value.ContentDisposition);
                            }

                            storeAction = StoreAction.DownloadFromBlob;
                            break;
                        case LinkedResourceType.RemoteUri:
                            if (string.IsNullOrEmpty(fileName))
                            {
                                fileName = UriUtility.GetLocalPathSafe(LinkedResource.Resolve());
                            }

                            storeAction = StoreAction.DownloadFromWeb;
                            break;
                        default:
                            if (string.IsNullOrEmpty(fileName))
                            {
                                fileName = UriUtility.GetLocalPathSafe(LinkedResource.Resolve());
                            }

                            storeAction = StoreAction.Copy;
                            break;
                    }
                }
            }

            // Every action passes through this step, so the path opened below, and later stored in
            // FileName, is whatever Path2.GetUniqueFilePath returns for DirectoryName.
            fileName = Path2.GetUniqueFilePath(new DirectoryInfo(DirectoryName), fileName);

            switch (storeAction)
            {
                case StoreAction.Copy:
                    // FileMode.Create creates the file or truncates it. The ProgressStream wrapper
                    // reports through progress, which forwards to ReportProgress.
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                    using (ProgressStream progressStream = new ProgressStream(fileStream, progress))
                    {
                        await CopyAsync(progressStream);
                    }
                    break;
                case StoreAction.DownloadFromBlob:
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                    using (ProgressStream progressStream = new ProgressStream(fileStream, progress))
                    {
                        await DownloadFromBlobAsync(progressStream, blob);
                    }
                    break;
                case StoreAction.DownloadFromWeb:
                    await DownloadFromWebAsync(fileName, progress);
                    break;
            }

            // The read-only attribute is added to the existing attributes, and only when a file
            // was actually written.
            if (SetReadOnly && File.Exists(fileName))
            {
                File.SetAttributes(fileName, File.GetAttributes(fileName) | FileAttributes.ReadOnly);
            }

            FileName = fileName;
        }
    }
}
