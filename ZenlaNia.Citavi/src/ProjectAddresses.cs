/*
 * Works out, creates and checks the folders where a project's attachment files, covers and recycle
 * bin live, and copies attached files into a temporary staging folder. The lazy
 * AttachmentsFolderPath getter is the central piece: it picks a folder from the project settings,
 * checks or creates the Covers and RecycleBin subfolders, and switches to the default folder on
 * failure, setting IsAttachmentsFolderInFallbackMode. The cached path and URI fields are shared
 * state. ChangeAttachmentsFolderPath and RefreshAttachmentsFolderPath overwrite that cache and
 * then move attachment files, while MoveLeftBehindAttachments moves files stored during fallback
 * mode.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	public class ProjectAddresses
	{
		/// <summary>
		/// Root path of the staging folders used when attachment files are copied to a temporary folder
		/// (Windows Long-Path form).
		/// </summary>
		internal static readonly string TemporaryAttachmentStagingRootPath =
			System.IO.Path.Combine(System.IO.Path2.GetLongPathName(System.IO.Path.GetTempPath()), "ZenlaNia Software");

		/// <summary>
		/// Cache for AttachmentsFolderPath; while null the getter computes it again, and
		/// ChangeAttachmentsFolderPath and RefreshAttachmentsFolderPath assign it directly.
		/// </summary>
		internal string _attachmentsFolderPath;
		/// <summary>
		/// Cache for AttachmentsUri; reset to null whenever the folder path changes so the next
		/// read rebuilds it from the new folder.
		/// </summary>
		private Uri _attachmentsUri;

		/// <summary>
		/// Only stores the project; every path is derived later from its type and settings, so
		/// nothing is touched on disk here.
		/// </summary>
		public ProjectAddresses(Project project)
		{
			Project = project;
		}

		#region Properties

		public string AttachmentsFolderPath
		{
			get
			{
				// EnsureInitialized keeps the first non-null result; if the factory throws, the
				// field stays null and the next read retries the whole computation, including its
				// folder creation and telemetry side effects.
				return LazyInitializer.EnsureInitialized(ref _attachmentsFolderPath, () =>
				{
					// Word add-in projects skip expansion, existence checks and folder creation
					// and just take the configured path or the default.
					if (Project.ProjectType == ProjectType.WordAddIn)
					{
						if (String.IsNullOrEmpty(Project.ProjectSettings.AttachmentsFolderPath))
						{
							return DefaultAttachmentsFolderPath;
						}

						return Project.ProjectSettings.AttachmentsFolderPath;
					}

					var trimmedPath = default(string);
					// An empty setting or one equal to the default goes straight to the default
					// folder, but without setting IsAttachmentsFolderInFallbackMode, because the
					// default folder was chosen and was not a failed custom folder.
					bool fallback = IsDefaultAttachmentsFolderPath(Project.ProjectSettings.AttachmentsFolderPath);

					if (!fallback)
					{
						#region Expand Environment Variables

						// A path such as "%USERPROFILE%\Attachments" is expanded here; if any
						// variable stays unresolved, the default folder is used instead of a
						// half-expanded path.
						var result = Environment.ExpandEnvironmentVariablesWithCheck(Project.ProjectSettings.AttachmentsFolderPath);

						if (!result.Success)
						{
							Telemetry.TrackTrace($"ProjectSettings.AttachmentsFolderPath is \"{Project.ProjectSettings.AttachmentsFolderPath}\". The environment variables in this path were expanded to \"{result.ExpandedPath}\". However, the check returns no success, not all environment variables could be expanded successfully. The AttachmentsFolderPath will be set to the fallback folder.");
							IsAttachmentsFolderInFallbackMode = true;
							fallback |= true;

							// Jumps past the folder checks so the fallback block below builds the
							// default folder.
							goto Fallback;
						}

						trimmedPath = result.ExpandedPath;

						#endregion

						#region Ensure Specific Folders Exist

						var attachmentsFolder = new DirectoryInfo(trimmedPath);

						// Read-only projects must not create the attachments folder itself; only
						// the Covers and RecycleBin subfolders may be created, and only when the
						// user can write to the parent.
						if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.Read)
						{
							// If a project file is shared, it can be opened with original or retailer only read permissions.
							// In this case, Citavi should not create folders in the network. But it has to check, if folders exists and have the right permissions.

							try
							{
								// Any throw in this try block is caught below and turns into
								// fallback mode, so each failed check ends in the default folder
								// and not in an exception for the caller.
								if (!attachmentsFolder.Exists)
								{
									throw new DirectoryNotFoundException("AttachmentsFolder does not exist");
								}
								if (!System.IO.Path2.CheckAccess(attachmentsFolder, System.Security.Principal.WindowsIdentity.GetCurrent(), System.Security.AccessControl.FileSystemRights.Read))
								{
									throw new UnauthorizedAccessException("Windows Identity " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + " has no \"Read\" file system rights for AttachmentsFolder " + attachmentsFolder.FullName);
								}

								var coversFolder = new DirectoryInfo(Path.Combine(trimmedPath, "Covers"));

								// A missing Covers folder is created when write access exists;
								// otherwise the configured folder counts as unusable.
								if (!coversFolder.Exists)
								{
									if (System.IO.Path2.CheckAccess(attachmentsFolder, System.Security.Principal.WindowsIdentity.GetCurrent(), System.Security.AccessControl.FileSystemRights.Write))
									{
										coversFolder.Create();
									}
									else
									{
										throw new DirectoryNotFoundException("CoversFolder does not exist.");
									}
								}

								// The read check runs after any creation so a folder created just
								// now is verified too.
								if (!System.IO.Path2.CheckAccess(coversFolder, System.Security.Principal.WindowsIdentity.GetCurrent(), System.Security.AccessControl.FileSystemRights.Read))
								{
									throw new UnauthorizedAccessException("Windows Identity " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + " has no \"Read\" file system rights for CoversFolder " + coversFolder.FullName);
								}

								var recycleBinFolder = new DirectoryInfo(Path.Combine(trimmedPath, "RecycleBin"));
								// Same rule as for Covers: create if writable, otherwise fall
								// back.
								if (!recycleBinFolder.Exists)
								{
									if (System.IO.Path2.CheckAccess(attachmentsFolder, System.Security.Principal.WindowsIdentity.GetCurrent(), System.Security.AccessControl.FileSystemRights.Write))
									{
										recycleBinFolder.Create();
									}
									else
									{
										throw new DirectoryNotFoundException("RecycleBinFolder does not exist.");
									}
								}

								if (!System.IO.Path2.CheckAccess(recycleBinFolder, System.Security.Principal.WindowsIdentity.GetCurrent(), System.Security.AccessControl.FileSystemRights.Read))
								{
									throw new UnauthorizedAccessException("Windows Identity " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + " has no \"Read\" file system rights for RecycleBinFolder " + recycleBinFolder.FullName);
								}
							}
							catch (Exception ex)
							{
								// Something went wrong. Use fallback mode.
								Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Terminal, ("Description", $"ProjectSettings.AttachmentsFolderPath is \"{Project.ProjectSettings.AttachmentsFolderPath}\". This folder or one of the subfolders does not exist, or the current user has no read access to it. The AttachmentsFolderPath will be set to the fallback folder."));
								fallback = true;
								IsAttachmentsFolderInFallbackMode = true;
							}
						}
						else
						{
							try
							{
								// In the write branch the attachments folder is created on demand,
								// then each folder is probed with a test file to prove it is
								// writable.
								if (!attachmentsFolder.Exists)
								{
									attachmentsFolder.Create();
								}

								// If the project is already opened with Write permissions, and another Citavi instance started to open it with ReadOnly permissions... it will destroy our Write permissions.
								// In this case this method should throw an exception, this sometimes leads to apply fallback mode. To support more stability we will do the following workaorund:
								// After a project was opened and permissions are set to Write, the application will check access and throw an exception when we know there has been a permission mismatch.
								try
								{
									// A failing probe on the main folder means the project has
									// write access but the folder does not; the flag records this
									// and the rethrow lets the outer catch switch to fallback
									// mode.
									System.IO.Path2.TryCreateFile(attachmentsFolder, true);
								}
								catch
								{
									HasProjectWriteAndAttachmentsFolderReadPermissionsMismatch = true;
									throw;
								}

								// CreateSubdirectory returns the Covers folder, creating it when
								// missing, before its write probe.
								var coversFolder = attachmentsFolder.CreateSubdirectory("Covers");
								if (!coversFolder.Exists)
								{
									coversFolder.Create();
								}
								System.IO.Path2.TryCreateFile(coversFolder, true);

								var recycleBinFolder = attachmentsFolder.CreateSubdirectory("RecycleBin");
								if (!recycleBinFolder.Exists)
								{
									coversFolder.Create();
								}

								// A failed probe here also reaches the outer catch and forces
								// fallback mode.
								System.IO.Path2.TryCreateFile(recycleBinFolder, true);
							}
							catch (Exception ex)
							{
								// Something went wrong. Use fallback mode.
								Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Terminal, ("Description", $"ProjectSettings.AttachmentsFolderPath is \"{Project.ProjectSettings.AttachmentsFolderPath}\". This folder or one of the subfolders could not be created, or they are read-only. The AttachmentsFolderPath will be set to the fallback folder."));
								fallback = true;
								IsAttachmentsFolderInFallbackMode = true;
							}
						}

						#endregion
					}

				Fallback:

					if (fallback)
					{
						// Default folder, used both when no custom folder was set and when the
						// custom folder failed; errors while creating it are not caught and leave
						// the cache empty.
						trimmedPath = DefaultAttachmentsFolderPath;
						var attachmentsFolder = new DirectoryInfo(trimmedPath);

						if (!attachmentsFolder.Exists)
						{
							attachmentsFolder.Create();
						}

						var coversFolder = attachmentsFolder.CreateSubdirectory("Covers");
						if (!coversFolder.Exists)
						{
							coversFolder.Create();
						}

						var recycleBinFolder = attachmentsFolder.CreateSubdirectory("RecycleBin");
						if (!recycleBinFolder.Exists)
						{
							coversFolder.Create();
						}
					}

					// Logs the chosen folder on every computation, custom or default.
					Telemetry.TrackTrace($"AttachmentsFolderPath is set to \"{trimmedPath}\".");

					return trimmedPath;
				});
			}
		}

		public Uri AttachmentsUri
		{
			get
			{
				// Built once from AttachmentsFolderPath and reused as the base for
				// MakeRelativeUri.
				return LazyInitializer.EnsureInitialized(ref _attachmentsUri, () =>
				{
					try
					{
						// A placeholder file name is appended so the folder becomes the parent of
						// the URI's last segment; resolving relative to "C:\P\Att\dummy.tmp" turns
						// "C:\P\Att\a.pdf" into "a.pdf", while a base of "C:\P\Att" would resolve
						// against "C:\P".
						return new Uri(Path.Combine(AttachmentsFolderPath, "dummy.tmp"));
					}
					catch (Exception ex)
					{
						// Logged as critical and rethrown, so the cache stays null and the next
						// read tries again.
						Telemetry.TrackException(ex, SeverityLevel.Critical, ExceptionFlow.Terminal, ("AttachmentsFolderPath", AttachmentsFolderPath));
						throw;
					}
				});
			}
		}

		public string DefaultAttachmentsFolderPath
		{
			get
			{
				// Each project type has its own default location; types not listed throw.
				switch (Project.ProjectType)
				{
					case ProjectType.DesktopSQLite:
						// SQLite projects keep attachments beside the project file, in a "Citavi
						// Attachments" folder in the same directory.
						return Path.Combine(Path.GetDirectoryName(Project.DesktopProjectConfiguration.ConnectionIdentifier), "Citavi Attachments");
					case ProjectType.DesktopSqlServer:

						var version = Environment.InformationalVersion;
						// A version such as 6.9.2 is treated as 7.0, so the folder is named after
						// Major 7; 6.9.0 stays 6 because Build is 0.
						if (version.Minor == 9 && version.Build > 0)
						{
							version = new Version(version.Major + 1, 0);
						}

						var folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), $"Citavi {version.Major} {"Citavi Attachments"}");
						// The project name, with characters that are invalid in file names
						// removed, becomes the subfolder under the versioned Documents folder.
						var folderName = StringUtility.Clean(Project.Name, IllegalCharacters.None, false, Path.GetInvalidFileNameChars());

						if (String.IsNullOrEmpty(folderName))
						{
							// When cleaning leaves nothing, a random file name is used as the
							// subfolder name.
							folderName = Path.GetRandomFileName();
						}

						return Path.Combine(folder, folderName);

					case ProjectType.DesktopCloud:
						// Cloud projects keep attachments inside the project cache folder that the
						// engine configuration supplies.
						return Path.Combine(Project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, Project), "Citavi Attachments");
					case ProjectType.WordAddIn:
					case ProjectType.Volatile:

						if (String.IsNullOrEmpty(Project.Key))
						{
							// Assigning a generated key is a side effect of this getter; once the
							// key is stored, later calls return the same temp path.
							Project.Key = PasswordGenerator.WebKey.Generate();
						}

						return Path.Combine(Path.GetTempPath(), Project.Key, "Citavi Attachments");

					default:
						throw new ProjectTypeNotImplementedException();
				}
			}
		}

		/// <summary>
		/// Set only when the write probe on the configured folder failed although the project was
		/// opened with write permissions.
		/// </summary>
		public bool HasProjectWriteAndAttachmentsFolderReadPermissionsMismatch
		{
			get;
			private set;
		}

		/// <summary>
		/// True only after a custom folder failed and the default folder was used instead; cleared
		/// when a custom folder is applied successfully.
		/// </summary>
		public bool IsAttachmentsFolderInFallbackMode
		{
			get;
			private set;
		}

		public Project Project
		{
			get;
			private set;
		}

		#endregion

		#region Methods	

		public Task ChangeAttachmentsFolderPath(string path)
		{
			// Only SQLite projects may change their folder; every other type throws before
			// anything on disk is touched.
			if (Project.ProjectType != ProjectType.DesktopSQLite)
			{
				throw new InvalidOperationException(String.Format("{0} is not allowed for {1}.{2}.", nameof(ChangeAttachmentsFolderPath), nameof(ProjectType), Project.ProjectType));
			}

			#region Expand Environment Variables

			path = System.IO.Path2.TrimPath(path, false);
			String newAttachmentsFolderPath;

			// Choosing the default folder stores null in the settings, so the project follows the
			// default if it moves later.
			if (IsDefaultAttachmentsFolderPath(path))
			{
				path = null;

				newAttachmentsFolderPath = DefaultAttachmentsFolderPath;

				var attachmentsFolder = new DirectoryInfo(newAttachmentsFolderPath);
				if (!attachmentsFolder.Exists)
				{
					attachmentsFolder.Create();
				}

				var coversFolder = attachmentsFolder.CreateSubdirectory("Covers");
				if (!coversFolder.Exists)
				{
					coversFolder.Create();
				}

				var recycleBinFolder = attachmentsFolder.CreateSubdirectory("RecycleBin");
				if (!recycleBinFolder.Exists)
				{
					coversFolder.Create();
				}
			}
			else
			{
				// Unlike the getter, an unresolved environment variable here throws
				// FormatException instead of falling back.
				var result = Environment.ExpandEnvironmentVariablesWithCheck(path);
				if (!result.Success)
				{
					throw new FormatException($"Parameter \"path\" is \"{path}\". The environment variables in this path were expanded to \"{result.ExpandedPath}\". However, the check returns no success, not all environment variables could be expanded successfully.");
				}

				#endregion

				#region Ensure Specific Folders Exist

				var attachmentsFolder = new DirectoryInfo(result.ExpandedPath);

				if (!attachmentsFolder.Exists)
				{
					attachmentsFolder.Create();
				}
				System.IO.Path2.TryCreateFile(attachmentsFolder, true);

				var coversFolder = attachmentsFolder.CreateSubdirectory("Covers");
				if (!coversFolder.Exists)
				{
					coversFolder.Create();
				}
				System.IO.Path2.TryCreateFile(coversFolder, true);

				var recycleBinFolder = attachmentsFolder.CreateSubdirectory("RecycleBin");
				if (!recycleBinFolder.Exists)
				{
					coversFolder.Create();
				}
				System.IO.Path2.TryCreateFile(recycleBinFolder, true);

				#endregion

				newAttachmentsFolderPath = result.ExpandedPath;
			}

			// The fallback state is saved before being cleared so that files left in the default
			// folder can be moved at the end.
			bool usedFallbackMode = IsAttachmentsFolderInFallbackMode;
			IsAttachmentsFolderInFallbackMode = false;

			// The old URIs have to be read before the settings are overwritten; at this point
			// AttachmentsFolderPath still returns the cached old folder, or computes it from the
			// old settings.
			var oldAttachmentsUri = new Uri(AttachmentsFolderPath);
			var oldCoversFolderUri = new Uri(Project.Addresses.GetFolderPath(CitaviFolder.Covers));

			// Stores the unexpanded path, or null for the default, so environment variables are
			// expanded again whenever the project is opened.
			Project.ProjectSettings.AttachmentsFolderPath = path;

			// Check whether the new location is the same folder as the old one
			var newFileName = Guid.NewGuid().ToString();
			var newFileCreated = false;

			try
			{
				// A uniquely named file is created in the old folder and looked up through the new
				// path; if it is found, both paths reach the same physical folder (for example a
				// mapped drive and its UNC path) and no files need to move.
				File.Create(Path.Combine(oldAttachmentsUri.GetLocalPathSafe(), newFileName)).Dispose();
				newFileCreated = File.Exists(Path.Combine(newAttachmentsFolderPath, newFileName));
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
				try
				{
					// The probe file is removed in every case; a failure is only logged.
					File.Delete(Path.Combine(oldAttachmentsUri.GetLocalPathSafe(), newFileName));
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
				}
			}

			// The cache is replaced directly because EnsureInitialized would keep returning the
			// old value.
			_attachmentsFolderPath = newAttachmentsFolderPath;
			_attachmentsUri = null;
	
			var tasks = new List<BackgroundTask>();

			if (!newFileCreated)
			{
				// Attachment files of locations and knowledge items are moved relative to the old
				// attachments folder; files flagged as stored in fallback mode are handled by
				// MoveLeftBehindAttachments.
				foreach (var linkedResource in Project.GetLinkedResources(typeof(Location), typeof(KnowledgeItem)).Where(lr => lr.LinkedResourceType == LinkedResourceType.AttachmentFile && !lr.AttachmentFolderWasInFallbackMode))
				{
					linkedResource.MoveToNewAttachmentsFolderAsync(oldAttachmentsUri);
					tasks.Add(linkedResource.GetAttachingTask());
				}

				// References keep their files in the covers folder, so they are moved relative to
				// the old covers URI.
				foreach (var linkedResource in Project.GetLinkedResources(typeof(Reference)).Where(lr => lr.LinkedResourceType == LinkedResourceType.AttachmentFile && !lr.AttachmentFolderWasInFallbackMode))
				{
					linkedResource.MoveToNewAttachmentsFolderAsync(oldCoversFolderUri);
					tasks.Add(linkedResource.GetAttachingTask());
				}
			}

			if (usedFallbackMode)
			{
				// Runs after the cache update, so it sees the new custom folder and fallback mode
				// already cleared.
				MoveLeftBehindAttachments();
			}

			// The returned task finishes when the attaching tasks collected for the moved files
			// have finished; with no moves the list is empty.
			return tasks.WaitBackgroundTasks();
		}

		/// <summary>
		/// Indicates whether the specified file is located below the temporary attachment staging root folder
		/// (<see cref="TemporaryAttachmentStagingRootPath"/>), also when compared by its long path name.
		/// </summary>
		/// <param name="fileInfo">The file to check.</param>
		/// <returns><see langword="true"/> if the file lives below the staging root folder, otherwise <see langword="false"/>.</returns>
		internal static bool IsInTemporaryAttachmentStagingFolder(FileInfo fileInfo)
		{
			// A null file is never in the staging folder.
			if (fileInfo == null)
			{
				return false;
			}

			if (System.IO.Path2.IsBelowFolder(fileInfo, TemporaryAttachmentStagingRootPath))
			{
				return true;
			}

			// Compare again with the long path name of the file.
			var longPath = System.IO.Path2.GetLongPathName(fileInfo.FullName);
			// If the long form equals the given path there is nothing different to compare, so the
			// first negative result stands.
			if (String.Equals(longPath, fileInfo.FullName, StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}

			// A short 8.3 path such as "C:\Users\ABCDEF~1\..." can miss the long-form root prefix,
			// so the check is repeated with the expanded long name.
			return System.IO.Path2.IsBelowFolder(new FileInfo(longPath), TemporaryAttachmentStagingRootPath);
		}

		/// <summary>
		/// Copies attachment files with <see cref="LinkedResourceStatus.Attached"/> to temporary folders
		/// (attachments, then covers). Also clears <see cref="LinkedResource.TemporaryUriString"/> before each copied file is staged.
		/// </summary>
		/// <param name="cancellationToken">Token to cancel the operation.</param>
		/// <param name="progress">Progress reporter.</param>
		/// <returns>Copy failures collected from per-resource file or I/O problems.</returns>
		public async Task<List<(LinkedResource LinkedResource, System.IO.IOException IoException)>> CopyFileAttachmentsToTemporaryFolder(CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
		{
			// Both lists are materialised up front so count is fixed before any progress is
			// reported.
			var locationsAndKnowledgeItems = Project.GetLinkedResources(typeof(Location), typeof(KnowledgeItem))
				.Where(lr => lr.LinkedResourceType == LinkedResourceType.AttachmentFile && lr.LinkedResourceStatus == LinkedResourceStatus.Attached)
				.ToList();
			var covers = Project.GetLinkedResources(typeof(Reference))
				.Where(lr => lr.LinkedResourceType == LinkedResourceType.AttachmentFile && lr.LinkedResourceStatus == LinkedResourceStatus.Attached)
				.ToList();

			var count = locationsAndKnowledgeItems.Count + covers.Count;
			var ioExceptions = new List<(LinkedResource LinkedResource, System.IO.IOException IoException)>();
			var ioExceptionsLock = new Object();
			var i = 0;
			DirectoryInfo tempFolder = null;

			// Select is lazy and the lambda reads tempFolder when Task.WhenAll enumerates it, so
			// each batch uses the folder assigned just before its WhenAll call.
			IEnumerable<Task> CreateTasks(IEnumerable<LinkedResource> linkedResources)
			{
				return linkedResources.Select(lr => CopyToTemporaryFolderAsync(lr, tempFolder, ioExceptions, ioExceptionsLock, cancellationToken)
					.ContinueWith(t =>
					{
						// Propagate ordinary cancellation.
						if (t.IsCanceled)
						{
							// Rethrows the cancellation from the continuation so WhenAll and the
							// await surface it, and no progress is reported for that item.
							t.GetAwaiter().GetResult();
						}

						// I/O failures are recorded and let the other copies continue; any other
						// fault is rethrown and faults the whole operation.
						RecordFaultedStagingException(t, lr, ioExceptions, ioExceptionsLock);

						// Progress is computed with integer division: with count 3 the reports are
						// 33, 66 and 100.
						progress.ReportSafe(Interlocked.Increment(ref i) * 100 / count);
					},
					CancellationToken.None,
					TaskContinuationOptions.None,
					TaskScheduler.Default));
			}

			// With nothing to copy, no staging folder is created and the empty list is returned.
			if (count == 0)
			{
				return ioExceptions;
			}

			// Each call gets its own randomly named folder under the staging root, so concurrent
			// or repeated copies don't collide.
			tempFolder = new DirectoryInfo(Path.Combine(TemporaryAttachmentStagingRootPath, Path.GetRandomFileName()));
			tempFolder.Create();

			await Task.WhenAll(CreateTasks(locationsAndKnowledgeItems));

			// Covers go into a "Covers" subfolder of the same staging folder, created only after
			// every attachment copy has finished.
			tempFolder = new DirectoryInfo(Path.Combine(tempFolder.FullName, "Covers"));
			tempFolder.Create();

			await Task.WhenAll(CreateTasks(covers));

			return ioExceptions;
		}

		private static void RecordFaultedStagingException(Task task, LinkedResource linkedResource, List<(LinkedResource LinkedResource, System.IO.IOException IoException)> ioExceptions, object ioExceptionsLock)
		{
			// Successful and canceled tasks leave the list untouched.
			if (task.Status != TaskStatus.Faulted || task.Exception == null)
			{
				return;
			}

			if (!task.Exception.InnerExceptions.Any())
			{
				throw task.Exception;
			}

			// Only the first inner exception is inspected; FileNotFoundException and
			// PathTooLongException count as well because they derive from IOException.
			if (!(task.Exception.InnerExceptions[0] is System.IO.IOException ioException))
			{
				throw task.Exception;
			}

			// Copies run in parallel, so additions to the shared list go through the shared lock.
			lock (ioExceptionsLock)
			{
				ioExceptions.Add((linkedResource, ioException));
			}
		}

		private static async Task CopyToTemporaryFolderAsync(LinkedResource linkedResource, DirectoryInfo folder, List<(LinkedResource LinkedResource, System.IO.IOException IoException)> ioExceptions, object ioExceptionsLock, CancellationToken cancellationToken)
		{
			// Attachments copied to the staging folder must always be exported/imported from the
			// real source path. Clear any stale staging path from a previous export/copy so
			// LinkedResource.Resolve() does not keep pointing at, or copying, an outdated staging file.
			linkedResource.TemporaryUriString = null;

			// The reset above runs before the cancellation check, so even a canceled item has no
			// stale staging path.
			cancellationToken.ThrowIfCancellationRequested();

			// A test hook can skip a file; it returns without a staging path and without a
			// recorded failure.
			if (Testing.TestEnvironment.ShouldSkipAttachmentStaging(linkedResource.UriString))
			{
				Telemetry.TrackTrace($"ProjectAddresses.CopyFileAttachmentsToTemporaryFolder.Copy:StagingSkippedForTest {linkedResource.UriString}", SeverityLevel.Error);
				return;
			}

			// The status is checked again because it can change between building the list and
			// running this copy.
			if (linkedResource.LinkedResourceStatus != LinkedResourceStatus.Attached)
			{
				return;
			}

			if (!TryResolveSourceFile(linkedResource, ioExceptions, ioExceptionsLock, out var fileInfo))
			{
				return;
			}

			// The staged file keeps the original file name from the URI and goes into the current
			// batch folder.
			var newFileName = Path.Combine(folder.FullName, Path.GetFileName(linkedResource.UriString));
			newFileName = await CopyWithPathTooLongFallbackAsync(fileInfo, folder, linkedResource.UriString, newFileName, cancellationToken);
			Telemetry.TrackTrace($"ProjectAddresses.CopyFileAttachmentsToTemporaryFolder.Copy:Staged {fileInfo.FullName} -> {newFileName}");
			// Set only after a successful copy, so a failed copy leaves TemporaryUriString null.
			linkedResource.TemporaryUriString = newFileName;
		}

		private static bool TryResolveSourceFile(LinkedResource linkedResource, List<(LinkedResource LinkedResource, System.IO.IOException IoException)> ioExceptions, object ioExceptionsLock, out FileInfo fileInfo)
		{
			try
			{
				// Resolve supplies the real source location; the method returns true only when
				// that file exists.
				fileInfo = new FileInfo(linkedResource.Resolve().GetLocalPathSafe());
				if (fileInfo.Exists)
				{
					return true;
				}

				Telemetry.TrackTrace($"ProjectAddresses.CopyFileAttachmentsToTemporaryFolder.Copy:SourceFileMissing {fileInfo.FullName}");

				lock (ioExceptionsLock)
				{
					// A missing source is recorded as FileNotFoundException, and the copy of this
					// item is skipped.
					ioExceptions.Add((linkedResource, new FileNotFoundException($"Attachment source file not found: '{fileInfo.FullName}'.", fileInfo.FullName)));
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackTrace($"ProjectAddresses.CopyFileAttachmentsToTemporaryFolder.Copy:ResolveFailed {linkedResource.UriString}");
				Telemetry.TrackException(ex);

				lock (ioExceptionsLock)
				{
					// A resolve failure is wrapped in an IOException so it lands in the same
					// failure list as other per-file problems.
					ioExceptions.Add((linkedResource, new System.IO.IOException($"Failed to resolve attachment source path '{linkedResource.UriString}'.", ex)));
				}

				fileInfo = null;
			}

			return false;
		}

		private static async Task<string> CopyWithPathTooLongFallbackAsync(FileInfo fileInfo, DirectoryInfo folder, string uriString, string destinationPath, CancellationToken cancellationToken)
		{
			try
			{
				await fileInfo.CopyToAsync(destinationPath, cancellationToken);
				return destinationPath;
			}
			catch (PathTooLongException)
			{
				// Some versions of Windows will throw PathTooLongException even thought the
				// path is shorter than 260 characters. Retry with a minimal long file name.
				var fileName = Path.ChangeExtension("Attachment", Path.GetExtension(uriString));
				destinationPath = Path2.GetUniqueFilePath(folder, fileName);
				try
				{
					await fileInfo.CopyToAsync(destinationPath, cancellationToken);
					return destinationPath;
				}
				catch (PathTooLongException)
				{
					// The path to the attachment folder seems to be too long.
					// Retry with the shortest possible path...
					fileName = Path.ChangeExtension("A", Path.GetExtension(uriString));
					destinationPath = Path2.GetUniqueFilePath(folder, fileName);
					await fileInfo.CopyToAsync(destinationPath, cancellationToken);
					return destinationPath;
				}
			}
		}

		internal void MoveLeftBehindAttachments()
		{
			// Only SQLite and SQL Server projects can have files left behind in fallback mode;
			// other types throw.
			if (Project.ProjectType != ProjectType.DesktopSQLite && Project.ProjectType != ProjectType.DesktopSqlServer)
			{
				throw new InvalidOperationException(String.Format("{0} is not allowed for {1}.{2}.", nameof(MoveLeftBehindAttachments), nameof(ProjectType), Project.ProjectType));
			}

			// Nothing is moved while the current folder is the default or fallback mode is still
			// active, because the files are already in the folder in use.
			if (IsDefaultAttachmentsFolderPath(AttachmentsFolderPath) || IsAttachmentsFolderInFallbackMode)
			{
				return;
			}

			// Covers all three owner types, since fallback-mode files of locations, knowledge
			// items and references were all stored in the default folder.
			var linkedResources = Project.GetLinkedResources(typeof(Location), typeof(KnowledgeItem), typeof(Reference)).Where(lr => lr.AttachmentFolderWasInFallbackMode).ToList();

			if (!linkedResources.Any())
			{
				return;
			}

			var newUri = new Uri(DefaultAttachmentsFolderPath);

			foreach (var linkedResource in linkedResources)
			{
				// The default folder's URI is passed because that is where fallback-mode files
				// were written; the returned tasks are not awaited here.
				linkedResource.MoveToNewAttachmentsFolderAsync(newUri);
			}
		}

		public void EnsureFolderExists(CitaviFolder citaviFolder)
		{
			var folderPath = GetFolderPath(citaviFolder);

			// An empty path means the folder type has no location for this project, so nothing is
			// created.
			if (String.IsNullOrEmpty(folderPath))
			{
				return;
			}

			try
			{
				// The write probe runs only right after creating the folder; an existing folder is
				// not checked.
				if (!Directory.Exists(folderPath))
				{
					var folder = new DirectoryInfo(folderPath);
					folder.Create();

					System.IO.Path2.TryCreateFile(folder, true);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				// Rethrown after logging, so callers still see the failure.
				throw;
			}
		}

		public string GetFolderPath(CitaviFolder identifier)
		{
			switch (Project.ProjectType)
			{
				case ProjectType.DesktopCloud:
				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:

					// Desktop projects get their folder layout from the engine configuration.
					return Project.Engine.DesktopEngineConfiguration.GetFolderPath(identifier, Project);

				case ProjectType.Volatile:
				case ProjectType.WordAddIn:

					// Volatile and Word add-in projects derive every folder from
					// AttachmentsFolderPath; other folder identifiers throw.
					switch (identifier)
					{
						case CitaviFolder.Attachments:
							return AttachmentsFolderPath;
						case CitaviFolder.Covers:

							// AttachmentsFolderPath can have environment variables in fallback mode (e.g. "c:\temp\%username%"). Same for Path.Combine(...)
							return Path.Combine(AttachmentsFolderPath, "Covers");

						case CitaviFolder.RecycleBin:

							// AttachmentsFolderPath can have environment variables in fallback mode (e.g. "c:\temp\%username%"). Same for Path.Combine(...)
							return Path.Combine(AttachmentsFolderPath, "RecycleBin");

						default:
							throw new NotSupportedException(StringUtility.FormatString("GetFolderPath() for identifier {0} is not supported for Volatile or WordAddIn Projects", identifier));
					}
			}

			// Reached only for project types not listed above.
			throw new NotImplementedException(StringUtility.FormatString("GetFolderPath() for identifier {0} is not implemented for ProjectType {1}", identifier, Project.ProjectType));
		}

		public bool IsDefaultAttachmentsFolderPath(string path)
		{
			// Null or empty means no custom folder was set, which counts as the default.
			if (String.IsNullOrEmpty(path))
			{
				return true;
			}

			path = System.IO.Path2.TrimPath(path, false);

			// Compared first unexpanded and then expanded, case-insensitively, so both
			// "%USERPROFILE%\..." and its expanded form match the default.
			if (path.Equals(DefaultAttachmentsFolderPath, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			path = Environment.ExpandEnvironmentVariables(path);

			return path.Equals(DefaultAttachmentsFolderPath, StringComparison.OrdinalIgnoreCase);
		}

		public Uri MakeRelativeUri(string uriString)
		{
			return MakeRelativeUri(new Uri(uriString));
		}

		public Uri MakeRelativeUri(Uri uri)
		{
			// Relative to the folder through the placeholder base, so "C:\P\Att\a b.pdf" becomes
			// "a%20b.pdf" and is then unescaped to "a b.pdf".
			return UriUtility.Unescape(AttachmentsUri.MakeRelativeUri(uri), UriKind.Relative);
		}

		public void RefreshAttachmentsFolderPath()
		{
			// Only useful when a custom folder is configured and is currently replaced by the
			// fallback, for example after the folder was unreachable at startup.
			if (IsDefaultAttachmentsFolderPath(Project.ProjectSettings.AttachmentsFolderPath) || !IsAttachmentsFolderInFallbackMode)
			{
				return;
			}

			#region Expand Environment Variables

			var result = Environment.ExpandEnvironmentVariablesWithCheck(Project.ProjectSettings.AttachmentsFolderPath);
			if (!result.Success)
			{
				// Thrown outside the try below, so unresolved variables reach the caller instead
				// of being only logged.
				throw new FormatException($"ProjectSettings.AttachmentsFolderPath is \"{Project.ProjectSettings.AttachmentsFolderPath}\". The environment variables in this path were expanded to \"{result.ExpandedPath}\". However, the check returns no success, not all environment variables could be expanded successfully.");
			}

			#endregion

			#region Ensure Specific Folders Exist

			// Any failure creating or probing the folders is logged and swallowed, leaving the
			// project in fallback mode with the cache unchanged.
			try
			{
				var attachmentsFolder = new DirectoryInfo(result.ExpandedPath);

				if (!attachmentsFolder.Exists)
				{
					attachmentsFolder.Create();
				}
				System.IO.Path2.TryCreateFile(attachmentsFolder, true);

				var coversFolder = attachmentsFolder.CreateSubdirectory("Covers");
				if (!coversFolder.Exists)
				{
					coversFolder.Create();
				}
				System.IO.Path2.TryCreateFile(coversFolder, true);

				var recycleBinFolder = attachmentsFolder.CreateSubdirectory("RecycleBin");
				if (!recycleBinFolder.Exists)
				{
					coversFolder.Create();
				}
				System.IO.Path2.TryCreateFile(recycleBinFolder, true);

				// The cache and fallback flag are updated before the move because
				// MoveLeftBehindAttachments returns early while fallback mode is set.
				_attachmentsFolderPath = result.ExpandedPath;
				_attachmentsUri = null;
				IsAttachmentsFolderInFallbackMode = false;

				MoveLeftBehindAttachments();
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			#endregion
		}

		#endregion
	}
}
