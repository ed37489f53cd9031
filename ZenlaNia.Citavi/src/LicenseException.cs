/*
 * Exception with no data and no custom message, only a parameterless constructor.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class LicenseException : Exception
	{
		#region Constructors
		public LicenseException() { }
		#endregion
	}
}
