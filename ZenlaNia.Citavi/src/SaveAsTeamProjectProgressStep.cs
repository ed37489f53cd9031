namespace ZenlaNia.Citavi
{
	/// <summary>
	/// The steps <see cref="Project.SaveAsTeamProject"/> reports as progress user state.
	/// </summary>
	public enum SaveAsTeamProjectProgressStep
	{
		CreateTeamProjectFolders,
		CopyProjectTemporarily,
		CopyCovers,
		CopyFiles,
		ProtectTeamProject,
		ConfigureTeamProject,
		MoveTeamProject
	}
}
