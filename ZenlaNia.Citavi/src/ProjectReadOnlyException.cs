/*
 * Defines an ApplicationException subclass whose constructors only forward an optional message and
 * inner exception to the base.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class ProjectReadOnlyException : ApplicationException
	{
		#region .Ctor
		public ProjectReadOnlyException()
		{
		}

		public ProjectReadOnlyException(string message) : base(message)
		{
		}

		public ProjectReadOnlyException(string message, Exception innerException) : base(message, innerException)
		{
		}
		#endregion
	}
}
