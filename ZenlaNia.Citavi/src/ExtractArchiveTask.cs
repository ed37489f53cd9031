/*
 * Restores a zipped project archive into the projects folder as a hidden background task. RunAsync
 * opens the archive twice. The first pass reads the ArchiveInfo.json entry through a temporary
 * file and finds the first entry ending with the default project extension. The second pass
 * extracts all other entries under a chosen target folder and reports progress per file. Each
 * directory and file entry path is checked with EnsureInsideDirectory before anything is created.
 * If a shared attachments folder is configured, the extracted "Citavi Attachments" folder is then
 * copied there under the project file name and removed from the project.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class ExtractArchiveTask : BackgroundTask
    {
        private CitaviEngine _engine;

        /// <summary>
        /// When true, the target is a folder named after the archive's original project name, and
        /// an existing folder of that name is reused. When false, a new unique folder named after
        /// the project file is used.
        /// </summary>
        public bool ExtractToOriginalProject { get; private set; } = false;
        public override bool Hidden => true;
        /// <summary>
        /// Set during extraction to the path of the last written entry whose name ends with the
        /// project extension, after that path was made unique.
        /// </summary>
        public string ResultProjectFile { get; private set; }
        public string ArchiveFile { get; private set; }

        public ExtractArchiveTask(CitaviEngine engine, string archiveFile, bool extractToOriginalProject = false)
        {
            this._engine = engine;
            this.ArchiveFile = archiveFile;
            this.ExtractToOriginalProject = extractToOriginalProject;
        }

        protected override Task RunAsync()
        {
            if (!File.Exists(ArchiveFile))
            {
                throw new FileNotFoundException(ArchiveFile);
            }

            // Holds only the entry's Name without its folders; in the unique-folder branch its
            // name without extension becomes the folder name.
            var firstEntry = string.Empty;
            //Get the ArchiveInfo.
            ProjectArchiveInfo projectArchiveInfo;
            using (var archive = ZipFile.OpenRead(ArchiveFile))
            {
                var archiveInfoFile = archive.Entries.FirstOrDefault(i => i.Name == "ArchiveInfo.json");
                if (archiveInfoFile == null)
                {
                    throw new InvalidOperationException("Missing archive info");
                }

                //We need to create a temp file to load the JSON.
                var infoFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // The random temp name keeps this from colliding with other temp files, and the
                // file is deleted once its JSON has been read.
                archiveInfoFile.ExtractToFile(infoFile);
                //Load the ArchiveInfo.
                projectArchiveInfo = JsonConvert.DeserializeObject<ProjectArchiveInfo>( File.ReadAllText(infoFile));
                Telemetry.TrackTrace("ExtractArchiveTask.RunAsync:File.Delete" + infoFile );
                File.Delete(infoFile);
                
                // Picks the first matching entry in archive order; if none matches, the run stops
                // below before any file is written.
                firstEntry = archive.Entries.FirstOrDefault(i => i.Name.EndsWith(FileDialogFilters.CitaviDefaultExtension))?.Name;        
            }            

            if (string.IsNullOrEmpty(firstEntry))
            {
                throw new InvalidOperationException("Invalid archive file");
            }

            string targetPath = string.Empty;
            if (ExtractToOriginalProject)
            {
                // OriginalProjectName comes from the archive's JSON, so the combined path is
                // checked against the projects folder before the folder is created. A value such
                // as "..\x" makes it throw.
                targetPath = Path.Combine(_engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects), projectArchiveInfo.OriginalProjectName);
                EnsureInsideDirectory(_engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects), targetPath);
                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }
            }
            else 
            {
                targetPath = Path2.GetUniqueFilePath(new DirectoryInfo(_engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Projects)), Path.GetFileNameWithoutExtension(firstEntry));
            }
           

            //Extract the data...
            using (var archive = ZipFile.OpenRead(ArchiveFile))
            {
                // The entry count is taken once and used as the divisor for the progress
                // percentage.
                var count = archive.Entries.Count;

                for (var i = 0; i < count; i++)
                {
                    var entry = archive.Entries[i];

                    // Matched by Name alone, so an ArchiveInfo.json inside any subfolder is
                    // skipped as well.
                    if (entry.Name == "ArchiveInfo.json")
                    {
                        //skip; already extracted...
                        continue;
                    }

                    // Zip directory entries have an empty Name and a FullName ending with a
                    // separator; the check trims that separator before comparing.
                    if ( string.IsNullOrEmpty(entry.Name) )
                    {    
                        //directories only have FullName
                        var directory = new DirectoryInfo(Path.Combine(targetPath, entry.FullName));
                        EnsureInsideDirectory(targetPath, directory.FullName);
                        if (!directory.Exists)
                        {
                            directory.Create();
                        }

                        continue;
                    }

                    // create Directory
                    DirectoryInfo targetDirectoryInfo = new DirectoryInfo(Path.Combine(targetPath, Path.GetDirectoryName(entry.FullName)));
                    string targetFileName = Path.Combine(targetDirectoryInfo.FullName, entry.Name);
                    // The check runs before the folder is created, so an entry path climbing out
                    // with ".." throws before anything is made outside targetPath.
                    EnsureInsideDirectory(targetPath, targetFileName);

                    if (!targetDirectoryInfo.Exists)
                    {
                        targetDirectoryInfo.Create();
                    }            

                    // create file
                    if (targetFileName.EndsWith(FileDialogFilters.CitaviDefaultExtension))
                    {
                        // Project files get a unique name, so an existing project in a reused
                        // folder keeps its file.
                        targetFileName = Path2.GetUniqueFilePath(targetDirectoryInfo, targetFileName);
                        ResultProjectFile = targetFileName;
                    }
                   
                    // ExtractToFile does not overwrite, so an entry whose file already exists
                    // fails here. The exception is only logged, and the loop goes on with the next
                    // entry.
                    try
                    {
                        entry.ExtractToFile(targetFileName);
                    }
                    catch(Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                    // Integer percentage: with 4 entries, the second entry (i = 1) reports 2 * 100
                    // / 4 = 50. Skipped info and directory entries report nothing.
                    ReportProgress((i + 1) * 100 / count);
                }
            }

            if (!string.IsNullOrEmpty(AdminSettings.SharedAttachmentsFolder))
            {
                //Get the extracted shared attachments folder.
                var sourceAttachmentDirectory = new DirectoryInfo(Path.Combine(targetPath, "Citavi Attachments"));
                //Get the target folder...
                var targetAttachmentDirectory = new DirectoryInfo(AdminSettings.SharedAttachmentsFolder);

                if (sourceAttachmentDirectory.Exists && targetAttachmentDirectory.Exists)
                {
                    // The shared subfolder is named after the project file without extension, for
                    // example "Thesis" for a project file named Thesis plus the extension.
                    var sharedAttachmentPath = new DirectoryInfo(Path.Combine(targetAttachmentDirectory.FullName, Path.GetFileNameWithoutExtension(ResultProjectFile)));
                    Path2.CopyTo(sourceAttachmentDirectory, sharedAttachmentPath, null);
                    // Deleted recursively only after the copy returned, so the attachments end up
                    // in the shared folder only.
                    sourceAttachmentDirectory.Delete(true);
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Normalizes both paths with GetFullPath and trims trailing separators, then accepts the
        /// path only if it equals the base or starts with the base plus a separator, ignoring case.
        /// For base C:\P, the path C:\P2\x fails, and C:\P\..\x normalizes to C:\x and throws.
        /// </summary>
        private static void EnsureInsideDirectory(string baseDirectory, string path)
        {
            var fullBase = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            if (!fullPath.Equals(fullBase, StringComparison.OrdinalIgnoreCase) &&
                !fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Invalid archive file");
            }
        }
    }
}
