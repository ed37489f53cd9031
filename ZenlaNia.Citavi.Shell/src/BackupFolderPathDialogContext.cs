/*
 * Reasons a backup folder path dialog is shown, including missing, unwritable or empty paths.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum BackupFolderPathDialogContext
	{
		DirectoryDoesNotExist,
		NoWritePermission,
		PathIsEmpty,
		UserSettingsManagement
	}
}
