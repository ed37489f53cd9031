using System;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The database is of a version this program cannot work with; the manager then drops the
	/// connection from its list.
	/// </summary>
	public class DbServerVersionMismatchException : Exception
	{
		public DbServerVersionMismatchException(string message) : base(message)
		{
		}

		public DbServerVersionMismatchException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
