namespace ZenlaNia.Citavi.Shell.Backup
{
	/// <summary>
	/// How creating or restoring a project backup ended.
	/// </summary>
	public enum BackupWorkerErrorCodes
	{
		Succeeded,
		AbortedByUser,
		BackupFolderPathIsNullOrEmpty,
		BackupFolderCouldNotBeCreated,
		BackupFileCouldNotBeCreated,
		BackupFileIsReadonlyOrCouldNotBeCreated,
		SourceFileIsReadonlyOrDoesNotExist,
		InvalidNetworkPath,
		PermissionDeniedLocal,
		PermissionDeniedNetwork,
		UnknownError
	}
}
