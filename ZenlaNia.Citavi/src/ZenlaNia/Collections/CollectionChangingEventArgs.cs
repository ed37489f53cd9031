using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// The items a collection is about to change (or has just changed) as one range, e.g. the items of a
	/// RemoveRange, announced before and after the change.
	/// </summary>
	public class CollectionChangingEventArgs<T> : EventArgs
	{
		public CollectionChangingEventArgs(IEnumerable<T> items)
		{
			Items = items?.ToList() ?? new List<T>();
		}

		public IReadOnlyList<T> Items { get; }
	}
}
