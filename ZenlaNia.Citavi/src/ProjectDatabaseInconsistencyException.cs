/*
 * Defines an exception type derived from ApplicationException; its three constructors pass an
 * optional message and inner exception straight to the base class.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class ProjectDatabaseInconsistencyException : ApplicationException
	{
		#region Ctor
			public ProjectDatabaseInconsistencyException()
			{
			}

			public ProjectDatabaseInconsistencyException(string message)
				: base(message)
			{
			}

			public ProjectDatabaseInconsistencyException(string message, Exception innerException)
				: base(message, innerException)
			{
			}
		#endregion
	}
}
