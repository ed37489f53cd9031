namespace ZenlaNia.Citavi
{
	/// <summary>
	/// An account of a team project: a <see cref="ProjectCreationAccount"/> that belongs to the project.
	/// </summary>
	public class Account : ProjectCreationAccount
	{
		#region Constructors

		public Account(Project project, string email, string password, TeamRole role)
			: base(email, password, role)
		{
			Project = project;
		}

		#endregion

		#region Properties

		public Project Project { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Whether <paramref name="password"/> differs from the account's stored password.
		/// </summary>
		public bool IsChangedPassword(string password)
		{
			return !VerifyPassword(password);
		}

		#endregion
	}
}
