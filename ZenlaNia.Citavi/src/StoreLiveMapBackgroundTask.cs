/*
 * Writes a snapshot of a desktop-cloud project's pending changes to a restore file named after the
 * project key. The change map and live map are merged under their locks and written to a temporary
 * file, which is then moved over the restore file. Before that, any existing restore file is
 * copied into a backup folder under a timestamped name, and the backups are pruned by
 * ChangemapFileComparer order. StartIfNeededAsync throttles starts per project and reuses a task
 * already running for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
    public class StoreLiveMapBackgroundTask : BackgroundTask
    {
        /// <summary>
        /// Minimum gap between restore file writes that StartIfNeededAsync enforces unless forced.
        /// </summary>
        private const int RestoreFileCreationIntervallInSeconds = 60;
        internal const string ChangeMapExtension = ".changemap";

        #region Properties

        public override AllowedNumberOfParallelTasksBehavior AllowedNumberOfParallelTasksBehavior => AllowedNumberOfParallelTasksBehavior.ProjectSpecific;
        public string FileName => GetFileName(Project);
        public override bool Hidden => true;

        #endregion Properties

        #region Constructors

        public StoreLiveMapBackgroundTask(Project project)
        {
            Project = project ?? throw new ArgumentNullException(nameof(project));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// A project keyed "abc" gives "abc.changemap".
        /// </summary>
        public static string GetFileName(Project project) => project.Key + ChangeMapExtension;

        protected override async Task RunAsync()
        {
            if (Project.ProjectType != ProjectType.DesktopCloud)
                return;

            var folderInfo = new DirectoryInfo(Project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Restore, Project));
            if (!folderInfo.Exists)
                folderInfo.Create();

            var fileInfo = new FileInfo(Path.Combine(folderInfo.FullName, FileName));
            var tempFileInfo = new FileInfo(Path.Combine(folderInfo.FullName, FileName + "_temp"));

            // A leftover temp file from an earlier run is deleted so the new write starts clean.
            if (tempFileInfo.Exists)
                tempFileInfo.Delete();

            // The change map is cloned while the semaphore is held. The live map is merged into
            // that copy under its own lock, so later edits do not alter the snapshot. Release is
            // in finally so a failed clone cannot leave the semaphore taken.
            await Project.PersistenceManager.ChangeMapSemaphore.WaitAsync();

            Dictionary<object, EntityChange> changeMap;
            try
            {
                changeMap = Project.PersistenceManager.ChangeMap.Clone();

                lock (Project.PersistenceManager.LiveMapLockingObj)
                    changeMap.MergeLiveMapToChangeMap(Project.PersistenceManager.LiveMap);
            }
            finally
            {
                Project.PersistenceManager.ChangeMapSemaphore.Release();
            }

            // When the category hierarchy is dirty, individual category entries are replaced by
            // every project category marked Added, so the whole hierarchy is written.
            if (changeMap.IsCategoryHierarchyDirty())
            {
                foreach (var pair in changeMap.OfKeyType<Category>().ToList())
                    changeMap.Remove(pair.Entity);

                foreach (var category in Project.AllCategories)
                    changeMap.Add(category, new EntityChange(EntityState.Added));
            }

            // The current restore file is backed up before it can be overwritten. Backup failures
            // are logged inside CreateBackupAsync and do not stop the write.
            if (fileInfo.Exists)
                await CreateBackupAsync(Project.Key, Project.Addresses.GetFolderPath(CitaviFolder.RestoreBackup), fileInfo, 10);

            // With an empty map nothing is written, and the existing restore file stays as it is.
            if (changeMap.Any())
            {
                await LocalProjectCache.CreateChangemapFileAsync(changeMap, Project, tempFileInfo.FullName, true);
                // FileInfo caches Exists, so Refresh is needed to see the file just written.
                tempFileInfo.Refresh();
                if (tempFileInfo.Exists == false)
                    throw new Exception("Changemap file could not be created");

                await tempFileInfo.MoveToAsync(fileInfo.FullName, true, CancellationToken);
            }
        }

        public static Task StartIfNeededAsync(Project project, bool forceStart = false)
        {
            // Example: if the last creation was at 12:00:00, a call at 12:00:45 compares against
            // 11:59:45 and returns a completed task, while a call at 12:01:00 starts or joins a
            // task.
            if (forceStart || project.PersistenceManager.RestoreManager.LastRestoreFileCreationTime is null || project.PersistenceManager.RestoreManager.LastRestoreFileCreationTime <= DateTime.Now.AddSeconds(-RestoreFileCreationIntervallInSeconds))
            {
                // An existing task for the same project is awaited instead of starting a second
                // one; the timestamp is reset only when a new task starts.
                var storeLiveMapBackgroundTask = CitaviEngine.BackgroundTasks.OfType<StoreLiveMapBackgroundTask>().FirstOrDefault(i => i.Project == project);
                if (storeLiveMapBackgroundTask is null)
                {
                    project.PersistenceManager.RestoreManager.LastRestoreFileCreationTime = DateTime.Now;
                    storeLiveMapBackgroundTask = new StoreLiveMapBackgroundTask(project);
                    storeLiveMapBackgroundTask.Start();
                }

                return storeLiveMapBackgroundTask.AwaitBackgroundTask();
            }

            return Task.CompletedTask;
        }

        private async Task CreateBackupAsync(string projectKey, string backupFolderPath, FileInfo file, int numberOfGenerations = 10)
        {
            var backupFolder = new DirectoryInfo(backupFolderPath);
            // The name looks like "key 2020-05-07 12-17-27.changemap", which is the form the
            // pruning below parses back.
            var backupFile = projectKey + " " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ChangeMapExtension;
            var backupFilePath = Path2.GetUniqueFilePath(backupFolder.FullName, backupFile, null);

            try
            {
                if (!backupFolder.Exists)
                    backupFolder.Create();

                await file.CopyToAsync(backupFilePath);

                var changeMapFiles = new List<FileInfo>();
                foreach (var fileInfo in backupFolder.GetFiles("*.changemap"))
                    if (fileInfo.Name.Length > 24)
                        try
                        {
                            if (DateTime.TryParseExact(fileInfo.Name.Substring(fileInfo.Name.Length - 19 - ChangeMapExtension.Length, 19), "yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out _))
                                changeMapFiles.Add(fileInfo);
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, severityLevel: SeverityLevel.Warning, exceptionFlow: ExceptionFlow.Expected);
                        }

                // Files are sorted oldest first, and the newest numberOfGenerations are taken out
                // of the list; the rest are deleted. With 13 files and 10 generations, the 3
                // oldest are deleted.
                if (changeMapFiles.Count > numberOfGenerations)
                {
                    changeMapFiles.Sort(ChangemapFileComparer.Default);
                    changeMapFiles.RemoveRange(changeMapFiles.Count - numberOfGenerations, numberOfGenerations);

                    foreach (var changeMapFile in changeMapFiles)
                        try
                        {
                            Telemetry.TrackTrace("Deleting old changemap file");
                            changeMapFile.Delete();
                        }
                        catch (Exception ex)
                        {
                            Telemetry.TrackException(ex, severityLevel: SeverityLevel.Warning, exceptionFlow: ExceptionFlow.Expected);
                        }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged at error severity and swallowed, so RunAsync goes on
                // to write the new restore file.
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Error, exceptionFlow: ExceptionFlow.Expected);
            }
        }

        #endregion Methods
    }

    internal class ChangemapFileComparer : IComparer<FileInfo>
    {
        #region Fields

        /// <summary>
        /// Created lazily on first access to Default and then reused.
        /// </summary>
        private static ChangemapFileComparer _default;

        #endregion Fields

        #region Properties

        public static ChangemapFileComparer Default
        {
            get
            {
                if (_default is null)
                    _default = new ChangemapFileComparer();
                return _default;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Orders backup files by the timestamp in their names, oldest first. A parsed name sorts
        /// before an unparsed one, and an unparsed x always returns 1, even when y is also
        /// unparsed. Substring throws for names shorter than 29 characters; CreateBackupAsync only
        /// passes names that already parsed.
        /// </summary>
        public int Compare(FileInfo x, FileInfo y)
        {
            //compare dates from filenames (example: project 2020-05-07 12-17-27.changemap)

            var xDateTimeString = x.Name.Substring(x.Name.Length - 19 - StoreLiveMapBackgroundTask.ChangeMapExtension.Length, 19);
            var yDateTimeString = y.Name.Substring(y.Name.Length - 19 - StoreLiveMapBackgroundTask.ChangeMapExtension.Length, 19);

            var xParsed = DateTime.TryParseExact(xDateTimeString, "yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out DateTime xDT);
            var yParsed = DateTime.TryParseExact(yDateTimeString, "yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out DateTime yDT);

            if (xParsed)
            {
                if (yParsed) return xDT.CompareTo(yDT);
                else return -1;
            }
            else
            {
                return 1;
            }
        }

        #endregion Methods
    }
}
