namespace ZenlaNia.Citavi
{
	/// <summary>
	/// The steps <see cref="Project.SaveAsSoloProject"/> reports as progress user state.
	/// </summary>
	public enum SaveAsSoloProjectProgressStep
	{
		CreateSoloProjectFolders,
		CopyProjectTemporarily,
		CopyCovers,
		CopyFiles,
		UnprotectSoloProject,
		ConfigureSoloProject,
		MoveSoloProject
	}
}
