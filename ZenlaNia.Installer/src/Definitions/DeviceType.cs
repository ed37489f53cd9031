namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// Drive kinds, numbered as the Windows GetDriveType function returns them.
	/// </summary>
	public enum DeviceType
	{
		DRIVE_UNKNOWN = 0,
		DRIVE_NO_ROOT_DIR = 1,
		DRIVE_REMOVABLE = 2,
		DRIVE_FIXED = 3,
		DRIVE_REMOTE = 4,
		DRIVE_CDROM = 5,
		DRIVE_RAMDISK = 6
	}
}
