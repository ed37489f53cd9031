// Stands in for Breeze.ContextProvider.EntityState of the Breeze.ContextProvider library.
using System;

namespace Breeze.ContextProvider
{
	/// <summary>
	/// The change state of an entity; flags, so a state can combine (for example Added | Detached).
	/// </summary>
	[Flags]
	public enum EntityState
	{
		Detached = 1,
		Unchanged = 2,
		Added = 4,
		Deleted = 8,
		Modified = 16
	}
}
