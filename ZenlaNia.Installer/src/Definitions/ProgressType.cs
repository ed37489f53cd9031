namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// The steps of a run, in the order ProgressPanel lists them. End has no row; it moves the
	/// wizard on.
	/// </summary>
	public enum ProgressType
	{
		Start,
		Remove_Citavi,
		Remove_Pdf_Picker,
		Remove_Firefox_Picker,
		Remove_Internet_Explorer_Picker,
		Commit_Citavi,
		Commit_Pdf_Picker,
		Commit_Firefox_Picker,
		Commit_Internet_Explorer_Picker,
		CleanUp,
		End
	}
}
