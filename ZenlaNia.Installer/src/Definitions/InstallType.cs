namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// Which setup InstallForm runs.
	/// </summary>
	public enum InstallType
	{
		Citavi_Setup,
		Citavi_Update,
		Internet_Explorer_Picker_Setup,
		Pdf_Picker_Setup
	}
}
