/*
 * Wraps one DriveInfo and gives it in the installer's terms: the drive kind as a DeviceType, free
 * space in megabytes, the root path and the default Citavi folder on that root.
 */
using System;
using System.IO;

using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer
{
	/// <summary>
	/// One drive of this machine.
	/// </summary>
	class DeviceInfo
	{
		#region Constructors

		internal DeviceInfo(DriveInfo drive)
		{
			_drive = drive;
		}

		#endregion

		#region Properties

		internal string DefaultInstallPath
		{
			get { return Path.Combine(_drive.RootDirectory.FullName, "Citavi 3"); }
		}

		internal DeviceType DeviceType
		{
			get
			{
				switch (_drive.DriveType)
				{
					// Maps the framework's DriveType onto the GetDriveType numbering; any value
					// not listed falls to DRIVE_UNKNOWN.
					case DriveType.Removable: return DeviceType.DRIVE_REMOVABLE;
					case DriveType.Fixed: return DeviceType.DRIVE_FIXED;
					case DriveType.Network: return DeviceType.DRIVE_REMOTE;
					case DriveType.CDRom: return DeviceType.DRIVE_CDROM;
					case DriveType.Ram: return DeviceType.DRIVE_RAMDISK;
					case DriveType.NoRootDirectory: return DeviceType.DRIVE_NO_ROOT_DIR;
					default: return DeviceType.DRIVE_UNKNOWN;
				}
			}
		}

		/// <summary>
		/// Free megabytes for the current user, -1 when the drive cannot be read.
		/// </summary>
		internal double FreeDiskSpace
		{
			get
			{
				try
				{
					// Bytes are divided twice by 1024 and rounded to two places, so 1,572,864
					// bytes give 1.5; the catch turns a drive that is not ready or cannot be read
					// into the -1 marker.
					return Math.Round(_drive.AvailableFreeSpace / 1024.0 / 1024.0, 2);
				}
				catch (Exception)
				{
					return -1;
				}
			}
		}

		internal string RootPath
		{
			get { return _drive.RootDirectory.FullName; }
		}

		#endregion

		#region Fields

		private DriveInfo _drive;

		#endregion
	}
}
