using System;
using System.IO;

using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// The drives of this machine, looked up by any path on them.
	/// </summary>
	class DeviceInfoCollection
	{
		#region Properties

		/// <summary>
		/// The first ready removable drive, or null.
		/// </summary>
		internal DeviceInfo DefaultRemovableDevice
		{
			get
			{
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.DriveType == DriveType.Removable && drive.IsReady)
						return new DeviceInfo(drive);
				}
				return null;
			}
		}

		/// <summary>
		/// The drive holding path, the one with the longest matching root, or null when the path is
		/// not valid or lies on no drive.
		/// </summary>
		internal DeviceInfo this[string path]
		{
			get
			{
				string fullPath;
				try
				{
					fullPath = Path.GetFullPath(path);
				}
				catch (Exception)
				{
					return null;
				}

				DriveInfo match = null;
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					string root = drive.RootDirectory.FullName;
					if (fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (match == null || root.Length > match.RootDirectory.FullName.Length))
						match = drive;
				}
				return match == null ? null : new DeviceInfo(match);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// True when the drive of path has room for the installation, or cannot be told.
		/// </summary>
		internal bool HasEnoughFreeDiskSpace(string path)
		{
			DeviceInfo info = this[path];
			if (info == null || info.FreeDiskSpace == -1)
				return true;

			return info.FreeDiskSpace >= Environment.InstallSize;
		}

		#endregion
	}
}
