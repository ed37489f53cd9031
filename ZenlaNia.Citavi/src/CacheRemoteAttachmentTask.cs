/*
 * Downloads an attachment blob from cloud storage into the local project folder of its parent
 * entity. It runs as a cancelable background task, with up to five running at once. RunAsync
 * checks that the blob exists, streams it into a file named after the blob and reports progress to
 * both the task and LinkedResource.LastProgress. It then stores the blob's content headers as file
 * metadata and marks caching complete. ValidateStart marks caching as Running before the base
 * check. On any failure the partial file is handed to a DeleteFileTask, the resource is marked
 * failed and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Azure;
using HeyRed.Mime;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	public class CacheRemoteAttachmentTask : BackgroundTask
	{
		internal CacheRemoteAttachmentTask(LinkedResource linkedResource) : this(linkedResource, null) { }
		/// <summary>
		/// linkedResource is required; settings may be null and is handed to the base constructor
		/// as given.
		/// </summary>
		internal CacheRemoteAttachmentTask(LinkedResource linkedResource, BackgroundTaskSettings settings) : base(settings)
		{
			if (linkedResource == null) throw new ArgumentNullException(nameof(linkedResource));
			LinkedResource = linkedResource;
		}

		public override int AllowedNumberOfParallelTasks => 5;
		public override bool AllowPending => true;
		public override bool IsCancelable => true;
		internal LinkedResource LinkedResource { get; }
		public override string LongName
		{
			get
			{
				// The display name is chosen in priority order: the stored file name; then, for an
				// errored resource, the file part of OriginalString, or a generic error text when
				// that is empty; else a waiting text. Example: no file name, Error flag set and
				// OriginalString "C:\docs\a.pdf" give "a.pdf".
				if (!string.IsNullOrEmpty(LinkedResource.Properties?.FileName)) return LinkedResource.Properties.FileName;
				if (LinkedResource.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error)) return string.IsNullOrEmpty(LinkedResource.OriginalString) ? Strings.Error : Path.GetFileName(LinkedResource.OriginalString);

				return Strings.LinkedResource_Waiting;
			}
		}

		/// <summary>
		/// The match is on the runtime type's simple name: Location and KnowledgeItem resolve to
		/// their Reference, a Reference to itself, and any other name, including a subclass's, to
		/// null.
		/// </summary>
		public override ICitaviEntity NavigationTarget => LinkedResource.ParentInternal.CitaviEntity.GetType().Name switch { "Location" => (LinkedResource.ParentInternal.CitaviEntity as Location).Reference, "KnowledgeItem" => (LinkedResource.ParentInternal.CitaviEntity as KnowledgeItem).Reference, "Reference" => LinkedResource.ParentInternal.CitaviEntity as Reference, _ => null };

		/// <summary>
		/// Uses null-conditionals, unlike Project and NavigationTarget, so an incomplete parent
		/// chain yields null instead of throwing.
		/// </summary>
		public CitaviEntity ParentEntity => LinkedResource?.ParentInternal?.CitaviEntity;

		public override Project Project => LinkedResource.ParentInternal.CitaviEntity.Project;

		public override string ShortName => Strings.CacheRemoteAttachmentTask_ShortName;

		/// <summary>
		/// Set only once the target path is known, so the catch block can tell whether a local file
		/// may exist; it stays null when failure happens earlier.
		/// </summary>
		private string _destinationPath;

		protected override BackgroundTaskErrorInfo EvaluateErrorInformation()
		{
			// Only the first inner exception of the faulted task is examined. A storage 404 maps
			// to AttachmentNotFound; every other status or exception type falls through to the
			// base classification.
			var innerException = Task?.Exception?.InnerException;
			if (innerException == null)
				return base.EvaluateErrorInformation();

			// Check for storage-blob-specific exceptions first.
			if (innerException is RequestFailedException storageEx)
			{
				switch (storageEx.Status)
				{
					case 404: // The blob, container, or account does not exist
						return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.AttachmentNotFound, innerException);
				}
			}

			return base.EvaluateErrorInformation();
		}

		protected override async Task RunAsync()
		{
			try
			{
				// Attributes are fetched before Properties is read below for the destination
				// file's extension.
				await LinkedResource.FetchAttributesAsync(CancellationToken);

				var blob = new global::Azure.Storage.Blobs.Specialized.BlockBlobClient(LinkedResource.Resolve());
				// Check whether the referenced linkedResource exists at all in the file storage.
				if (!await blob.ExistsAsync())
				{
					// This throws before any local file is created, so the catch block has nothing
					// to delete.
					throw new Exception("The blob does not exist.");
				}

				var blopProp = (await blob.GetPropertiesAsync()).Value;

				// The entity's folder must exist before the FileStream below can create the file
				// in it.
				LinkedResource.ParentInternal.CitaviEntity.Project.Addresses.EnsureFolderExists(LinkedResource.ParentInternal.CitaviFolder);

				// Example: blob name "abc123" and stored file name "Paper.pdf" give
				// "<folder>/abc123.pdf"; a file name with no extension leaves just the blob name.
				_destinationPath = Path.Combine(LinkedResource.ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(LinkedResource.ParentInternal.CitaviFolder), blob.Name + Path.GetExtension(LinkedResource.Properties.FileName));

				// Create the target file & stream.
				using (var fileStream = new FileStream(_destinationPath, FileMode.Create))
				{
					// Each reported percentage is mirrored onto LinkedResource.LastProgress as
					// well as the task's own progress.
					var progress = new Progress<int>((percentage) =>
					{
						LinkedResource.LastProgress = percentage;
						ReportProgress(percentage);
					});
					using (var progressStream = new ProgressStream(fileStream, progress))
					{
						// The stream is pre-sized only when the service reports a content length.
						if (blopProp.ContentLength is { } fileLength)
						{
							progressStream.SetLength(blopProp.ContentLength);
						}

						// The download honours the task's cancellation token; cancelling surfaces
						// as an exception handled by the catch below.
						await blob.DownloadToAsync(progressStream, CancellationToken);
					}
				}

				var fileName = LinkedResource.Properties.FileName;

				if (string.IsNullOrEmpty(fileName))
				{
					// Create a random name and use the content type to guess an extension.
					fileName = Path.GetRandomFileName();
					var extension = MimeTypesMap.GetExtension(LinkedResource.Properties.ContentType);
					if (!string.IsNullOrEmpty(extension))
					{
						fileName = Path.ChangeExtension(fileName, extension);
					}
				}	

				// Set attachment related metadata.
				var metadata = new Dictionary<string, string>
				{
					["ContentDisposition"] = blopProp.ContentDisposition,
					["ContentType"] = blopProp.ContentType
				};

				// The blob's content disposition and type are written as metadata on the cached
				// file.
				new FileInfo(_destinationPath).SetMetadata(metadata);

				// Completion is recorded last, only after the file is fully written and tagged.
				LinkedResource.SetCachingCompleted(_destinationPath);
			}
			catch
			{
				// Delete the cache file if it already exists
				if (!string.IsNullOrEmpty(_destinationPath) && File.Exists(_destinationPath))
				{
					// Deletion runs as a separate DeleteFileTask; the rethrow below faults the
					// task so that EvaluateErrorInformation can classify the error.
					Telemetry.TrackTrace($"{nameof(CacheRemoteAttachmentTask)}.{nameof(RunAsync)}:DeleteFileTask {_destinationPath}");
					new DeleteFileTask(_destinationPath).Start();
				}

				LinkedResource.SetCachingFailed();
				throw;
			}
			finally
			{
				// The progress reset runs on success, failure and cancellation alike.
				LinkedResource.LastProgress = 0;
			}
		}

		protected override bool ValidateStart()
		{
			// Running is set before the base validation, so it is set even when that validation
			// returns false.
			LinkedResource.CachingStatus = CachingStatus.Running;
			return base.ValidateStart();
		}
	}
}
