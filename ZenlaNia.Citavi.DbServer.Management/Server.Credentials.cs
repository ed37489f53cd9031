using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Sign-in of a connection that was stored without credentials (the manager's credentials dialog).
	/// </summary>
	public partial class Server
	{
		#region Methods

		/// <summary>
		/// The connection signs in with an SQL login and its password from now on.
		/// </summary>
		public void SetCredentials(string userId, string password)
		{
			var builder = new SqlConnectionStringBuilder(ConnectionString) { IntegratedSecurity = false, UserID = userId, Password = password };
			ConnectionString = builder.ConnectionString;
			Properties.IsAuthenticated = !string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(password);
		}

		/// <summary>
		/// The connection signs in as the Windows user from now on.
		/// </summary>
		public void SetIntegratedSecurity()
		{
			var builder = new SqlConnectionStringBuilder(ConnectionString) { IntegratedSecurity = true };
			builder.Remove("User ID");
			builder.Remove("Password");
			ConnectionString = builder.ConnectionString;
			Properties.IsAuthenticated = true;
		}

		#endregion
	}
}
