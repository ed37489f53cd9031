using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using ZenlaNia;

namespace System.IO
{
	/// <summary>
	/// Path, file and folder helpers beside <see cref="Path"/>.
	/// </summary>
	public static class Path2
	{
		#region File names

		/// <summary>
		/// Characters no Windows file name may hold; checked on every platform, as projects move between computers.
		/// </summary>
		const string WindowsInvalidFileNameChars = "<>:\"/\\|?*";

		/// <summary>
		/// The name with characters that no file name may hold replaced by '_'.
		/// </summary>
		public static string GetValidFileName(this string fileName)
		{
			if (string.IsNullOrEmpty(fileName)) return fileName;
			var invalid = Path.GetInvalidFileNameChars();
			var sb = new StringBuilder(fileName.Length);
			foreach (var c in fileName) sb.Append(Array.IndexOf(invalid, c) >= 0 || WindowsInvalidFileNameChars.IndexOf(c) >= 0 || char.IsControl(c) ? '_' : c);
			return sb.ToString().Trim().TrimEnd('.');
		}

		/// <summary>
		/// The name with <paramref name="extension"/> ("pdf" or ".pdf") appended unless it ends with it already.
		/// </summary>
		public static string AddExtension(this string fileName, string extension)
		{
			if (string.IsNullOrEmpty(extension)) return fileName;
			if (!extension.StartsWith(".", StringComparison.Ordinal)) extension = "." + extension;
			return (fileName ?? string.Empty).EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? fileName : fileName + extension;
		}

		/// <summary>
		/// The path trimmed of blanks and quotes, and of a final separator unless <paramref name="keepTrailingSeparator"/>.
		/// </summary>
		public static string TrimPath(string path, bool keepTrailingSeparator)
		{
			if (string.IsNullOrEmpty(path)) return path;
			path = path.Trim().Trim('"').Trim();
			if (!keepTrailingSeparator && path.Length > 3) path = path.TrimEnd('\\', '/');
			return path;
		}

		/// <summary>
		/// A path in <paramref name="folder"/> for <paramref name="fileName"/> that no file uses yet: "name.ext", "name (2).ext" …
		/// <paramref name="format"/> ("{0} ({1})" when null) builds the numbered names.
		/// </summary>
		public static string GetUniqueFilePath(string folder, string fileName, string format = null)
		{
			format = format ?? "{0} ({1})";
			var name = Path.GetFileNameWithoutExtension(fileName);
			var extension = Path.GetExtension(fileName);
			var path = Path.Combine(folder, fileName);
			for (var i = 2; File.Exists(path) || Directory.Exists(path); i++)
			{
				path = Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, format, name, i) + extension);
			}
			return path;
		}

		public static string GetUniqueFilePath(this DirectoryInfo folder, string fileName) => GetUniqueFilePath(folder.FullName, fileName);

		/// <summary>
		/// A path in <paramref name="folder"/> like <paramref name="fileName"/> that no file or folder takes, <paramref name="ignoredFile"/> apart (a file that may keep its own name).
		/// </summary>
		public static string GetUniqueFilePath(this DirectoryInfo folder, string fileName, FileInfo ignoredFile)
		{
			var path = Path.Combine(folder.FullName, fileName);
			if (ignoredFile != null && string.Equals(Path.GetFullPath(path), ignoredFile.FullName, StringComparison.OrdinalIgnoreCase)) return path;
			return GetUniqueFilePath(folder.FullName, fileName);
		}

		/// <summary>
		/// Creates an empty file with a name like <paramref name="fileName"/> that is free in <paramref name="directory"/>, and gives its path.
		/// </summary>
		public static string CreateUniqueFile(DirectoryInfo directory, string fileName)
		{
			if (!directory.Exists) directory.Create();
			while (true)
			{
				var path = GetUniqueFilePath(directory.FullName, GetValidFileName(fileName));
				try
				{
					using (new FileStream(path, FileMode.CreateNew, FileAccess.Write)) { }
					return path;
				}
				catch (IOException) when (File.Exists(path))
				{
					// Taken between the check and the creation: try the next name.
				}
			}
		}

		/// <summary>
		/// A new path in the temporary folder with <paramref name="extension"/>; the empty file is created when <paramref name="create"/>.
		/// </summary>
		public static string GetTempFileName(string extension, bool create = true)
		{
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + (string.IsNullOrEmpty(extension) ? string.Empty : "." + extension.TrimStart('.')));
			if (create) File.WriteAllBytes(path, new byte[0]);
			return path;
		}

		/// <summary>
		/// Creates a new empty folder in the temporary folder and gives its path.
		/// </summary>
		public static string GetTemporaryDirectory()
		{
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// The long form of a path (Windows 8.3 names expanded); the path itself where that cannot be had.
		/// </summary>
		public static string GetLongPathName(string path)
		{
			if (string.IsNullOrEmpty(path) || Path.DirectorySeparatorChar != '\\') return path;
			try
			{
				var buffer = new StringBuilder(1024);
				var length = NativeGetLongPathName(path, buffer, buffer.Capacity);
				return length > 0 && length < buffer.Capacity ? buffer.ToString() : path;
			}
			catch (DllNotFoundException)
			{
				return path;
			}
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetLongPathNameW")]
		static extern int NativeGetLongPathName(string shortPath, StringBuilder longPath, int bufferLength);

		#endregion

		#region Folders

		public static DriveType GetDriveType(this string path)
		{
			try
			{
				var root = Path.GetPathRoot(path);
				if (string.IsNullOrEmpty(root)) return DriveType.Unknown;
				if (root.StartsWith(@"\\", StringComparison.Ordinal)) return DriveType.Network;
				return new DriveInfo(root).DriveType;
			}
			catch (ArgumentException)
			{
				return DriveType.Unknown;
			}
		}

		public static bool IsBelowFolder(this FileInfo file, string folder) => IsBelow(file.FullName, folder, false);

		public static bool IsBelowFolder(this DirectoryInfo directory, string folder) => IsBelow(directory.FullName, folder, false);

		public static bool IsBelowOrInSameFolder(this DirectoryInfo directory, string folder) => IsBelow(directory.FullName, folder, true);

		public static bool IsBelowOrInSameFolder(this DirectoryInfo directory, DirectoryInfo folder) => IsBelow(directory.FullName, folder.FullName, true);

		static bool IsBelow(string path, string folder, bool sameAllowed)
		{
			if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(folder)) return false;
			var fullFolder = Path.GetFullPath(folder).TrimEnd('\\', '/');
			var fullPath = Path.GetFullPath(path).TrimEnd('\\', '/');
			if (fullPath.Equals(fullFolder, StringComparison.OrdinalIgnoreCase)) return sameAllowed;
			return fullPath.StartsWith(fullFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)
				|| fullPath.StartsWith(fullFolder + Path.AltDirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Whether <paramref name="path"/> lies in a folder that a sync client keeps (OneDrive, Dropbox …).
		/// </summary>
		public static bool IsSyncFolder(string path, out SyncFolderType syncFolderType)
		{
			syncFolderType = SyncFolderType.None;
			if (string.IsNullOrEmpty(path)) return false;
			foreach (var folder in ZenlaNia.Environment.GetInstalledSyncFolders())
			{
				if (IsBelow(path, folder.Value, true))
				{
					syncFolderType = folder.Key;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Whether a test file can be written to and deleted from <paramref name="directory"/> (a missing folder is not created and gives false).
		/// When it cannot, the error is thrown if <paramref name="throwOnError"/>, else false is returned.
		/// </summary>
		public static bool TryCreateFile(this DirectoryInfo directory, bool throwOnError = false, bool withAccessControl = false)
		{
			try
			{
				var testFile = Path.Combine(directory.FullName, "~" + Guid.NewGuid().ToString("N") + ".tmp");
				File.WriteAllText(testFile, string.Empty);
				if (withAccessControl)
				{
					// The created file must also be open for writing again (access rules may differ from the folder's).
					using (File.Open(testFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
				}
				File.Delete(testFile);
				return true;
			}
			catch (Exception exception) when (!throwOnError && (exception is IOException || exception is UnauthorizedAccessException || exception is NotSupportedException || exception is ArgumentException))
			{
				return false;
			}
		}

		public static bool TryCreateFile(string directory, bool throwOnError = false) => TryCreateFile(new DirectoryInfo(directory), throwOnError, false);

		/// <summary>
		/// Whether <paramref name="identity"/> has <paramref name="rights"/> on the file or folder. Where the access rules cannot be read
		/// (no Windows security on the host), the rights are tried: read by listing or reading, write by <see cref="TryCreateFile(string, bool)"/>.
		/// </summary>
		public static bool CheckAccess(this FileSystemInfo fileOrFolder, WindowsIdentity identity, FileSystemRights rights) => CheckAccess(fileOrFolder.FullName, identity, rights);

		public static bool CheckAccess(string path, WindowsIdentity identity, FileSystemRights rights)
		{
			if (string.IsNullOrEmpty(path) || !(Directory.Exists(path) || File.Exists(path))) return false;
			try
			{
				var security = Directory.Exists(path) ? (FileSystemSecurity)new DirectoryInfo(path).GetAccessControl() : new FileInfo(path).GetAccessControl();
				var rules = security.GetAccessRules(true, true, typeof(SecurityIdentifier)).Cast<FileSystemAccessRule>()
					.Where(rule => rule.IdentityReference.Equals(identity.User) || identity.Groups != null && identity.Groups.Contains(rule.IdentityReference)).ToList();
				if (rules.Any(rule => rule.AccessControlType == AccessControlType.Deny && (rule.FileSystemRights & rights) != 0)) return false;
				return rules.Where(rule => rule.AccessControlType == AccessControlType.Allow).Aggregate((FileSystemRights)0, (all, rule) => all | rule.FileSystemRights).HasFlag(rights);
			}
			catch (Exception exception) when (exception is PlatformNotSupportedException || exception is NotSupportedException || exception is NotImplementedException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
			{
				var wantsWrite = (rights & (FileSystemRights.Write | FileSystemRights.Modify | FileSystemRights.CreateFiles)) != 0;
				try
				{
					if (Directory.Exists(path))
					{
						if (wantsWrite) return TryCreateFile(path);
						Directory.EnumerateFileSystemEntries(path).FirstOrDefault();
						return true;
					}
					using (File.Open(path, FileMode.Open, wantsWrite ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite)) return true;
				}
				catch (Exception tryException) when (tryException is IOException || tryException is UnauthorizedAccessException)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The files of a folder; a missing or unreadable folder (or subfolder) gives no files instead of an error.
		/// </summary>
		public static FileInfo[] GetFilesSafe(this DirectoryInfo directory, string searchPattern = "*", SearchOption searchOption = SearchOption.TopDirectoryOnly)
		{
			if (directory == null || !directory.Exists) return new FileInfo[0];
			if (string.IsNullOrEmpty(searchPattern)) searchPattern = "*";
			try
			{
				var files = directory.GetFiles(searchPattern, SearchOption.TopDirectoryOnly).ToList();
				if (searchOption == SearchOption.AllDirectories)
				{
					foreach (var subDirectory in directory.GetDirectories()) files.AddRange(GetFilesSafe(subDirectory, searchPattern, searchOption));
				}
				return files.ToArray();
			}
			catch (Exception exception) when (exception is UnauthorizedAccessException || exception is IOException || exception is Security.SecurityException)
			{
				return new FileInfo[0];
			}
		}

		public static FileInfo[] GetFilesSafe(string directory, string searchPattern = "*", SearchOption searchOption = SearchOption.TopDirectoryOnly) => GetFilesSafe(new DirectoryInfo(directory), searchPattern, searchOption);

		/// <summary>
		/// The files of the folder that are neither hidden nor system files.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<FileInfo> EnumerateFilesWithoutHiddenAndSystem(this DirectoryInfo directory, string searchPattern = "*", SearchOption searchOption = SearchOption.TopDirectoryOnly) =>
			directory.EnumerateFiles(searchPattern, searchOption).Where(file => (file.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0);

		/// <summary>
		/// Copies the folder with its files and subfolders into <paramref name="destination"/>; existing files are overwritten.
		/// <paramref name="filter"/> (all files when null) picks the files to copy.
		/// </summary>
		public static void CopyTo(this DirectoryInfo source, DirectoryInfo destination, Func<FileInfo, bool> filter = null)
		{
			if (!destination.Exists) destination.Create();
			foreach (var file in source.GetFiles())
			{
				if (filter == null || filter(file)) file.CopyTo(Path.Combine(destination.FullName, file.Name), true);
			}
			foreach (var subDirectory in source.GetDirectories())
			{
				CopyTo(subDirectory, new DirectoryInfo(Path.Combine(destination.FullName, subDirectory.Name)), filter);
			}
		}

		public static void CopyTo(this DirectoryInfo source, string destination) => CopyTo(source, new DirectoryInfo(destination));

		/// <summary>
		/// Copies the folder with its files and subfolders into <paramref name="destination"/>, reporting the share of files copied;
		/// stops between two files when <paramref name="cancellationToken"/> is cancelled.
		/// </summary>
		public static void CopyTo(this DirectoryInfo source, DirectoryInfo destination, IProgress<System.Threading.Tasks.PercentageAndTextProgressInfo> progress, System.Threading.CancellationToken cancellationToken)
		{
			var files = source.GetFiles("*", SearchOption.AllDirectories);
			var done = 0;
			if (!destination.Exists) destination.Create();
			foreach (var file in files)
			{
				cancellationToken.ThrowIfCancellationRequested();
				var relative = file.FullName.Substring(source.FullName.TrimEnd('\\', '/').Length).TrimStart('\\', '/');
				var target = new FileInfo(Path.Combine(destination.FullName, relative));
				if (!target.Directory.Exists) target.Directory.Create();
				file.CopyTo(target.FullName, true);
				done++;
				progress.ReportSafe(new System.Threading.Tasks.PercentageAndTextProgressInfo { Percentage = done * 100 / files.Length, Text = file.Name });
			}
		}

		#endregion

		#region Files

		/// <summary>
		/// Whether the file can be opened for reading (another program may hold it open); the error when it cannot.
		/// </summary>
		public static bool TryRead(this FileInfo file, out Exception exception)
		{
			exception = null;
			try
			{
				using (file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)) return true;
			}
			catch (Exception readException) when (readException is IOException || readException is UnauthorizedAccessException)
			{
				exception = readException;
				return false;
			}
		}

		/// <summary>
		/// Whether the file can be opened for reading (by others holding it open too); <paramref name="checkReadable"/> false skips the check.
		/// </summary>
		public static bool TryRead(this FileInfo file, bool checkReadable)
		{
			if (!checkReadable) return true;
			try
			{
				using (file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)) return true;
			}
			catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
			{
				return false;
			}
		}

		#endregion
	}
}
