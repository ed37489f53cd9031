using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// What a new team project is created with: its file path, its project leader (null for a team
	/// project without protection) and the other accounts.
	/// </summary>
	public class ProjectCreationInfo
	{
		public List<ProjectCreationAccount> Accounts { get; set; }

		public bool CreateTeamProject { get; set; }

		public string FilePath { get; set; }

		public ProjectCreationAccount ProjectLeader { get; set; }

		/// <summary>
		/// Whether the project leader's login is remembered on this computer.
		/// </summary>
		public bool SaveProjectLeaderPassword { get; set; }
	}
}
