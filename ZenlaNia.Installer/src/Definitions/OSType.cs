namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// Windows versions told apart by CurrentOperatingSystem. Unknown also means "not yet computed".
	/// </summary>
	public enum OSType
	{
		Unknown,
		Win95,
		Win98,
		WinMe,
		WinNT,
		XP,
		Vista,
		Win7
	}
}
