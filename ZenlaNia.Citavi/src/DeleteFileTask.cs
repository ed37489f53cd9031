/*
 * Deletes one file in the background as a hidden task, in up to three rounds. Each round checks
 * cancellation and existence, clears the file's attributes, removes its metadata through
 * FileInfoUtility and deletes the file. A failed attribute change or delete waits Delay and starts
 * the next round, and three failed rounds are logged as an IOException.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.IO;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{

    public class DeleteFileTask : BackgroundTask
    {
        #region Constructors

        /// <summary>
        /// Milliseconds to wait after a failed attribute change or delete before the next round.
        /// </summary>
        internal const int Delay = 1000;

        public DeleteFileTask(string path) : this(path, null)
        { }

        public DeleteFileTask(string path, BackgroundTaskSettings settings) : base(settings)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path));
            }
            // An invalid path is logged and leaves FileInfo null, which turns RunAsync into a
            // no-op.
            try
            {
                FileInfo = new(path);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Could not create a FileInfo object from path"), ("Path", path));
            }
        }

        #endregion

        #region Properties

        public FileInfo FileInfo { get; }

        public override bool Hidden => true;

        #endregion

        #region Methods

        protected override async Task RunAsync()
        {
            if (FileInfo is null) return;
         
            for (var counter = 0; counter < 3; counter++)
            {
                if (CancellationToken.IsCancellationRequested) return;

                try
                {
                    // A missing file means there is nothing left to delete, so the task ends
                    // without error.
                    if (!FileInfo.Exists) return;
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Getting FileInfo.Exists failed for file: \"" + FileInfo.FullName + "\". Giving up."));
                    return;
                }

                try
                {
                    FileInfo.Attributes = FileAttributes.Normal;
				}
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", $"Setting FileInfo.Attributes to \"Normal\" failed for file: \"{FileInfo.FullName}\". Will retry in {Delay} milliseconds. Counter: {counter + 1}."));
                    await Task.Delay(Delay);
                    continue; //If we cannot set the atttributes of the file, then the remainder will fail as well, so skip.
                }

                try
                {
                    // A metadata failure is only logged, and the delete is still attempted in the
                    // same round.
                    FileInfoUtility.DeleteMetadata(FileInfo);
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Deleting metadata failed for file: \"" + FileInfo.FullName + "\"."));
                }

                try
                {
                    Telemetry.TrackTrace("DeleteFileTask.RunAsync:try{}.Delete " + FileInfo.Name);
                    FileInfo.Delete();
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,
                                             ("Description",
                                              $"Delete failed for file: \"{FileInfo.FullName}\". Will retry in {Delay} milliseconds. Counter: {counter + 1}."));

                    await Task.Delay(Delay);
                    continue;
                }

				// Reached only after a successful delete; leaving the loop instead means all three
				// rounds failed.
				return;
            }
      
            Telemetry.TrackException(new IOException($"{nameof(DeleteFileTask)} failed 3 times for file: \"{FileInfo.FullName}\". Giving up."), SeverityLevel.Error, ExceptionFlow.Recursable);
        }

        #endregion
    }
}
