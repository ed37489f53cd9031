using System;

namespace ZenlaNia.Installer.Controls.Installation
{
	/// <summary>
	/// Checks on a folder typed into InstallFolderBrowserPanel.
	/// </summary>
	static class IO
	{
		/// <summary>
		/// Write access is tried in the nearest folder of the path that exists: a test file is
		/// created there and deleted again.
		/// </summary>
		internal static bool CanWriteIntoFolder(string path)
		{
			try
			{
				string folder = System.IO.Path.GetFullPath(path);
				while (!System.IO.Directory.Exists(folder))
				{
					folder = System.IO.Path.GetDirectoryName(folder);
					if (folder == null)
						return false;
				}

				string testFile = System.IO.Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
				System.IO.File.Create(testFile).Dispose();
				System.IO.File.Delete(testFile);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A valid folder is an absolute path without invalid characters whose drive exists.
		/// </summary>
		internal static bool IsValidFolder(string path)
		{
			if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
				return false;

			try
			{
				return System.IO.Path.IsPathRooted(path) && System.IO.Directory.Exists(System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(path)));
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
