/*
 * Downloads a remote-URI linked resource into the project's folder for that resource and records
 * the caching outcome on the resource. ValidateStart marks the resource Running before the run
 * begins. RunAsync then downloads with a 30-second stall timeout and rejects HTML pages. It
 * renames the file when the server's content type implies another extension, and ends with
 * SetCachingCompleted, or with SetCachingFailed after deleting whatever was written.
 * RemoteUriCacheInfo is a settable bag of credentials and alternative URIs attached to the task.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ZenlaNia.Resources;
using System.Threading;
using System.IO;

namespace ZenlaNia.Citavi
{
	public class CacheRemoteUriAttachmentTask : BackgroundTask
	{
		#region Fields
		private LinkedResource _linkedResource;
		/// <summary>
		/// This is the longest the download may go without a progress event. Each progress event
		/// restarts the countdown.
		/// </summary>
		private const int StallTimeoutMilliseconds = 30000;
		#endregion

		#region Properties
		public override int AllowedNumberOfParallelTasks => 5;

		public override bool AllowPending => true;

		public LinkedResource LinkedResource => _linkedResource;

		public override string LongName => (string)LinkedResource;

		public RemoteUriCacheInfo RemoteUriCacheInfo { get; set; }

		public override string ShortName => Strings.CacheRemoteUriAttachmentTask_ShortName;

		public override Project Project => _linkedResource.ParentInternal.CitaviEntity.Project;
		#endregion

		public CacheRemoteUriAttachmentTask(LinkedResource linkedResource)
		{
			if (linkedResource == null)
				throw new ArgumentNullException(nameof(linkedResource));
			_linkedResource = linkedResource;

			// Only RemoteUri resources are accepted. Any other type throws at construction, before
			// a download can be attempted.
			if (_linkedResource.LinkedResourceType != LinkedResourceType.RemoteUri)
				throw new InvalidOperationException();
		}

		protected override async Task RunAsync()
		{
			var destinationPath = LinkedResource.AbsoluteFilePathInternal;
			var remoteUri = new Uri((string)LinkedResource);
			var fileName = Path.GetFileName(destinationPath);
			var extension = Path.GetExtension(destinationPath);
			// The target folder must exist before DownloadFileTaskAsync writes into it.
			LinkedResource.ParentInternal.CitaviEntity.Project.Addresses.EnsureFolderExists(LinkedResource.ParentInternal.CitaviFolder);

			var webClient = new WebClient();
			var timedOut = false;
			try
			{
				// The timer fires once, because its period is Infinite. Firing flags timedOut and
				// cancels the download, and any error from CancelAsync is ignored.
				using (var stallTimer = new Timer(state =>
				{
					timedOut = true;
					try { webClient.CancelAsync(); }
					catch {}
				}, null, StallTimeoutMilliseconds, Timeout.Infinite))
				{
					webClient.DownloadProgressChanged += (sender, e) =>
					{
						// A late progress event can arrive after the timer has been disposed, so
						// that ObjectDisposedException is ignored.
						try { stallTimer.Change(StallTimeoutMilliseconds, Timeout.Infinite); }
						catch (ObjectDisposedException) {}
						ReportProgress(e.ProgressPercentage, null);
					};

					// Cancelling the task also cancels the download, and the registration is
					// removed once the block is left.
					using (CancellationToken.Register(webClient.CancelAsync))
					{
						try
						{
							await webClient.DownloadFileTaskAsync(remoteUri, destinationPath);
						}
						catch (Exception ex) when (timedOut && IsRequestCanceled(ex))
						{
							// A cancellation is turned into a TimeoutException only when the stall
							// timer caused it. A user cancellation propagates unchanged.
							throw new TimeoutException();
						}
					}
				}

				// The HTML check runs before any rename, so a login or error page saved under the
				// resource's name is deleted rather than moved to a new extension.
				ThrowIfDownloadedContentIsWebPage(webClient, destinationPath);
				// destinationPath is reassigned so that, if SetCachingCompleted throws, the catch
				// deletes the renamed file rather than the old path.
				destinationPath = TryCorrectFileExtension(webClient, destinationPath, fileName, extension);
				LinkedResource.SetCachingCompleted(destinationPath);
			}
			catch
			{
				// A partial download is deleted so it is never taken for the cached copy, and the
				// failure is recorded before rethrowing so the resource leaves the Running state
				// set in ValidateStart.
				try { File.Delete(destinationPath); }
				catch {}
				LinkedResource.SetCachingFailed();
				throw;
			}
			finally
			{
				webClient.Dispose();
			}
		}

		// when the content type disagrees with the stored extension, rename the cached file accordingly.
		private string TryCorrectFileExtension(WebClient webClient, string destinationPath, string fileName, string extension)
		{
			var contentType = webClient.ResponseHeaders[HttpResponseHeader.ContentType];
			if (string.IsNullOrEmpty(contentType))
				return destinationPath;

			// For example, the header "Application/PDF; charset=x" is cut at ';', trimmed and
			// lowercased to "application/pdf", which maps to ".pdf". A file saved as "doc.bin" is
			// then moved to "doc.pdf" in the resource's folder.
			var serverExt = GetExtensionFromMimeType(contentType.Split(';')[0].Trim().ToLowerInvariant());
			if (serverExt != null && !extension.Equals(serverExt, StringComparison.OrdinalIgnoreCase))
			{
				var correctFileName = Path.ChangeExtension(fileName, serverExt);
				var correctedPath = Path.Combine(_linkedResource.ParentInternal.CitaviEntity.Project.Addresses.GetFolderPath(_linkedResource.ParentInternal.CitaviFolder), correctFileName);
				// File.Move fails when the target exists, so a file already holding the corrected
				// name is removed first.
				if (File.Exists(correctedPath))
					File.Delete(correctedPath);
				File.Move(destinationPath, correctedPath);
				return correctedPath;
			}
			return destinationPath;
		}

		/// <summary>
		/// Unlisted types return null, which leaves the downloaded file's name unchanged.
		/// </summary>
		static string GetExtensionFromMimeType(string mimeType)
		{
			switch (mimeType)
			{
				case "application/pdf": return ".pdf";
				case "image/jpeg":
				case "image/jpg":   return ".jpg";
				case "image/png":   return ".png";
				case "image/gif":   return ".gif";
				case "application/msword": return ".doc";
				case "application/vnd.openxmlformats-officedocument.wordprocessingml.document": return ".docx";
				default: return null;
			}
		}

		protected override bool ValidateStart()
		{
			// The status is set before the base check runs.
			_linkedResource.CachingStatus = CachingStatus.Running;
			return base.ValidateStart();
		}

		private void ThrowIfDownloadedContentIsWebPage(WebClient webClient, string destinationPath)
		{
			// When no file was written, there is nothing to inspect.
			if (!File.Exists(destinationPath))
				return;

			// Either an HTML content type or HTML markup at the start of the file is enough to
			// reject the download.
			if (!ResponseIsHtml(webClient) && !FileStartsWithHtml(destinationPath))
				return;

			try { File.Delete(destinationPath); }
			catch {}
			throw new RemoteContentIsWebPageException(ControlTexts.PreviewControl_errorTextEditor_Remote);
		}

		private static bool IsRequestCanceled(Exception ex)
		{
			if (ex is OperationCanceledException)
				return true;
			// DownloadFileTaskAsync can report a cancel either as an OperationCanceledException,
			// which includes TaskCanceledException, or as a WebException with status
			// RequestCanceled.
			if (ex is WebException webEx && webEx.Status == WebExceptionStatus.RequestCanceled)
				return true;
			return false;
		}

		private static bool ResponseIsHtml(WebClient webClient)
		{
			// A missing header collection or header counts as not HTML.
			var contentType = webClient.ResponseHeaders?[HttpResponseHeader.ContentType];
			return !string.IsNullOrEmpty(contentType)
				&& contentType.TrimStart().StartsWith("text/html", StringComparison.OrdinalIgnoreCase);
		}

		private static bool FileStartsWithHtml(string path)
		{
			try
			{
				string head;
				using (var reader = new System.IO.StreamReader(path))
				{
					var buffer = new char[1024];
					var count = reader.Read(buffer, 0, buffer.Length);
					// Only the first 1024 characters are examined, after leading spaces, tabs and
					// line breaks are removed.
					head = new string(buffer, 0, count).TrimStart(' ', '\t', '\r', '\n');
				}
				// The text must open with '<'. For example, "  <!doctype html>" passes to the
				// search below, while "%PDF" returns false here.
				if (head.Length == 0 || head[0] != '<')
					return false;

				return head.IndexOf("<!DOCTYPE HTML", StringComparison.OrdinalIgnoreCase) >= 0
					|| head.IndexOf("<HTML", StringComparison.OrdinalIgnoreCase) >= 0;
			}
			catch
			{
				// A file that cannot be read is treated as not HTML.
				return false;
			}
		}
	}

	public class RemoteUriCacheInfo
	{
		public ICredentials Credentials { get; set; }
		public bool IsAuthenticationRequired{ get; set;}
		public bool IsWebProxyAuthenticationRequired{ get; set; }
		public Uri OverridingUri { get; set; }
		public Uri RelayedUri { get; set; }
		public ICredentials WebProxyCredentials { get; set; }
	}
}
