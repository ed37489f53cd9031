/*
 * Copies the local file behind a linked resource into its parent entity's attachment folder,
 * reporting progress as it goes, and then marks the resource as attached. When the resource's
 * action is Move, the source is deleted afterwards. The constructor accepts only resources whose
 * project is DesktopSQLite or DesktopSqlServer. RunAsync resolves the source, reserves a
 * destination path, streams the copy through a ProgressStream, runs the move cleanup and then
 * calls SetAttachingCompleted. On cancellation or error, a destination that was already reserved
 * is passed to a DeleteFileTask and the resource is marked failed, while LastProgress is reset to
 * 0 in every case.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Copy or moves a file to project's Attachments folder and attaches it to an entity.
    /// </summary>
    public class CopyOrMoveFileAttachmentTask : BackgroundTask
    {
        /// <summary>
        /// Set in RunAsync once the attachment file has been reserved. The catch blocks treat a
        /// non-empty value as a destination file to clean up, so it stays null when the source is
        /// missing.
        /// </summary>
        private string _destinationPath;

        #region Properties

        /// <inheritdoc/>
        public override int AllowedNumberOfParallelTasks => 1;

        /// <inheritdoc/>
        public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.ProjectSpecific;

        /// <inheritdoc/>
        public override bool AllowPending => true;

        /// <inheritdoc/>
        public override string LongName => LinkedResource;

        /// <summary>
        /// <see cref="Internal.LinkedResource"/>
        /// </summary>
        public LinkedResource LinkedResource { get; }

        /// <summary>
        /// Gets the Citavi entity that contains the <see cref="LinkedResource"/>
        /// </summary>
        public CitaviEntity ParentEntity => LinkedResource?.ParentInternal?.CitaviEntity;

        /// <inheritdoc/>
        public override Project Project => LinkedResource?.ParentInternal?.CitaviEntity?.Project;

        /// <inheritdoc/>
        public override ProjectCloseBehaviorWhenFaulted ProjectCloseBehaviorWhenFaulted => ProjectCloseBehaviorWhenFaulted.Warning;

        /// <inheritdoc/>
        public override string ShortName => Strings.CopyOrMoveFileAttachmentTask_ShortName;

        #endregion Properties

        #region Constructors
        /// <summary></summary>
        /// <param name="linkedResource">The <see cref="LinkedResource"/> to attach</param>
        /// <param name="settings"><see cref="BackgroundTaskSettings"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="linkedResource"/> is null</exception>
        /// <exception cref="ArgumentException"><see cref="LinkedResource.CitaviEntity.Project"/> has to be local or offline</exception>
        internal CopyOrMoveFileAttachmentTask(LinkedResource linkedResource, BackgroundTaskSettings settings = null) : base(settings)
        {
            if (linkedResource is null) throw new ArgumentNullException(nameof(linkedResource));
            // Only the two desktop local project types pass this check. Any other type, a cloud
            // project for example, throws an ArgumentException that names the rejected type.
            if (linkedResource.ParentInternal.CitaviEntity.Project.ProjectType is ProjectType.DesktopSQLite == false && linkedResource.ParentInternal.CitaviEntity.Project.ProjectType is ProjectType.DesktopSqlServer == false) throw new ArgumentException($"{nameof(ProjectType)} {linkedResource.ParentInternal.CitaviEntity.Project.ProjectType} is not supported by {nameof(CopyOrMoveFileAttachmentTask)}");

            LinkedResource = linkedResource;
        }
        #endregion Constructors

        #region Methods
        
        /// <inheritdoc/>
        protected override BackgroundTaskErrorInfo EvaluateErrorInformation()
        {
            // Unwraps the inner exception of the task's exception. A task that did not fault gives
            // null here and falls back to the base evaluation.
            var exception = Task?.Exception?.InnerException;

            if (exception == null)
                return base.EvaluateErrorInformation();

            // FileNotFoundException is the only exception with its own error code. Every other
            // exception gets the base class's result.
            if (exception is FileNotFoundException)
                return new BackgroundTaskErrorInfo(BackgroundTaskErrorInfo.BackgroundTaskErrorCode.AttachmentNotFound, exception);

            return base.EvaluateErrorInformation();
        }

        /// <inheritdoc/>
        protected override async Task RunAsync()
        {
            try
            { 
                // Resolving with ignoreCache: true and converting the result to a local path gives
                // the real source location rather than a cached copy.
                var fileInfo = new FileInfo(UriUtility.GetLocalPathSafe(LinkedResource.Resolve(ignoreCache: true)));

                // The existence check runs before a destination is reserved. A missing source
                // therefore throws while _destinationPath is still empty, and no DeleteFileTask is
                // started for it.
                if (!fileInfo.Exists)
                    throw new FileNotFoundException(Strings.FileNotFound.FormatString(fileInfo.FullName));

                // The name is derived from the source file name and the resource's own
                // AttachmentNaming mode. File.Create below then opens this path and truncates it
                // if it exists.
                _destinationPath = LinkedResource.ParentInternal.CreateUniqueAttachmentFile(fileInfo.Name, LinkedResource.AttachmentNaming);
                
                // Each reported percentage updates both the resource's LastProgress and the task's
                // own progress.
                var progress = new Progress<int>(percentage =>
                {
                    LinkedResource.LastProgress = percentage;
                    ReportProgress(percentage);
                });

                using (var fileStream = File.Create(_destinationPath))
                {
                    using (var progressStream = new ProgressStream(fileStream, progress))
                    {
                        // Remember: CopyTo does not report progress => we need to seal the stream with ProgressStream
                        progressStream.SetLength(fileInfo.Length);
                        // Cancelling through CancellationToken surfaces as an
                        // OperationCanceledException, which the first catch handles.
                        await fileInfo.CopyToAsync(progressStream, CancellationToken);
                    }
                }

                Telemetry.TrackTrace($"CopyOrMoveFileAttachmentTask.RunAsync:Copied {fileInfo.FullName} -> {_destinationPath}");

                // Runs only after both streams have been disposed, so the source is deleted only
                // once the whole copy has been written. A failed delete is swallowed inside, so it
                // does not stop completion.
                HandleMoveCleanup(fileInfo);
                // Marks the resource attached only after the move cleanup has run.
                LinkedResource.SetAttachingCompleted(_destinationPath);
            }
            catch (OperationCanceledException)
            {
                // delete destination
                if (!string.IsNullOrEmpty(_destinationPath))
                {
                    Telemetry.TrackTrace($"CopyOrMoveFileAttachmentTask.RunAsync:OperationCanceledException.DeleteFileTask {_destinationPath}");
                    // The delete task is started but not awaited, and its outcome does not change
                    // the result set below.
                    new DeleteFileTask(_destinationPath).Start();
                }

                // The exception is not rethrown, so a cancelled copy ends the task normally with
                // the resource marked failed.
                LinkedResource.SetAttachingFailed(Strings.LinkedResourceAttachingCanceled);
            }
            catch (Exception exception)
            {
                // delete destination
                if (!string.IsNullOrEmpty(_destinationPath))
                {
                    Telemetry.TrackTrace($"CopyOrMoveFileAttachmentTask.RunAsync:Exception.DeleteFileTask {_destinationPath}");
                    new DeleteFileTask(_destinationPath).Start();
                }

                if (exception is OperationCanceledException)
                {
                    LinkedResource.SetAttachingFailed(Strings.LinkedResourceAttachingCanceled, exception);
                }
                else if (exception is FileNotFoundException)
                {
                    // The message of the FileNotFoundException thrown earlier already contains the
                    // source's full path.
                    LinkedResource.SetAttachingFailed(Strings.LinkedResourceAttachingFileNotFound.FormatString(exception.Message), exception);
                }
                else
                {
                    LinkedResource.SetAttachingFailed(Strings.LinkedResourceAttachingError.FormatString(exception.Message), exception);
                }
            }
            finally
            {
                // Resetting in finally means no stale percentage is left on the resource after
                // success, failure or cancellation.
                LinkedResource.LastProgress = 0;
            }
        }
        

        /// <summary>
        /// Deletes the source only for AttachmentAction.Move. With ForceCopy set, it refuses to
        /// delete files outside the temporary attachment staging folder and logs a warning instead.
        /// Delete errors are logged as warnings and ignored.
        /// </summary>
        private void HandleMoveCleanup(System.IO.FileInfo fileInfo)
        {
            if (LinkedResource.AttachmentAction != AttachmentAction.Move)
                return;

            if (LinkedResource.ForceCopy && !ProjectAddresses.IsInTemporaryAttachmentStagingFolder(fileInfo))
            {
                Telemetry.TrackTrace($"CopyOrMoveFileAttachmentTask.RunAsync:RefusedDeleteOutsideStagingFolder {fileInfo.FullName}", SeverityLevel.Warning);
                return;
            }

            try
            {
                Telemetry.TrackTrace($"CopyOrMoveFileAttachmentTask.RunAsync:fileInfo.Delete {fileInfo.FullName}");
                fileInfo.Delete();
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Continue);
            }
        }
        #endregion Methods
    }
}
