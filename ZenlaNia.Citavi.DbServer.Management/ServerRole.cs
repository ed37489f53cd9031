using System;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The fixed server roles of a login that the management checks.
	/// </summary>
	[Flags]
	public enum ServerRole
	{
		None = 0,
		SysAdmin = 1,
		SecurityAdmin = 2
	}
}
