/*
 * Deletes a directory tree in the background as a hidden task, retrying each file-system step and
 * logging failures to telemetry instead of throwing them. RunAsync first lists all files
 * recursively, then sets each file's attributes to Normal so read-only files do not block the
 * recursive delete, and then deletes the directory. Every stage stops early if cancellation is
 * requested or the directory no longer exists.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.IO;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{

    public class DeleteDirectoryTask : BackgroundTask
    {
        #region Constructors

        /// <summary>
        /// Wait in milliseconds after a failed listing or delete attempt.
        /// </summary>
        private const int Delay = 1000;

        public DeleteDirectoryTask(CitaviEngine engine, string path) : this(engine, path, null)
        { }

        public DeleteDirectoryTask(CitaviEngine engine, string path, BackgroundTaskSettings settings) : base(settings)
        {
            if (engine is null)
            {
                throw new ArgumentNullException(nameof(engine));
            }
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            // An invalid path is logged and leaves DirectoryInfo null, which makes RunAsync return
            // without doing anything.
            try
            {
                DirectoryInfo = new(path);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Could not create a DirectoryInfo object from path"), ("path", path));
            }
            Engine = engine;
        }

        #endregion

        #region Properties

        public DirectoryInfo DirectoryInfo { get; }

        public CitaviEngine Engine { get; }

        /// <summary>
        /// Hidden, so the base class removes the task from the engine's collection once it
        /// finishes.
        /// </summary>
        public override bool Hidden => true;

        #endregion

        #region Methods

        protected override async Task RunAsync()
        {
            if (DirectoryInfo is null) return;
			
			FileInfo[] files = null;
			
			int attempts;
			
			// Makes up to three attempts to list the files, waiting Delay after each failure and
			// breaking out on success. After three failures files stays null and about three
			// seconds have passed, so the attribute step is skipped but deletion is still tried.
			for (attempts = 0; attempts < 3; attempts++)
			{
				if (CancellationToken.IsCancellationRequested) return;

				try
				{
					if (!DirectoryInfo.Exists)
					{
						return;
					}
				}
				catch (Exception exception)
				{
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Getting DirectoryInfo.Exists failed for directory. Giving up."), ("DirectoryInfo", DirectoryInfo.FullName));
                    return;
                }


				try
				{
					files = DirectoryInfo.GetFiles("*.*", SearchOption.AllDirectories);
					break;
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(new GarretraExceptionTelemetry()
					{
						Exception = exception,
						Message = "DirectoryInfo.Getfiles failed for directory. Will retry it!",
						SeverityLevel = SeverityLevel.Error,
						Properties = { {"Delay", Delay.ToStringSafe()}, {"counter", (attempts + 1).ToStringSafe()} }
                    }, ExceptionFlow.Recursable);
                    await Task.Delay(Delay);
                }

                
            }

            if (files is not null)
            {
                foreach (var file in files)
                {
                    if (CancellationToken.IsCancellationRequested) return;

                    try
                    {
                        // Files that disappeared after the listing are skipped.
                        if (!file.Exists) continue;
                    }
                    catch (Exception exception)
                    {
                        Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Getting FileInfo.Exists failed for file"), ("fileInfo", file.FullName));
                        continue;
                    }

                    // Each file gets up to three tries, 100 ms apart; a file that still fails
                    // keeps its attributes and can make the recursive delete below fail.
                    for (int counter2 = 0; counter2 < 3; counter2++)
                    {
                        try
                        {
                            file.Attributes = FileAttributes.Normal;
							break;
                        }
                        catch (Exception exception)
                        {
                            Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Setting FileInfo.Attributes to \"Normal\" failed for file. Will retry in 100 milliseconds"), ("fileInfo", file.FullName), ("counter2", counter2 + 1));
                            await Task.Delay(100);
                        }
                    }
                }
            }

            // Makes up to three delete attempts, Delay apart, and returns on success, so leaving
            // the loop means all three failed and attempts is 3 in the message below.
            for (attempts = 0; attempts < 3; attempts++)
            {
                if (CancellationToken.IsCancellationRequested) return;

                try
                {
                    if (!DirectoryInfo.Exists)
                    {
                        return;
                    }
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Recursable,("Description", "Getting DirectoryInfo.Exists failed for directory:. Giving up."), ("DirectoryInfo", DirectoryInfo.FullName));
                    return;
                }


                try
				{
					DirectoryInfo.Delete(true);
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(new GarretraExceptionTelemetry()
                    {
                        Exception = exception,
                        Message = "Delete failed for directory. Will retry it!",
                        SeverityLevel = SeverityLevel.Error,
                        Properties = {{"Delay", Delay.ToStringSafe()}, {"counter", (attempts + 1).ToStringSafe()}}
                    }, ExceptionFlow.Recursable);
                    await Task.Delay(Delay);

                    continue;
                }

                return;
            }
			
			Telemetry.TrackException(new IOException(string.Format("{0} failed {1} times for directory: \"{2}\". Giving up.", nameof(DeleteDirectoryTask), attempts, DirectoryInfo.FullName)), SeverityLevel.Error, ExceptionFlow.Recursable);
        }
        #endregion
    }
}
