/*
 * Uploads a local file as an attachment of a cloud desktop project: the file is copied into the
 * project's local cache folder, pushed to a temporary blob container, and the linked resource is
 * then marked attached and cached. RunAsync works in a fixed order: offline check, resolve the
 * source, optionally optimize a PDF into a temp file, enforce size limits, write the cache file,
 * tag metadata, upload, set blob headers and metadata, and for move-style attachments delete the
 * source. The size check may replace an oversized image with resized bytes. Progress goes to
 * LinkedResource.LastProgress and the task together. Any failure deletes the cache file, records a
 * reason on the resource and rethrows for EvaluateErrorInformation to classify.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Azure.Storage.Blobs.Specialized;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Pdf;
using ZenlaNia.Drawing;
using Document = ZenlaNia.Pdf.Document;

namespace ZenlaNia.Citavi
{
	public class UploadFileAttachmentTask : BackgroundTask
	{
		/// <summary>
		/// Only DesktopCloud projects are accepted; any other project type is rejected at
		/// construction, before the task can run.
		/// </summary>
		internal UploadFileAttachmentTask(LinkedResource linkedResource, BackgroundTaskSettings settings = null) : base(settings)
		{
			if (linkedResource == null) throw new ArgumentNullException(nameof(linkedResource));
			if (linkedResource.ParentInternal.CitaviEntity.Project.ProjectType != ProjectType.DesktopCloud) throw new ArgumentException($"{nameof(ProjectType)} {linkedResource.ParentInternal.CitaviEntity.Project.ProjectType} is not supported by {nameof(UploadFileAttachmentTask)}");

			LinkedResource = linkedResource;
		}

		public override int AllowedNumberOfParallelTasks => 5;
		public override bool IsCancelable => false;
		public LinkedResource LinkedResource { get; }
		public override string LongName => LinkedResource.OriginalString;

		public override ICitaviEntity NavigationTarget => LinkedResource.ParentInternal.CitaviEntity.GetType().Name switch { "Location" => (LinkedResource.ParentInternal.CitaviEntity as Location).Reference, "KnowledgeItem" => (LinkedResource.ParentInternal.CitaviEntity as KnowledgeItem).Reference, "Reference" => LinkedResource.ParentInternal.CitaviEntity as Reference, _ => null };

		public CitaviEntity ParentEntity => LinkedResource?.ParentInternal?.CitaviEntity;

		public override Project Project => LinkedResource.ParentInternal.CitaviEntity.Project;

		public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Warning;
		public override string ShortName => Resources.Strings.UploadFileAttachmentTask_ShortName;

		/// <summary>
		/// This PDF cap in megabytes applies whatever MaxUploadAttachmentSize is set to; non-PDF
		/// files use that per-resource limit instead.
		/// </summary>
		private const int MaxPdfUploadSizeInMb = 1024;
		/// <summary>
		/// Set before the cache file is written, so the catch block in RunAsync knows which file to
		/// remove.
		/// </summary>
		private string _cacheFilePath;
		/// <summary>
		/// Kept for the completion call and for the move-cleanup trace.
		/// </summary>
		private string _blobUriString;

		protected override BackgroundTaskErrorInfo EvaluateErrorInformation()
		{
			// FileNotFoundException from ResolveSourceFileInfo maps to AttachmentNotFound, and
			// MaxAttachmentSizeExceededException from EnforceUploadSizeLimit maps to
			// AttachmentSizeExceeded; anything else, including NotConnectedToCloudException, goes
			// to the base.
			var innerException = Task?.Exception?.InnerException;

			if (innerException == null)
				return base.EvaluateErrorInformation();

			if (innerException is FileNotFoundException)
				return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.AttachmentNotFound, innerException);

			if (innerException is MaxAttachmentSizeExceededException)
				return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.AttachmentSizeExceeded, innerException);

			return base.EvaluateErrorInformation();
		}

		protected override async Task RunAsync()
		{
			try
			{
				// Offline mode fails fast, before any folder or file is touched.
				if (CitaviEngine.IsOfflineModeActive)
				{
					throw new NotConnectedToCloudException();
				}
				LinkedResource.ParentInternal.CitaviEntity.Project.Addresses.EnsureFolderExists(LinkedResource.ParentInternal.CitaviFolder);

				// NOTE: UUIDs with dashes can't be used as blob name in a Azure Blob Container.
				var physicalName = LinkedResource.ParentInternal.CitaviEntity.Id.ToString();
				var fileInfo = ResolveSourceFileInfo();
				var isPdf = ImagingHelper.IsPdf(fileInfo);

				// The file name is made unique among the parent's attachments, from the source
				// name and the naming mode. Only its extension feeds the cache path;
				// SetAttachmentMetadata fills in its content type later.
				var properties = new LinkedResourceProperties
				{
					FileName = LinkedResource.ParentInternal.CreateUniqueAttachmentFile(fileInfo.Name, LinkedResource.AttachmentNaming)
				};

				// Compression runs before the size check, but the check reads the original file's
				// length, so a PDF is judged by its size before optimization.
				TryCompressPdf(fileInfo, isPdf, out FileInfo compressedPdfFileInfo, out DocumentPermissions documentPermissions);
				EnforceUploadSizeLimit(fileInfo, isPdf, out byte[] imageData);

				// Example: Id string "e1f2" and unique name "Report.pdf" give "<entity
				// folder>/e1f2.pdf"; the same Id string becomes the blob name in
				// UploadToCloudAsync.
				_cacheFilePath = Path.Combine(LinkedResource.ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(LinkedResource.ParentInternal.CitaviFolder), physicalName + Path.GetExtension(properties.FileName));
				await WriteAttachmentToCacheFileAsync(fileInfo, imageData, compressedPdfFileInfo, _cacheFilePath);

				SetAttachmentMetadata(fileInfo, properties, _cacheFilePath);

				// Upload and header/metadata update are separate steps; the resource is marked
				// complete only after both succeed.
				var blob = await UploadToCloudAsync(physicalName, _cacheFilePath);
				await FinalizeBlobAsync(blob, properties, documentPermissions);

				_blobUriString = blob.Uri.ToString();
				HandleMoveCleanup(fileInfo);

				// Attaching is recorded with the blob URI before caching is recorded with the
				// local path.
				LinkedResource.SetAttachingCompleted(_blobUriString);
				LinkedResource.SetCachingCompleted(_cacheFilePath);
			}
			catch (Exception x)
			{
				// If a cache file path was set, delete the cache file before rethrowing.
				if (!string.IsNullOrEmpty(_cacheFilePath))
				{
					new DeleteFileTask(_cacheFilePath).Start();
				}

				// HandleUploadFailure may itself throw LocationIsDirectoryException. That
				// exception then replaces the original, and the rethrow below is not reached,
				// though finally still runs.
				HandleUploadFailure(x);

				// rethrow
				throw;
			}
			finally
			{
				LinkedResource.LastProgress = 0;
			}
		}

		private FileInfo ResolveSourceFileInfo()
		{
			// For sync-folder resources the stored path may contain environment variables, which
			// are expanded; with SyncFolderType.None, UriString is used as is.
			FileInfo fileInfo = new FileInfo(LinkedResource.SyncFolderType == SyncFolderType.None
				? LinkedResource.UriString : Environment.ExpandEnvironmentVariables(LinkedResource.UriString));
			// HandleUploadFailure and EvaluateErrorInformation both key off this exception type.
			if (!fileInfo.Exists) throw new FileNotFoundException();
			return fileInfo;
		}

		/// <summary>
		/// This step is best-effort. Any exception is logged, the temp file is removed and the
		/// outputs fall back to null and default, so the upload continues with the original file
		/// and default permissions. On success the caller owns the temp file, which
		/// WriteAttachmentToCacheFileAsync deletes after copying.
		/// </summary>
		private void TryCompressPdf(FileInfo fileInfo, bool isPdf, out FileInfo compressedPdfFileInfo, out DocumentPermissions documentPermissions)
		{
			compressedPdfFileInfo = null;
			documentPermissions = default;

			if (!isPdf) return;

			string tempFilePath = null;
			try
			{
				using (var document = new Document(fileInfo.FullName))
				{
					tempFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

					using (var tempFileStream = File.Create(tempFilePath))
					{
						LinkedResource.LastProgress = 3;
						ReportProgress(3);
						CancellationToken.ThrowIfCancellationRequested();
						// Optimization is skipped when the admin setting disables it or the
						// resource does not request it, but the document is still re-saved with
						// unused objects removed and linearized.
						if (!ZenlaNia.Citavi.Settings.AdminSettings.DisablePDFCompression && LinkedResource.OptimizePdfBeforeUpload)
							document.Optimize(null);
						CancellationToken.ThrowIfCancellationRequested();
						document.Save(tempFileStream, pdftron.SDF.SDFDoc.SaveOptions.e_remove_unused | pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
					}
					compressedPdfFileInfo = new FileInfo(tempFilePath);

					// Permissions are read only when Enable(null) returns true; otherwise they
					// stay at their default.
					if (document.Enable(null))
						documentPermissions = document.DocumentPermissions;
				}
			}
			catch (Exception x)
			{
				compressedPdfFileInfo = null;

				Telemetry.TrackException(x);
				if (tempFilePath != null)
				{
					try { File.Delete(tempFilePath); }
					catch (Exception ex) { Telemetry.TrackException(ex); }
				}
			}
		}

		private void EnforceUploadSizeLimit(FileInfo fileInfo, bool isPdf, out byte[] imageData)
		{
			imageData = null;

			// The check applies only to non-PDFs over a positive per-resource limit, so a limit of
			// 0 disables it. Example: limit 10 and a 25 MB JPEG: the image is re-encoded in its
			// own format and passed to TryResizeImage with the limit in bytes. A non-image or a
			// failed resize leaves imageData null and throws
			// MaxAttachmentSizeExceededException(10, 25).
			if (LinkedResource.MaxUploadAttachmentSize > 0 && !isPdf && LinkedResource.MaxUploadAttachmentSize < (fileInfo.Length).BytesToMegabytes())
			{
				try
				{
					if (ImagingHelper.IsImage(fileInfo))
					{
						using (var image = Image.FromFile(fileInfo.FullName))
						{
							using (var ms = new MemoryStream())
							{
								image.Save(ms, image.RawFormat);
								imageData = ms.ToArray();
							}
						}

						imageData = imageData != null
							&& ImageUtility.TryResizeImage(imageData, 0.9, 0.1, LinkedResource.MaxUploadAttachmentSize.MegabytesToBytes(), out var resizedImageData)
							? resizedImageData : null;
					}
				}
				catch (Exception x) { Telemetry.TrackException(x, SeverityLevel.Warning); }

				// Exceptions while loading or resizing are logged as warnings and also end here,
				// reported as a size failure rather than as their own type.
				if (imageData == null)
					throw new MaxAttachmentSizeExceededException(LinkedResource.MaxUploadAttachmentSize, fileInfo.Length.BytesToMegabytes());
			}
			else if (isPdf && fileInfo.Length.BytesToMegabytes() > MaxPdfUploadSizeInMb)
			{
				// A PDF exactly at the 1024 MB cap passes, since the test is strictly greater
				// than.
				throw new MaxAttachmentSizeExceededException(MaxPdfUploadSizeInMb, fileInfo.Length.BytesToMegabytes());
			}
		}

		private async Task WriteAttachmentToCacheFileAsync(FileInfo fileInfo, byte[] imageData, FileInfo compressedPdfFileInfo, string cacheFilePath)
		{
			// This stage maps 0–100 onto 3–99. Example: 50 gives 3 + 48.25, truncated to 51.
			var progress = new Progress<int>((percentage) =>
			{
				LinkedResource.LastProgress = 3 + (int)(percentage * 0.965);
				ReportProgress(3 + (int)(percentage * 0.965));
			});

			using (var fileStream = File.Create(cacheFilePath))
			{
				using (var progressStream = new ProgressStream(fileStream, progress))
				{
					// The source is chosen by priority: resized image bytes, then the optimized
					// PDF temp file, then the original file; each branch sets the stream length
					// before writing.
					if (imageData != null)
					{
						progressStream.SetLength(imageData.Length);
						await progressStream.WriteAsync(imageData, 0, imageData.Length, CancellationToken);
					}
					else if (compressedPdfFileInfo != null)
					{
						try
						{
							progressStream.SetLength(compressedPdfFileInfo.Length);
							await compressedPdfFileInfo.CopyToAsync(progressStream, CancellationToken);
						}
						finally
						{
							// The temp PDF is deleted whether or not the copy succeeds; deletion
							// errors are only logged.
							try { compressedPdfFileInfo.Delete(); }
							catch (Exception x) { Telemetry.TrackException(x); }
						}
					}
					else
					{
						progressStream.SetLength(fileInfo.Length);
						await fileInfo.CopyToAsync(progressStream, CancellationToken);
					}
				}
			}
		}

		private static void SetAttachmentMetadata(FileInfo fileInfo, LinkedResourceProperties properties, string cacheFilePath)
		{
			// The content type is looked up from the original file's extension; when none is
			// found, ContentType is left unset and is omitted from the metadata.
			var mimeType = HeyRed.Mime.MimeTypesMap.GetMimeType(fileInfo.Extension);
			if (!string.IsNullOrEmpty(mimeType))
			{
				properties.ContentType = mimeType;
			}

			var metadata = new Dictionary<string, string> { ["ContentDisposition"] = properties.ContentDisposition };
			if (!string.IsNullOrEmpty(properties.ContentType))
			{
				metadata["ContentType"] = properties.ContentType;
			}

			new FileInfo(cacheFilePath).SetMetadata(metadata);
		}

		private async Task<global::Azure.Storage.Blobs.Specialized.BlockBlobClient> UploadToCloudAsync(string physicalName, string cacheFilePath)
		{
			// Temporary container access is requested for each upload; its URI and shared access
			// signature are concatenated into one container URI.
			var temporaryContainerAzureBlobAccess = await Project.DesktopProjectConfiguration.CloudProjectInfo.GetTemporaryContainerAsync();

			var container = new global::Azure.Storage.Blobs.BlobContainerClient(new Uri($"{temporaryContainerAzureBlobAccess.Uri}{temporaryContainerAzureBlobAccess.SharedAccessSignature}"));
			var blob = container.GetBlockBlobClient(physicalName);

			// The upload stage maps 0–100 onto 7–100. Example: 50 gives 7 + 46.5, truncated to 53,
			// and 100 gives 100.
			LinkedResource.LastProgress = 7;
			ReportProgress(7);

			var uploader = new AzureBlockBlobUploader(blob, new Progress<int>((percentage) =>
			{
				LinkedResource.LastProgress = (int)(7.0 + percentage * 0.93);
				ReportProgress((int)(7.0 + percentage * 0.93));
			}));
			await uploader.ExecuteAsync(cacheFilePath, CancellationToken);

			return blob;
		}

		private static async Task FinalizeBlobAsync(global::Azure.Storage.Blobs.Specialized.BlockBlobClient blob, LinkedResourceProperties properties, DocumentPermissions documentPermissions)
		{
			// Content disposition is always set and content type only when known; permissions go
			// into metadata as their integer value, e.g. "0" for the default.
			global::Azure.Storage.Blobs.Models.BlobHttpHeaders headers = new global::Azure.Storage.Blobs.Models.BlobHttpHeaders
			{
				ContentDisposition = properties.ContentDisposition,
			};

			var blobMetadata = new Dictionary<string, string>();
			blobMetadata.Add("DocumentPermissions", System.Convert.ToInt32(documentPermissions).ToString());
			// HINT: The uploaded blob properties are used to identify the attachment/filename, e. g. when downloading the attachment.
			if (!string.IsNullOrEmpty(properties.ContentType))
			{
				headers.ContentType = properties.ContentType;
			}

			// Headers and metadata are set in two calls after the upload; if either fails,
			// RunAsync goes to its catch block.
			await blob.SetHttpHeadersAsync(headers);
			await blob.SetMetadataAsync(blobMetadata);
		}

		private void HandleMoveCleanup(FileInfo fileInfo)
		{
			// Only Move attachments delete their source, and only after a successful upload. With
			// ForceCopy set, the source must lie in a temporary staging folder, or it is kept and
			// a warning is traced.
			if (LinkedResource.AttachmentAction != AttachmentAction.Move) return;

			if (LinkedResource.ForceCopy && !ProjectAddresses.IsInTemporaryAttachmentStagingFolder(fileInfo))
			{
				// Safety guard: refuse to delete a move-style temporary file that does not live in a known staging folder.
				Telemetry.TrackTrace($"{nameof(UploadFileAttachmentTask)}.{nameof(RunAsync)}:RefusedDeleteOutsideStagingFolder {fileInfo.FullName}", SeverityLevel.Warning);
				return;
			}

			Telemetry.TrackTrace($"{nameof(UploadFileAttachmentTask)}.{nameof(RunAsync)}:DeleteFileTask {fileInfo.FullName} -> {_blobUriString}");
			// Deletion runs as its own background task, which RunAsync starts but does not await.
			DeleteFileTask deleteFileTask = new DeleteFileTask(fileInfo.FullName);
			deleteFileTask.Start();
		}

		private void HandleUploadFailure(Exception x)
		{
			// Cancellation, a missing file and any other error each record a different message on
			// the resource; RunAsync rethrows afterwards.
			if (x is OperationCanceledException)
			{
				LinkedResource.SetAttachingFailed(Resources.Strings.LinkedResourceAttachingCanceled, x);
			}
			else if (x is FileNotFoundException)
			{
				HandleFileNotFoundDuringUpload(x);
			}
			else
			{
				LinkedResource.SetAttachingFailed(StringUtility.FormatString(Resources.Strings.LinkedResourceAttachingError, x.Message), x);
			}
		}

		private void HandleFileNotFoundDuringUpload(Exception x)
		{
			bool removedLocation = false;

			// If the original attachment was a folder and all its contents are removed, an exception is thrown.
			try
			{
				// When UriString names an existing directory and the parent is a Location, the
				// location is removed from its reference and LocationIsDirectoryException is
				// thrown instead of recording a failure. Errors during this check are logged and
				// fall back to the file-not-found message.
				if (new DirectoryInfo(LinkedResource.UriString).Exists && ParentEntity is Location location)
				{
					Telemetry.TrackTrace($"{nameof(UploadFileAttachmentTask)}.{nameof(RunAsync)}:Remove(location)");
					location.Reference.Locations.Remove(location);
					removedLocation = true;
				}
			}
			catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Warning); }

			if (removedLocation)
			{
				throw new LocationIsDirectoryException();
			}
			else
			{
				LinkedResource.SetAttachingFailed(StringUtility.FormatString(Resources.Strings.LinkedResourceAttachingFileNotFound, x.Message), x);
			}
		}
	}
}
