/// <summary>
/// Folder problem states that StartupHelper passes to the user data folder dialog.
/// </summary>
public enum UserDataFolderState
{
	ExistsButCannotWrite,
	CannotCreateDefaultFolder,
	InstallationSpecificUserDataFolderDoesNotExist,
	UnknownInstallation,
	UnknownState,
	IllegalUncPath
}
