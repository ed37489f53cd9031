using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Tells how a connection string signs in.
	/// </summary>
	public static class ServerAuthenticationValidator
	{
		#region Methods

		/// <summary>
		/// Integrated security with a user name impersonates that Windows account.
		/// </summary>
		public static ServerAuthenticationValidationResult Validate(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			var type = !builder.IntegratedSecurity ? AuthentificationType.SqlServer :
					   string.IsNullOrEmpty(builder.UserID) ? AuthentificationType.Integrated : AuthentificationType.Impersonation;

			return new ServerAuthenticationValidationResult(type);
		}

		#endregion
	}

	public class ServerAuthenticationValidationResult
	{
		#region Constructors

		public ServerAuthenticationValidationResult(AuthentificationType authentificationType)
		{
			AuthentificationType = authentificationType;
		}

		#endregion

		#region Properties

		public AuthentificationType AuthentificationType { get; }

		#endregion
	}
}
