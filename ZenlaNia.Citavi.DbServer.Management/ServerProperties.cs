namespace ZenlaNia.Citavi.DbServer.Management
{
	public class ServerProperties
	{
		#region Properties

		/// <summary>
		/// True when the connection carries what it signs in with: Windows sign-in, or a user name with its password.
		/// </summary>
		public bool IsAuthenticated { get; set; }

		public ServerType Type { get; set; }

		#endregion
	}
}
