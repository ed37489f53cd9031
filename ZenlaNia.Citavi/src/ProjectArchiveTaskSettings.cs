/*
 * Holds the settings for archiving a project: the target directory, the attachment mode
 * (AttachmentsAndLinks by default), whether overriding is allowed, the archive file name, a new
 * project name and the file extension. ProjectArchiveInfo pairs an original project name with an
 * archive timestamp.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using System;

namespace ZenlaNia.Citavi
{
    public class ProjectArchiveTaskSettings
    {
        public const string InfoFileName = "ArchiveInfo.json";

        /// <summary>
        /// The archive directory is read from the engine configuration's archive folder and passed
        /// on to the string constructor.
        /// </summary>
        public ProjectArchiveTaskSettings(CitaviEngine engine) : this(engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Archive))
        {

        }

        public ProjectArchiveTaskSettings(string archiveDirectory)
        {
            this.ArchiveDirectory = archiveDirectory;
        }

        public AttachmentArchiveMode AttachmentArchiveMode { get; set; } = AttachmentArchiveMode.AttachmentsAndLinks;

        public bool AllowOverride { get; set; }

        public string ArchiveDirectory { get; set; }

        /// <summary>
        /// Name of the Archive file on disk
        /// </summary>
        public string ArchiveFileName { get; set; }

        public string NewProjectName { get; set; }

        public string FileExtension { get; set; } = Resources.FileDialogFilters.CitaviArchiveExtension;
    }

    public struct ProjectArchiveInfo
    {
        public string OriginalProjectName { get; set; }
        public DateTime ArchiveDateTime { get; set; }
    }
}
