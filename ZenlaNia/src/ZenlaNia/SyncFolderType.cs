namespace ZenlaNia
{
	/// <summary>
	/// Cloud services whose client keeps a folder of this computer in sync.
	/// </summary>
	public enum SyncFolderType
	{
		None,
		OneDrive,
		OneDriveCommercial,
		Dropbox,
		GoogleDrive,
		Box,
		ICloudDrive
	}
}
