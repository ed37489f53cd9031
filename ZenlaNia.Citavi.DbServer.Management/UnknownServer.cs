using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// A stored connection that could not be opened when the list was read; it stays in the list, offline,
	/// until the manager connects to it anew.
	/// </summary>
	public class UnknownServer : Server
	{
		#region Constructors

		public UnknownServer(string connectionString) : base(connectionString)
		{
		}

		#endregion

		#region Methods

		public override Task CheckOnlineStatusAsync(CancellationToken cancellationToken)
		{
			return Task.CompletedTask;
		}

		#endregion
	}
}
