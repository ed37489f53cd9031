using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A server whose logins the manager administers itself (not Azure): its sign-in mode and its logins.
	/// </summary>
	public class LocalSqlServer : Server
	{
		#region Constructors

		public LocalSqlServer(string connectionString) : base(connectionString)
		{
		}

		#endregion

		#region Properties

		public LoginMode LoginMode { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Reads the server's sign-in mode with its online status.
		/// </summary>
		public override async Task CheckOnlineStatusAsync(CancellationToken cancellationToken)
		{
			await base.CheckOnlineStatusAsync(cancellationToken);
			if (!IsOnline)
				return;

			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select cast(serverproperty('IsIntegratedSecurityOnly') as int)";
				LoginMode = System.Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) == 1 ? LoginMode.Integrated : LoginMode.Mixed;
			}
		}

		public override async Task ChangeLoginModeAsync(LoginMode loginMode, CancellationToken cancellationToken)
		{
			await base.ChangeLoginModeAsync(loginMode, cancellationToken);
			LoginMode = loginMode;
		}

		/// <summary>
		/// The security id of the server login <paramref name="login"/>; null without one.
		/// </summary>
		public async Task<byte[]> GetLoginSidAsync(string login, CancellationToken cancellationToken)
		{
			using (var connection = await OpenMasterConnectionAsync(cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select suser_sid(@Login)";
				command.Parameters.AddWithValue("@Login", login);
				return await command.ExecuteScalarAsync(cancellationToken) as byte[];
			}
		}

		#endregion
	}
}
