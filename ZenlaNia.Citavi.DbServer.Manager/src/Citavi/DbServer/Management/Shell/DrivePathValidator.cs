using System;
using System.IO;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Checks of an attachments folder path: well-formed and absolute, on a network drive, written as a
    /// UNC path (\\server\share\...).
    /// </summary>
    public static class DrivePathValidator
    {
        /// <summary>
        /// True for an absolute path without invalid characters that names a folder.
        /// </summary>
        public static bool IsValidDirectoryPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                return Path.IsPathRooted(path) && !string.IsNullOrEmpty(Path.GetFullPath(path));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True for a UNC path or a path on a mapped network drive.
        /// </summary>
        public static bool IsNetWorkDrive(string path)
        {
            if (IsUNCPath(path))
                return true;
            try
            {
                var root = Path.GetPathRoot(path);
                return !string.IsNullOrEmpty(root) && DriveInfo.GetDrives().Any(drive => drive.Name.Equals(root, StringComparison.OrdinalIgnoreCase) && drive.DriveType == DriveType.Network);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsUNCPath(string path)
        {
            return !string.IsNullOrEmpty(path) && Uri.TryCreate(path, UriKind.Absolute, out var uri) && uri.IsUnc;
        }
    }
}
