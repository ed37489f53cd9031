/*
 * Moves a file into the project's RecycleBin folder. It copies the file there with progress
 * reporting, then deletes the original through a DeleteFileTask and awaits it. The constructor
 * requires a project and a non-empty path. A path that FileInfo rejects is logged and leaves
 * FileInfo null, and RunAsync then returns without doing anything. The task is hidden.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Moves a file to the RecycleBin folder
    /// </summary>
    public class MoveFileToRecycleBinTask : BackgroundTask
    {
        #region Properties

        /// <summary>
        /// The <see cref="FileInfo"/> object for the file
        /// </summary>
        public FileInfo FileInfo { get; }

        /// <inheritdoc />
        public override bool Hidden => true;

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="MoveFileToRecycleBinTask"/>
        /// </summary>
        /// <param name="project"></param>
        /// <param name="path"></param>
        /// <param name="settings"></param>
        internal MoveFileToRecycleBinTask(Project project, string path, BackgroundTaskSettings settings = null) : base(settings)
        {
            if (project == null) throw new ArgumentNullException(nameof(project));
            // An empty path is reported as ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException(nameof(path));
            try
            {
                FileInfo = new FileInfo(path);
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so construction still succeeds with
                // FileInfo left null.
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Continue, ("Description", "Could not create a FileInfo object from path"), ("path", path));
            }

            Project = project;
        }
        #endregion Constructors

        #region Methods

        /// <inheritdoc/>
        protected override async Task RunAsync()
        {
            // A path that could not be parsed, or a file that no longer exists, makes the task
            // finish without any work.
            if (FileInfo == null || !FileInfo.Exists) return;

            // The folder must exist before a unique file can be placed in it.
            Project.Addresses.EnsureFolderExists(CitaviFolder.RecycleBin);

            // The destination is built from the source's file name inside the RecycleBin folder
            // path.
            var destinationPath = Path2.CreateUniqueFile(new DirectoryInfo(Project.Addresses.GetFolderPath(CitaviFolder.RecycleBin)), FileInfo.Name);
            using (var fileStream = File.Create(destinationPath))
            {
                var progress = new Progress<int>(percentage => ReportProgress(percentage));
                using (var progressStream = new ProgressStream(fileStream, progress))
                {
                    // Remember: CopyTo does not report progress => we need to seal the stream with ProgressStream
                    progressStream.SetLength(FileInfo.Length);
                    await FileInfo.CopyToAsync(progressStream, CancellationToken);
                }
            }

            // The original is deleted only after the copy streams have been disposed. If the copy
            // is cancelled or throws, execution never gets here and the original stays in place.
            var deleteFileTask = new DeleteFileTask(FileInfo.FullName);
            Telemetry.TrackTrace("MoveFileToRecycleBinTask.RunAsync:deleteFileTask" + FileInfo.FullName);
            deleteFileTask.Start();
            // Awaiting the delete task means this task completes only after the original file has
            // been handled.
            await deleteFileTask.Task;
        }
        #endregion Methods
    }
}
