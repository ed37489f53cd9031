/*
 * Exception for db server licensing problems that carries a DbServerLicenseExceptionCode with the
 * message, and can wrap an inner exception.
 */
using System;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// When there is a problem with the db server licensing
	/// </summary>
	public class DbServerLicenseException : ApplicationException
	{
		#region Properties

		/// <summary>
		/// Set once by either constructor and read-only to callers.
		/// </summary>
		public DbServerLicenseExceptionCode Code { get; private set; }

		#endregion Properties

		#region Constructors

		public DbServerLicenseException( string message, DbServerLicenseExceptionCode code ) : base( message )
		{
			Code = code;
		}

		public DbServerLicenseException( string message, Exception innerException, DbServerLicenseExceptionCode code ) : base( message, innerException )
		{
			Code = code;
		}

		#endregion Constructors
	}
}
