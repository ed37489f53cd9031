using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// The team part of a local (SQLite) project file. A team project holds the table TeamAccount;
	/// it is protected when that table lists accounts (at least the project leader). Passwords are
	/// stored as salted hashes only.
	/// </summary>
	public class ProjectTeamInfo
	{
		#region Fields

		internal const string TableName = "TeamAccount";

		readonly List<ProjectCreationAccount> _accounts = new List<ProjectCreationAccount>();

		#endregion

		#region Constructors

		/// <summary>
		/// Reads the accounts from the project file; a missing file is no team project.
		/// </summary>
		internal ProjectTeamInfo(string filePath)
		{
			if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
				return;

			using (var connection = GarretraSQLiteConnection.CreateAndOpen(SQLiteCSBuilder.Build(filePath)))
			using (var command = connection.CreateCommand())
			{
				IsTeamProject = DatabaseTool.TableExists(command, TableName);
				if (!IsTeamProject)
					return;

				command.Parameters.Clear();
				command.CommandText = "SELECT EMail, PasswordHash, Role FROM " + TableName;
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
						_accounts.Add(new ProjectCreationAccount(reader.GetString(0), TeamRole.GetRoleByName(reader.GetString(2)), reader.GetString(1)));
				}
			}
		}

		#endregion

		#region Properties

		public bool IsLoggedIn { get; private set; }

		public bool IsProtected => _accounts.Count != 0;

		public bool IsTeamProject { get; }

		#endregion

		#region Methods

		/// <summary>
		/// The accounts (e-mail address and role, without password) of a team project, for a new team
		/// project. A protected project gives them only after a successful <see cref="Login"/>.
		/// </summary>
		public static List<ProjectCreationAccount> ImportProjectCreationAccounts(ProjectInfo projectInfo)
		{
			var team = projectInfo.Team;
			if (team.IsProtected && !team.IsLoggedIn)
				throw new UnauthorizedAccessException();

			return team._accounts.ConvertAll(account => new ProjectCreationAccount(account.EMail, account.Role, null));
		}

		/// <summary>
		/// Checks e-mail address (ignoring case) and password against the project's accounts.
		/// </summary>
		public bool Login(string email, string password)
		{
			IsLoggedIn = _accounts.Any(account => account.EMail.Equals(email, StringComparison.OrdinalIgnoreCase) && account.VerifyPassword(password));
			return IsLoggedIn;
		}

		/// <summary>
		/// Makes the project behind <paramref name="connection"/> a team project: without a project
		/// leader it is not protected, otherwise the leader and the accounts are its logins.
		/// </summary>
		internal static void Protect(SQLiteConnection connection, ProjectCreationAccount projectLeader, IEnumerable<ProjectCreationAccount> accounts)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "CREATE TABLE IF NOT EXISTS " + TableName + " (EMail TEXT NOT NULL PRIMARY KEY COLLATE NOCASE, PasswordHash TEXT NOT NULL, Role TEXT NOT NULL)";
				command.ExecuteNonQuery();

				if (projectLeader == null)
					return;

				command.CommandText = "INSERT OR REPLACE INTO " + TableName + " (EMail, PasswordHash, Role) VALUES (@EMail, @PasswordHash, @Role)";
				foreach (var account in new[] { projectLeader }.Concat(accounts ?? Enumerable.Empty<ProjectCreationAccount>()))
				{
					command.Parameters.Clear();
					command.AddParameterWithValue("@EMail", account.EMail);
					command.AddParameterWithValue("@PasswordHash", account.PasswordHash);
					command.AddParameterWithValue("@Role", account == projectLeader ? TeamRole.ProjectLeader.Name : account.Role.Name);
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Makes the project behind <paramref name="connection"/> a solo project again.
		/// </summary>
		internal static void Unprotect(SQLiteConnection connection)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "DROP TABLE IF EXISTS " + TableName;
				command.ExecuteNonQuery();
			}
		}

		#endregion
	}
}
