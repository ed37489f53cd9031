using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Comparers
{
	public partial class SimpleCollectionComparer<T> : IEqualityComparer<IEnumerable<T>>
	{
		/// <summary>
		/// Same items in the same order; a null collection equals an empty one.
		/// </summary>
		public bool Equals(IEnumerable<T> x, IEnumerable<T> y) => (x ?? Enumerable.Empty<T>()).SequenceEqual(y ?? Enumerable.Empty<T>());

		public int GetHashCode(IEnumerable<T> obj)
		{
			// A null collection hashes like an empty sequence; other collections hash by
			// reference, not by content.
			if (obj == null) return Enumerable.Empty<T>().GetHashCode();
			return obj.GetHashCode();
		}

		public static SimpleCollectionComparer<T> Default { get; } = new SimpleCollectionComparer<T>();
	}
}
