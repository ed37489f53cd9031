using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The connections the DbServer manager lists.
	/// </summary>
	public class ServerCollection : ObservableCollection<Server>
	{
		#region Constructors

		public ServerCollection()
		{
		}

		public ServerCollection(IEnumerable<Server> servers) : base(servers)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks every connection's online status; <paramref name="currentServer"/> is left to its caller.
		/// </summary>
		public async Task CheckAllAsync(Server currentServer, CancellationToken cancellationToken)
		{
			foreach (var server in this.Where(server => server != currentServer).ToList())
				await server.CheckOnlineStatusAsync(cancellationToken);
		}

		public static ServerCollection Convert(IEnumerable<Server> servers)
		{
			return new ServerCollection(servers);
		}

		/// <summary>
		/// Sorts the collection in place; the collection raises one Move per item that moves.
		/// </summary>
		public void Sort(Comparison<Server> comparison)
		{
			var sorted = this.ToList();
			sorted.Sort(comparison);
			for (var index = 0; index < sorted.Count; index++)
			{
				var oldIndex = IndexOf(sorted[index]);
				if (oldIndex != index)
					Move(oldIndex, index);
			}
		}

		#endregion
	}
}
