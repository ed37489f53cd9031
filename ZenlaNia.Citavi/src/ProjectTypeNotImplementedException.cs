using System;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// When the db server project type is not yet implemented
	/// </summary>
	public class ProjectTypeNotImplementedException : NotImplementedException
	{
		#region Constructors

		/// <summary>
		/// Raised for a db server project type that has no implementation.
		/// </summary>
		public ProjectTypeNotImplementedException() : base() { }

		#endregion Constructors
	}
}
