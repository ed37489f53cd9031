/*
 * Zips a folder into an archive file as a hidden background task, saving a given project first.
 * The target name is either made unique in its folder or, when overriding is allowed, freed by
 * deleting any existing file. CreateFromDirectory runs on a thread-pool thread with the fastest
 * compression and without the base folder as a root entry. The source folder is deleted only after
 * the archive has been written.
 */
using ZenlaNia.ApplicationInsights;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class ZipDirectoryBackgroundTask : BackgroundTask
    {
        private Project _project;

        public bool AllowOverride { get; private set; }
        /// <summary>
        /// The initializer is always replaced by the constructor's argument.
        /// </summary>
        public bool DeleteSourceDirectory { get; private set; } = true;
        public override bool Hidden => true;
        public override Project Project => _project;
        public string SourceDirectory { get; private set; }
        public string TargetFileName { get; private set; }
        
        public ZipDirectoryBackgroundTask(string sourceDirectory, string targetFileName, bool deleteSourceDirectory, bool allowOverride = false, Project project = null)
        {
            SourceDirectory = sourceDirectory;
            TargetFileName = targetFileName;
            DeleteSourceDirectory = deleteSourceDirectory;
            AllowOverride = allowOverride;
            _project = project;
        }

        protected override async Task RunAsync()
        {
            if ( ! Directory.Exists( SourceDirectory ) )
            {
                // A missing source folder ends the task quietly, with no archive and no exception.
                return;
            }

            var zipped = false;
            try
            {
                if (_project != null)
                {
                    // Awaited before zipping, so the save completes before the folder is read.
                    await _project.SaveAsync();
                }
                
                var targetDirectory = Path.GetDirectoryName(TargetFileName);
                var filename = Path.GetFileName(TargetFileName);
                if ( ! AllowOverride )
                { 
                    // The unique path returned here is passed straight to CreateFromDirectory as
                    // the archive path.
                    filename = Path2.GetUniqueFilePath(new DirectoryInfo(targetDirectory), filename);
                }
                else
                {
                    filename = Path.Combine( targetDirectory, filename );
                    if( File.Exists( filename ) )
                    {
                        Telemetry.TrackTrace("ZipDirectoryBackgroundTask.RunAsync:File.Delete" + filename );
                    }
                    // File.Delete does not throw for a missing file, so this runs unconditionally;
                    // only the trace is limited to an existing file.
                    File.Delete( filename );
                }

                // CreateFromDirectory fails if the archive path already exists, which is why the
                // name was made unique or the old file deleted above.
                await Task.Run(() => { ZipFile.CreateFromDirectory(SourceDirectory, filename, CompressionLevel.Fastest, false); });
                zipped = true;
            }
            finally
            {
                // Runs even when saving or zipping fails; the source folder is removed only once
                // the archive was written.
                if ( DeleteSourceDirectory && zipped )
                {
                    Directory.Delete( SourceDirectory, true );
                }
            }
        }
    }
}
